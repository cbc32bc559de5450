namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     The tags the screens show their fragments and dialogs under.
    /// </summary>
    public static class FragmentEnum
    {
        public const int HomePage = (int)Shared.Menu.MenuEnum.Home;
        public const int CaveatSGResult = 1003;
        public const int HDBTransactions = (int)Shared.Menu.MenuEnum.HDBTransaction;
        public const int HDBTransactionResult = 1006;
        public const int PropertySearchResult = 1001;
    }
}
