namespace App.Droid.Helpers
{
    /// <summary>
    /// IsClose is the first member, so it is also the enum's default value.
    /// </summary>
    public enum AppStatus
    {
        IsClose,
        IsOpen
    }

    /// <summary>
    ///     The app's status as the push service reads it (HelperCommons.AppOpened).
    /// </summary>
    public static class OpenScreen
    {
        /// <summary>
        /// The push service compares HelperCommons.AppOpened against this value to decide whether
        /// to show the in-app dialog.
        /// </summary>
        public const AppStatus AppClosed = AppStatus.IsClose;
    }

    /// <summary>
    ///     The kinds of screen, named as values/screen_type says.
    /// </summary>
    public enum ScreenType
    {
        phone,
        tablet7,
        tablet10
    }
}
