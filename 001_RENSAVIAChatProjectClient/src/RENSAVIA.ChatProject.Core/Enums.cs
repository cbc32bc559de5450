namespace RENSAVIA.ChatProject.Core
{
    public enum DeviceOS
    {
        Android = 1
    }

    /// <summary>
    /// App that uses the chat server (sent to the hub as short)
    /// </summary>
    public enum AppsID : short
    {
        ChatProject = 1,
        Training = 2,
        TALRITIA = 3,
        Android = 4
    }

    /// <summary>
    /// What a user did on the hub (updateUser, user history)
    /// </summary>
    public enum UserType
    {
        Online = 1,
        Offline = 2
    }
}
