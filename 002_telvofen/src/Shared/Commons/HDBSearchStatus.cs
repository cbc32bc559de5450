namespace Shared.Commons
{
    /// <summary>
    ///     The state of an HDB transaction search, as the HDB server answers it (HDBResultUpdate.istatus).
    /// </summary>
    public enum HDBSearchStatus
    {
        /// <summary>
        ///     Nothing answered yet.
        /// </summary>
        Subpendding = 0,

        /// <summary>
        ///     The server answered the search.
        /// </summary>
        Success = 1,

        /// <summary>
        ///     The server holds the search until the user confirms a captcha (the same criteria asked again).
        /// </summary>
        RequireCaptcha = 2
    }
}
