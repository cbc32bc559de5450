/*
 * Extends the base hub client contract with control over the hub's lifecycle, user connect and
 * disconnect calls, and the current user and connection state.
 */
using RENSAVIA.ChatProject.Core;
using System.Threading.Tasks;

namespace RENSAVIA.ChatProject.Client.SignalRClients
{
    public interface ISignalRClient : ISignalRBaseClient
    {
        UserModel CurrentUser { get; set; }
        
        Task HubStart();

        void HubStop();
		
		void ReConnect();

        Task ConnectAsync();
        Task UserConnect();
        bool IsConnected { get; }

        Task UserDisconnect();
    }
}
