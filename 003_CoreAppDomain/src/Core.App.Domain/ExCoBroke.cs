/*
 * Types for an external co-broke agent flow. Registration sends contact details and an SMS code
 * and returns the created account record. Logon sends a CEA number and a password. A search
 * request filters and pages co-broke transactions and returns a total plus a page of rows.
 * ExCobrokeFilter serves both as a request and as the element type of its own reply. The classes
 * carry data only and perform no checks.
 */
using System;
using System.Collections.Generic;
using ServiceStack;

namespace Core.App.Domain
{
    /// <summary>
    /// DeviceID and SMSCode travel with the registration, and ResponseRegisterExCobroke returns an
    /// SMSCode and an OTP.
    /// </summary>
    public class RegisterExCobroke : IReturn<ResponseRegisterExCobroke>
    {
        public string Name { get; set; }
        public string CEARegNo { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Message { get; set; }
        public string DeviceID { get; set; }
        public string SMSCode { get; set; }

    }

    /// <summary>
    /// Typed clients receive a bool. ExCobrokeLogon holds the same two values without an IReturn
    /// marker.
    /// </summary>
    public class LoginCobroke : IReturn<bool>
    {
        public string CeaRegNo { get; set; }
        public string password { get; set; }
    }

    public class ExCobrokeLogon
    {
        public string CEARegNo { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// One co-broke transaction row. EcbId and TransFID are decimals, amounts are nullable doubles
    /// and dates are nullable. ECBStatus is a plain int that defaults to 0.
    /// </summary>
    public class ExTransaction
    {
        public decimal EcbId { get; set; } 
        public string Agency { get; set; }
        public decimal TransFID  { get; set; } 
        public string Company { get; set; }
        public string LicNo { get; set; }
        public DateTime? Sub_Date { get; set; } 
        public string SubjectPropAdd { get; set; } 
        public string CEARegNo { get; set; }
        public string CoAgt_Name { get; set; }
        public double? BillAmt { get; set; } 
        public string ExtBillNo { get; set; }
        public DateTime? ExtDate_Paid  { get; set; }
        public string ExtCheque_No { get; set; }

        public string InvoiceNo { get; set; }    
        public double? InvoiceAmt { get; set; } 
        public DateTime? Received_Date  { get; set; } 
        public string NRIC_Name { get; set; }
        public string Mobile1 { get; set; } 
        public int ECBStatus { get; set; } 
        public string CoRemarks { get; set; }

    }

    /// <summary>
    /// TotalTrans is stored separately from vExtcobrokers and is not computed from the list.
    /// </summary>
    public class ExTransactionResponse
    {
        public int TotalTrans { get; set; } 
        public List<ExTransaction> vExtcobrokers { get; set; }
    }

    /// <summary>
    /// Pairs a registration id with a new SMS code.
    /// </summary>
    public class UpdateSMSCode
    {
        public decimal id { get; set; }
        public string SMSCode { get; set; }
    }

    public class ResponseRegisterExCobroke
    {
        /// <summary>
        /// CreateDate and EndDate are nullable, so an account record can come back without them.
        /// </summary>
        public decimal ID { get; set; }
        public string CeaRegNo { get; set; }
        public string Password { get; set; }
        public DateTime? CreateDate { get; set; }
        public string CompanyName { get; set; }
        public DateTime? EndDate { get; set; }
        public string SMSCode { get; set; }
        public string OTP { get; set; }
        public string Name { get; set; }
        public string PhoneNo { get; set; }
    }

    /// <summary>
    /// Every filter is optional: the strings and nullable ints stay null when omitted, which leaves
    /// any default to the handler.
    /// </summary>
    public class ExTransactionSearch : IReturn<ExTransactionResponse>
    {
        public string DeviceID { get; set; }
        public string LicenseNo { get; set; }
        public string CEARegNo { get; set; }
        public string Agency { get; set; }
        /// <summary>
        /// SubDateFrom and SubDateTo are strings, not dates, so their format is not checked here.
        /// </summary>
        public string SubDateFrom { get; set; }
        public string SubDateTo { get; set; }
        public string NameApp { get; set; } 
        public int?  Status { get; set; }
        public int ?  Page { get; set; }
        public int ? Size { get; set; }
        public int? page { get; set; }
        public int? submittedType { get; set; }
        public string anBusinessDistrict { get; set; }
        public string txtSearch { get; set; }
        public int? sortByType { get; set; }
}


    /// <summary>
    /// The same class serves as the request and as the element of the reply list; each item holds
    /// an integer id and a text value.
    /// </summary>
    public class ExCobrokeFilter : IReturn<List<ExCobrokeFilter> >
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }

 

}
