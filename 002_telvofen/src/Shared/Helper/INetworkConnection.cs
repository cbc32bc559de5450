namespace Shared.Helper
{
    public interface INetworkConnection
    {
        bool NetworkAvailable(bool isShowMessage);
    }

    /// <summary>
    ///     The app's service (RENSAVIAService) as the screens see it.
    /// </summary>
    public interface IAESService : INetworkConnection
    {
    }
}
