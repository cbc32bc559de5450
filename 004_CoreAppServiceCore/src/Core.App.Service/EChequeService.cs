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
            
            var strContent = string.Empty;
            var _service = new JsonServiceClient("http://ws.example/api/")
              {
                  UserName = "<username>",
                  Password = "<password>"
              };
            var _stringRevert = await _service.PostAsync<string>("echeque/getoutstandinginvoice", request);

            strContent = _stringRevert;

            var items = JsonSerializer.DeserializeFromString<TotalOutstandingInvoiceResponse>(strContent);


            var response = await Task.Run(() => items);
            return response;
        }

        public   async Task<string> EChequSubmissionAdd(EChequeAddResquest request)
        {
            var _service = new JsonServiceClient("http://ws.example/api/")
            {
                UserName = "<username>",
                Password = "<password>"
            };
            var _stringRevert = await _service.PostAsync<string>("echeque/add", request);
            var strContent = _stringRevert;
            var _result = JsonSerializer.DeserializeFromString<string>(strContent);
            if (string.Compare(_result, "OK") == 0)
            {
                var sucess = await Task.Run(() => string.Empty);
                var response = sucess;
                return response;
            }else
            {
                var error = await Task.Run(() => "System Error");
                var response = error;
                return response;
            }

            
        }

        public async Task<string> EChequSubmissionAdd_Update(EChequeAddResquest request)
        {
            var _vesion = await EcheqVersion();
            var _service = new JsonServiceClient("http://ws.example/api/")
            {
                UserName = "<username>",
                Password = "<password>"
            };
            if(string.Compare(_vesion,"beta")==0)
            {
                request.ECheques.IsBeta = true;
            }else
            {
                request.ECheques.IsBeta = false;
            }
            var _stringRevert = await _service.PostAsync<string>("echeque/add", request);
            var strContent = _stringRevert;
            var _result = JsonSerializer.DeserializeFromString<string>(strContent);
            if (string.Compare(_result, "OK") == 0)
            {
                var sucess = await Task.Run(() => string.Empty);
                var response = sucess;
                return response;
            }
            else
            {
                var error = await Task.Run(() => "System Error");
                var response = error;
                return response;
            }


        }


        public async Task<string> EcheqVersion()
        {
            
                string _vesion = null;
                var retrive = await _service.GetAsync<string>(new ECheqVersion());
                _vesion = retrive;

                var _response = await Task.Run(() => _vesion);

                return _response;
                

           
        }

            public async Task<List<BankingList>> GetAllBank()
            {
                var bank = await _service.GetAsync(new BankingList());

                return bank;
            }

        


    }
}
