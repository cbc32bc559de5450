namespace App.Droid.Helpers
{
    public enum AppStatus
    {
        IsClose,
        IsOpen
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
