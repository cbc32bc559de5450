namespace Shared.Menu
{
    /// <summary>
    ///     Ids of the menu sections, as the fragments give them to SelectLeftMenu / HomePage.LastSelectedSection.
    /// </summary>
    public enum MenuEnum
    {
        /// <summary>
        /// These numbers are matched against the ids the fragments send, so changing one breaks
        /// that match.
        /// </summary>
        Home = 0,
        PropertySearch = 1,
        CaveatSG = 3,
        HDBTransaction = 6,
        SnapAndPost = 9,
        EventCalendar = 11,
        Training = 12,
        Question = 20,
        NotificationUnRead = 35
    }
}
