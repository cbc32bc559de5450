namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     The tags the screens show their fragments and dialogs under.
    /// </summary>
    public static class FragmentEnum
    {
        public const int CaveatSGResult = 1003;
    }
}
