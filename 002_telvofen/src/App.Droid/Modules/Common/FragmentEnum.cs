namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     The tags that screens and dialogs are shown under.
    /// </summary>
    public static class FragmentEnum
    {
        public const int PropertySearchResult = 101;
    }
}
