/*
 * Wraps calls to a remote eCheque web API. Version and bank-list lookups share one client built in
 * the constructor, which sends an API key header. Invoice lookup and cheque submission each build
 * a fresh client against a fixed base address with a user name and password. Replies are read as
 * raw strings and then deserialized. The update variant fetches the version first, so it makes two
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.App.Domain;
using ServiceStack;
using ServiceStack.Text;

namespace Core.App.Service
{
    public class EChequeService : IEChequeService
    {
        /// <summary>
        /// Shared by EcheqVersion and GetAllBank; the other methods use their own clients.
        /// </summary>
        private readonly JsonServiceClient _service;
        public EChequeService(string url)
        {
            _service = new JsonServiceClient(url)
            {
                Headers = { { "X-ApiKey", "<api-key>" } },
            };
            
        }

        public async Task<TotalOutstandingInvoiceResponse> GetOutstandingInvoice(OutstandingInvoiceRequest request)
        {
            
            var client = new JsonServiceClient("http://ws.example/api/")
              {
                  UserName = "<username>",
                  Password = "<password>"
              };
            // The body is read as a plain string and deserialized on the next line.
            var strContent = await client.PostAsync<string>("echeque/getoutstandinginvoice", request);

            return JsonSerializer.DeserializeFromString<TotalOutstandingInvoiceResponse>(strContent);
        }

        public   async Task<string> EChequSubmissionAdd(EChequeAddResquest request)
        {
            var client = new JsonServiceClient("http://ws.example/api/")
            {
                UserName = "<username>",
                Password = "<password>"
            };
            var strContent = await client.PostAsync<string>("echeque/add", request);
            var _result = JsonSerializer.DeserializeFromString<string>(strContent);
            // Success means the reply is exactly "OK", compared case-sensitively, and returns an
            // empty string. Any other reply, including null, returns "System Error".
            if (string.Compare(_result, "OK") == 0)
            {
                return string.Empty;
            }else
            {
                return "System Error";
            }

            
        }

        public async Task<string> EChequSubmissionAdd_Update(EChequeAddResquest request)
        {
            var _vesion = await EcheqVersion();
            var client = new JsonServiceClient("http://ws.example/api/")
            {
                UserName = "<username>",
                Password = "<password>"
            };
            // Only an exact "beta" sets the flag; a null or any other version clears it. The
            // caller's request object is changed in place.
            if(string.Compare(_vesion,"beta")==0)
            {
                request.ECheques.IsBeta = true;
            }else
            {
                request.ECheques.IsBeta = false;
            }
            var strContent = await client.PostAsync<string>("echeque/add", request);
            var _result = JsonSerializer.DeserializeFromString<string>(strContent);
            if (string.Compare(_result, "OK") == 0)
            {
                return string.Empty;
            }
            else
            {
                return "System Error";
            }


        }


        public async Task<string> EcheqVersion()
        {
            
                return await _service.GetAsync<string>(new ECheqVersion());
                

           
        }

            public async Task<List<BankingList>> GetAllBank()
            {
                // The response type comes from the request DTO's declared return type.
                return await _service.GetAsync(new BankingList());
            }

        


    }
}
