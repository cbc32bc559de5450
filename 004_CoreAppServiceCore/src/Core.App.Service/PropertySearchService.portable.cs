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
		public async System.Threading.Tasks.Task<bool> SendMessasge(int idMsg, string UserNameReceived, string agencyName, NotifyRequestEnum eStatus)
		{
			PushNotifyRequest request = new PushNotifyRequest();
			request.UserNameSend = "";
			request.Title = "";
			request.MessageText = "";

			if(string.IsNullOrEmpty(agencyName) || string.IsNullOrEmpty(UserNameReceived) || idMsg == 0)
			{
				return false;
			}

			request.idMsg = idMsg;
			request.userNameReceive = UserNameReceived.Trim();
			request.AgencyName = agencyName.Trim();
			if(eStatus == NotifyRequestEnum.SA_Approved)
				request.Status = 0;// approve;
			else if (eStatus == NotifyRequestEnum.SA_Rejected)
				request.Status = 1;// reject;

			var result = await _service.PostAsync<bool>("pushnotify", request);

			var results = await Task.Run<bool>(() =>
			{
				return result;
			});

			return results;
		}
		#endregion
		#region Setting Push Notification
		public async System.Threading.Tasks.Task<int> GetPushNotifyCount(string UserNameReceived, string agencyName
			, int? page = null, int? size = null, bool isRead = false)
		{
			var items = new List<PushNotifySelectResponse>();
			items = await this.PushNotifyGetAllMessage(UserNameReceived, agencyName, NotifyRequestEnum.All, null, page ?? 0, size ?? 0);
			if (items != null && items.Count > 0)
			{
				var results = await Task.Run<int>(() =>
				{
					return items.Count(x => x.IsSend == isRead);
				});

				return results;
			}

			return 0;
		}
		#endregion Setting Push Notification

		public async Task<bool> ActiveMenuSet(string menuName)
		{
			try
			{
				var result = await _service.PostAsync<bool>(new ActiveMenuAppResquest { MenuName = menuName });
				return result;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		#region Property Type For Valuation Information
		public async Task<List<PropertyTypeDTO>> GetPropertyType(TranPropReportTypeEnum intType)
		{

			
			var type = await _service.GetAsync<string>(new GetPropTransReportType{ type = (int)intType });
			var result = type;
			var items = JsonSerializer.DeserializeFromString<List<PropertyTypeDTO>>(result);
			var results = await Task.Run<List<PropertyTypeDTO>>(() =>
			{
				return items;
			});


			return results;
		}
		#endregion

		#region Transaction of House child request
		public async Task<CenturyTransactionResponse> GetTransaction(TransactionVOfficeRequest request)
		{

			var json = "";
			var result = await _service.PostAsync<string>("transvoffice", request);
			var resultR = result;
			var items = JsonSerializer.DeserializeFromString<CenturyTransactionResponse>(resultR);
			var results = await Task.Run<CenturyTransactionResponse>(() =>
			{
				return items;
			});

			return results;
		}
		#endregion

		#region ChangePassword Portal
		public async Task<int> chagePassword(string nric_no, string oldpassword, string newpassword)
		{
			try
			{
				var changePassword = new ChangeAndForgetPassword { NRICNo = nric_no, OldPassword = oldpassword, NewPassword = newpassword };
				var activation_success = await _service.PostAsync<int>(changePassword);
				return activation_success;
			}
			catch (Exception ex)
			{
				return 0;
			}
		}

		public async Task<int> forget_password(string nric_no)
		{
			try
			{
				var forget_password = new ChangeAndForgetPassword { NRICNo = nric_no, OldPassword = "", NewPassword = "" };
				var forget_password_success = await _service.PutAsync<int>(forget_password);
				return forget_password_success;
			}
			catch (Exception ex)
			{
				return 0;
			}
		}
		#endregion

		#region CPD Training
		private List<CPDCourseDTOC21> items = new List<CPDCourseDTOC21>();

		public async System.Threading.Tasks.Task<List<CPDCourseDTOC21>> getListEvent()
		{
			var results = await Task.Run<List<CPDCourseDTOC21>>(() =>
			{
				return items;
			});

			return results;
		}
		#endregion
	}
}
