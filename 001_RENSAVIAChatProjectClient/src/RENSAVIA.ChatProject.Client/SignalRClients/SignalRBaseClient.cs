/*
 * Wraps a SignalR hub proxy for a chat client. The constructor builds the connection and proxy,
 * then registers handlers that route each named server callback to a virtual method, which raises
 * a matching .NET event. Outgoing calls go through Invoke, using server method names held as
 * constants, so those strings must match the hub. HubStart or ConnectAsync must open the
 * connection before any Invoke, and the callback handlers are already in place by then.
 */
using System;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using System.Threading.Tasks;
using RENSAVIA.ChatProject.Core;

namespace RENSAVIA.ChatProject.Client.SignalRClients
{
	public class SignalRBaseClient : ISignalRBaseClient
	{
		readonly IHubProxy _hubproxy;
		readonly HubConnection _connection;

		/// <summary>
		/// The constructor overwrites both initial values with its arguments.
		/// </summary>
		readonly string _hubName = "RENSAVIA.ChatHub";
		string _urlHost = "http://192.168.1.11/";

		#region Method Api Calls

		private const string CALL_CONNECT = "Connect";
		private const string REMOVE_USER = "RemoveUser";
		private const string CALL_RECONNECT = "ReConnect";
		private const string CALL_MESSAGE_USER = "SendMessage";
		private const string CALL_SEND_MESSAGE_SUCCESS = "SendMessageSusscess";

		#endregion

		#region Method Receive Methods

		private const string RECEIVE_CONNECT_RESULT = "connectResult";
		private const string RECEIVE_SEND_MESSAGE_TO_ALL = "sendMessageAll";
		private const string RECEIVE_SEND_MESSAGE_TO_USER = "sendMessageClient";
		private const string RECEIVE_SEND_MESSAGE_SUCCESS = "sendMessageSusscess";
		private const string RECEIVE_SEND_MESSAGE_FAIL = "sendMessageFail";
		private const string RECEIVE_UPDATE_USER = "updateUser";
		private const string RECEIVE_SEND_MESSAGE_TO_GROUP = "sendMessageGroup";

		#endregion

		/// <summary>
		/// Creates the connection for urlHost and the proxy for hubName, then calls Init so every
		/// callback is subscribed before the connection can be started.
		/// </summary>
		public SignalRBaseClient(string urlHost, string hubName)
		{
			_urlHost = urlHost;
			_hubName = hubName;

			_connection = new HubConnection(urlHost);
			_hubproxy = _connection.CreateHubProxy(hubName);

			Init();
		}

		public void Init()
		{
			// The generic type arguments of each On registration give the count and types of the
			// values the server sends for that callback name; for example, updateUser carries two
			// strings and an int.
			_hubproxy.On<bool>(RECEIVE_CONNECT_RESULT, result =>
			{
				ConnectResult(result);
			});

			_hubproxy.On<string>(RECEIVE_SEND_MESSAGE_TO_USER, (jsonModel) =>
			{
				ReceivedMessageUser(jsonModel);
			});

			_hubproxy.On<string>(RECEIVE_SEND_MESSAGE_TO_GROUP, (messageText) =>
			{
				ReceivedMessageGroup(messageText);
			});

			_hubproxy.On<string, string>(RECEIVE_SEND_MESSAGE_TO_ALL, (userName, messageText) =>
			{
				ReceivedMessageAll(userName, messageText);
			});

			_hubproxy.On<string>(RECEIVE_SEND_MESSAGE_FAIL, (messageText) =>
			{
				ReceivedMessageFail(messageText);
			});

			_hubproxy.On<string>(RECEIVE_SEND_MESSAGE_SUCCESS, (messageCode) =>
			{
				ReceivedMessageSuccess(messageCode);
			});

			_hubproxy.On<string, string, int>(RECEIVE_UPDATE_USER, (userName, displayName, action) =>
			{
				ReceivedUpdateUser(userName, displayName, action);
			});
		}

		#region Method Api Calls

		/// <summary>
		/// Invoke passes the arguments by position, so their order must match the parameters of the
		/// server method.
		/// </summary>
		public async Task ReConnect(string userName, string displayName, string deviceId, short agency)
		{
			await _hubproxy.Invoke(CALL_RECONNECT, userName, displayName, deviceId, agency);
		}

