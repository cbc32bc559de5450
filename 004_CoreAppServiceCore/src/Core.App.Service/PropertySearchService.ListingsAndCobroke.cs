/*
 * Wraps remote calls for listing lookups, geocoding and co-broke registration and login. Most
 * methods pass a route, sometimes with an argument appended, to the shared _service client and
 * return its deserialized result unchanged. GetStatus instead builds its own JsonServiceClient
 * with basic credentials. GetCoordinates depends on GetAllAddressFromGoogle, and RegisterExCobroke
 * chains a register post with SendSMSCode.
 */
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.App.Domain;
using ServiceStack.Text;


namespace Core.App.Service
{
	public partial class PropertySearchService : IPropertySearchService
	{
		public async Task<List<PropertyType_ListingSG>> GetAllListingPropertyTypeAsync(int propCatID)
		{
			return await this._service.GetAsync<List<PropertyType_ListingSG>>("propertytype/" + propCatID);
		}

		public async Task<List<EstateName>> GetAllEstateNameAsync()
		{
			return await this._service.GetAsync<List<EstateName>>("estatenameps");
		}

        public async Task<List<PostalSTPrj>> GetPostalSTPrjAsync(string postal)
        {
            return await this._service.GetAsync<List<PostalSTPrj>>("getinfo/" + postal);
        }

		public async Task<CoordinateClass> GetCoordinates(AddressRequest address)
		{
			CoordinateClass coordinates = new CoordinateClass();

			try
			{
				// An empty or null address skips the lookup and returns a new, unfilled
				// CoordinateClass, not null.
				if (!string.IsNullOrEmpty(address.Address))
				{
					List<ResponseAddressGoolge> addressgoolge = await GetAllAddressFromGoogle(address.Address);

					if (addressgoolge != null)
					{
						// First() throws on an empty list, and the catch below then turns that
						// into a null result.
						coordinates.Map_lat = Convert.ToDouble(addressgoolge.First().Map_Lat);
						coordinates.Map_long = Convert.ToDouble(addressgoolge.First().Map_Long);
					}
				}
			}
			catch (Exception ex)
			{
				return null;
			}

			return coordinates;
		}

		public async Task<bool> AddListingImage(AddListingImage request)
		{
			return await this._service.PostAsync<bool>("listingimage/add", request);
		}

		public async Task<List<RALRARIOProject>> GetRALRARIOProject()
		{
			return await this._service.GetAsync<List<RALRARIOProject>>("dtzproject/all");
		}

		public async Task<List<GetStreetName>> GetStreetNameList(string district)
		{
			return await this._service.GetAsync<List<GetStreetName>>("streetnamelist/" + district);
		}

		public async Task<List<ExCobrokeFilter>> GetStatus()
		{
			JsonServiceClient client = new JsonServiceClient("https://status.example/ecb/");

			client.UserName = "YOUR_USERNAME";
			client.Password = "YOUR_PASSWORD";

			return await client.GetAsync<List<ExCobrokeFilter>>("api/getstatus");
		}


		public async Task<ResponseRegisterExCobroke> RegisterExCobroke(RegisterExCobroke request, string _strMsg, string _strApps, string _strSenderName)
		{
			// The message is later used as a format string with the returned password as {0}, e.g.
			// "Code {0}" with password 1234 gives "Code 1234".
			request.Message = _strMsg;

			try
			{
				RegisterExCobroke _registerExCobroke = new RegisterExCobroke()
				{
					CEARegNo = request.CEARegNo,
					Email = request.Email,
					Mobile = request.Mobile,
					Name = request.Name,
					Message = request.Message,
					DeviceID = request.DeviceID,
					SMSCode = "OK"
				};
				ResponseRegisterExCobroke response = await this._service.PostAsync<ResponseRegisterExCobroke>("excobroke/register", _registerExCobroke);

				if (response != null)
				{
					// A response carrying an EndDate is returned at once, with no SMS sent.
					if (response.EndDate != null)
					{
						return response;
					}

					// The result depends on the SMS: a failed send returns null even though
					// registration succeeded.
					bool IsSuccess = await SendSMSCode(string.Format(request.Message, response.Password), request.Mobile, _strApps, _strSenderName);

					if (IsSuccess)
					{
						return response;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public async Task<bool> LoginCobroke(string CEARegNo, string password)
		{
			LoginCobroke loginCobroke = new LoginCobroke()
			{
				CeaRegNo = CEARegNo,
				password = password,
			};

			return await this._service.PostAsync<bool>(loginCobroke);
		}
	}
}
