/*
 * Wraps app calls to a remote service through the shared _service client: sending and counting
 * push notifications, activating a menu, looking up property types and transactions, and changing
 * or resetting passwords. Some lookups fetch a raw JSON string and deserialize it with
 * ServiceStack.Text instead of asking for a typed response. The password methods turn any
 * exception into 0, while ActiveMenuSet rethrows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ServiceStack;
using ServiceStack.Text;
using Core.App.Domain;
using System;
using System.Linq;

namespace Core.App.Service
{
	public partial class PropertySearchService:IPropertySearchService
	{
		#region Setting Push Notification New Code
		public async Task<bool> SendMessasge(int idMsg, string UserNameReceived, string agencyName, NotifyRequestEnum eStatus)
		{
			PushNotifyRequest request = new PushNotifyRequest();
			request.UserNameSend = "";
			request.Title = "";
			request.MessageText = "";

			// Returns false without contacting the service when either name is empty or idMsg is
			// 0.
			if(string.IsNullOrEmpty(agencyName) || string.IsNullOrEmpty(UserNameReceived) || idMsg == 0)
			{
				return false;
			}

			request.idMsg = idMsg;
			request.userNameReceive = UserNameReceived.Trim();
			request.AgencyName = agencyName.Trim();
			// Only SA_Approved maps to 0 and SA_Rejected to 1; any other status leaves Status
			// unset.
			if(eStatus == NotifyRequestEnum.SA_Approved)
				request.Status = 0;// approve;
			else if (eStatus == NotifyRequestEnum.SA_Rejected)
				request.Status = 1;// reject;

			return await _service.PostAsync<bool>("pushnotify", request);
		}
		#endregion
		#region Setting Push Notification
		public async Task<int> GetPushNotifyCount(string UserNameReceived, string agencyName
			, int? page = null, int? size = null, bool isRead = false)
		{
			// A null page or size is sent as 0, and every notification kind is requested.
			var items = await this.PushNotifyGetAllMessage(UserNameReceived, agencyName, NotifyRequestEnum.All, null, page ?? 0, size ?? 0);
			if (items != null && items.Count > 0)
			{
				// Counts the items whose IsSend equals isRead; a null or empty result gives 0.
				return items.Count(x => x.IsSend == isRead);
			}

			return 0;
		}
		#endregion Setting Push Notification

		public async Task<bool> ActiveMenuSet(string menuName)
		{
			try
			{
				return await _service.PostAsync<bool>(new ActiveMenuAppResquest { MenuName = menuName });
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		#region Property Type For Valuation Information
		public async Task<List<PropertyTypeDTO>> GetPropertyType(TranPropReportTypeEnum intType)
		{

			
			var json = await _service.GetAsync<string>(new GetPropTransReportType{ type = (int)intType });
			return JsonSerializer.DeserializeFromString<List<PropertyTypeDTO>>(json);
		}
		#endregion

		#region Transaction of House child request
		public async Task<CenturyTransactionResponse> GetTransaction(TransactionVOfficeRequest request)
		{

			var json = await _service.PostAsync<string>("transvoffice", request);
			return JsonSerializer.DeserializeFromString<CenturyTransactionResponse>(json);
		}
		#endregion

		#region ChangePassword Portal
		public async Task<int> chagePassword(string nric_no, string oldpassword, string newpassword)
		{
			try
			{
				var changePassword = new ChangeAndForgetPassword { NRICNo = nric_no, OldPassword = oldpassword, NewPassword = newpassword };
				return await _service.PostAsync<int>(changePassword);
			}
			catch (Exception ex)
			{
				// A thrown call and a server reply of 0 look the same to callers.
				return 0;
			}
		}

		public async Task<int> forget_password(string nric_no)
		{
			try
			{
				// Reuses the change-password request with blank passwords but sends it with PUT
				// instead of POST.
				var forgetPassword = new ChangeAndForgetPassword { NRICNo = nric_no, OldPassword = "", NewPassword = "" };
				return await _service.PutAsync<int>(forgetPassword);
			}
			catch (Exception ex)
			{
				return 0;
			}
		}
		#endregion

		#region CPD Training
		/// <summary>
		/// getListEvent returns this instance's list directly, without calling the service.
		/// </summary>
		private List<CPDCourseDTOC21> items = new List<CPDCourseDTOC21>();

		public async Task<List<CPDCourseDTOC21>> getListEvent()
		{
			return items;
		}
		#endregion
	}
}
