/*
 * Declares two asynchronous operations: a property-type list chosen by a TranPropReportTypeEnum
 * value, and a request that returns a CenturyTransactionResponse.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ServiceStack;
using ServiceStack.Text;
using Core.App.Domain;

namespace Core.App.Service
{
    public interface IMyTransaction
    {
        Task<List<PropertyTypeDTO>> GetPropTypeCentury(TranPropReportTypeEnum intType);

        Task<CenturyTransactionResponse> TransactionVOffice(TransactionVOfficeRequest request);
    }
}
