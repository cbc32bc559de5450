namespace App.Droid.Modules
{
    /// <summary>
    ///     A photo taken with the camera or chosen from the gallery (CameraHelper): its file, the folder the camera writes
    ///     into (none for a chosen one) and the id its file name is made from.
    /// </summary>
    public class Picture
    {
        public Java.IO.File File { get; set; }

        public Java.IO.File Dir { get; set; }

        public string GuildID { get; set; }
    }
}
