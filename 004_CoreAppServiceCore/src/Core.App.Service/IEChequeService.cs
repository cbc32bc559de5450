/*
 * Declares the asynchronous e-cheque contract: outstanding invoice totals, add and add-or-update
 * submissions that return strings, a version string, and the list of banks.
 */
using System.Collections.Generic;
using ServiceStack;
using ServiceStack.Text;
using System.Threading.Tasks;
using Core.App.Domain;

namespace Core.App.Service
{
    public interface IEChequeService
    {
        Task<TotalOutstandingInvoiceResponse> GetOutstandingInvoice(OutstandingInvoiceRequest request);
        Task<string> EChequSubmissionAdd(EChequeAddResquest request);


        Task<string> EChequSubmissionAdd_Update(EChequeAddResquest request);

        Task<string> EcheqVersion();


        Task<List<BankingList>> GetAllBank();
    }
}