		public async Task Connect(string userName, string displayName, string deviceId, short agency)
		{
			await _hubproxy.Invoke(CALL_CONNECT, userName, displayName, deviceId, agency);
		}

		public async Task SendMessageUser(string userNameFrom, string userNameTo,
			 string jsonMessage)
		{
			await _hubproxy.Invoke(CALL_MESSAGE_USER, userNameFrom, userNameTo, jsonMessage);
		}

		public async Task SendMessageSusscess(string messageCode, string userName)
		{
			await _hubproxy.Invoke(CALL_SEND_MESSAGE_SUCCESS, messageCode, userName);
		}

		public async Task RemoveUser(string userName, string deviceId,  short agency)
		{
			await _hubproxy.Invoke(REMOVE_USER, userName, deviceId, agency);
		}

		#endregion

		#region Method Receives Methods

		public event EventHandler<bool> OnConnectResult;

		public virtual void ConnectResult(bool e)
		{
			OnConnectResult?.Invoke(this, e);
		}

		public virtual event EventHandler<MessageTextModel> OnReceivedMessageUser;

		/// <summary>
		/// Deserializes only when there is a subscriber, so with no handler attached the JSON is
		/// never parsed.
		/// </summary>
		public virtual void ReceivedMessageUser(string jsonModel)
		{
			if (OnReceivedMessageUser != null)
			{
				var textModel = JsonConvert.DeserializeObject<MessageTextModel>(jsonModel);
				OnReceivedMessageUser.Invoke(this, textModel);
			}
		}

		public event EventHandler<string> OnReceivedMessageGroup;

		public event EventHandler<string> OnReceivedMessageAll;

		public event EventHandler<string> OnReceivedMessageFail;

		public event EventHandler<string> OnReceivedMessageSuccess;

		public virtual void ReceivedMessageGroup(string messageText)
		{
			OnReceivedMessageGroup?.Invoke(this, messageText);
		}

		/// <summary>
		/// The userName received from the server is not forwarded; subscribers get only the message
		/// text.
		/// </summary>
		public virtual void ReceivedMessageAll(string userName, string messageText)
		{
			OnReceivedMessageAll?.Invoke(this, messageText);
		}

		public virtual void ReceivedMessageFail(string stringFail)
		{
			OnReceivedMessageFail?.Invoke(this, stringFail);
		}

		public virtual void ReceivedMessageSuccess(string messageCode)
		{
			OnReceivedMessageSuccess?.Invoke(this, messageCode);
		}

		public event EventHandler<UserUpdateModel> OnReceivedUpdateUser;

		/// <summary>
		/// The int action is cast directly to UserType, and C# allows this even for a value that
		/// has no named member in that enum.
		/// </summary>
		public virtual void ReceivedUpdateUser(string userName, string displayName, int action)
		{
			if (OnReceivedUpdateUser != null)
			{
				var dataModel = new UserUpdateModel()
				{
					UserName = userName,
					DisplayName = displayName,
					ActionType = (UserType)action
				};
				OnReceivedUpdateUser.Invoke(this, dataModel);
			}
		}

		#endregion

		/// <summary>
		/// True only in the Connected state; Connecting and Reconnecting both report false.
		/// </summary>
		public bool IsConnected => _connection.State == ConnectionState.Connected;

		/// <summary>
		/// Starts only from Disconnected, so calling it while connecting or connected does nothing.
		/// </summary>
		public async Task HubStart()
		{
			if (_connection.State == ConnectionState.Disconnected)
			{
				await _connection.Start();
			}
		}

		/// <summary>
		/// Stops unless the connection is already disconnected; any exception thrown by Stop is
		/// caught here and does not reach the caller.
		/// </summary>
		public void HubStop()
		{
			try
			{
				if (_connection.State != ConnectionState.Disconnected)
				{
					_connection.Stop();
				}
			}
			catch
			{
			}
		}

		public void ReConnect()
		{
		}

		/// <summary>
		/// Unlike HubStart, calls Start without checking the current state.
		/// </summary>
		public async Task ConnectAsync()
		{
			await _connection.Start();
		}

		/// <summary>
		/// Unlike HubStop, calls Stop without a state check and lets any exception reach the
		/// caller.
		/// </summary>
		public void Disconnect()
		{
			_connection.Stop();
		}
	}
}
