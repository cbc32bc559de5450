using System.Collections.Generic;
using ServiceStack.Text;
using System.Threading.Tasks;
using Core.App.Domain;

namespace Core.App.Service
{
    public interface IOCBCBank
    {
        /// <summary>
        /// Request and result share one type, so a single class defines both what is sent and what
        /// comes back.
        /// </summary>
        Task<PostalRenderRequestAndResponse> RenderFieldByPostalCode(PostalRenderRequestAndResponse request);


        /// <summary>
        /// OCBC BANK REFERAL
        /// </summary>
        /// <param name="request">Must include LoginID from agency</param>
        Task<MessageResponse> OCBCBankReferal(OCBOKFPNRequest request);

        /// <summary>
        /// List OCBC Banker
        /// </summary>
        Task<List<BankerDTO>> BankListOCBC();
    }
}
