namespace Shared.Commons
{
    /// <summary>
    /// Only a holder for nested enums.
    /// </summary>
    public static class WebEnum
    {
        /// <summary>
        ///     The sections of the left menu, by their menu ids (Shared.Menu.MenuEnum).
        /// </summary>
        public enum LeftMenu
        {
            CaveatSG = 3
        }
    }
}
