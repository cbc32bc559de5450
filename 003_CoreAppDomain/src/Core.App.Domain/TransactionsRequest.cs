/*
 * Shapes for transaction reports. A type lookup returns text/value options. A VOffice request
 * filters an agent's transactions by date range, property and type, with paging. An outstanding
 * invoice request returns a total plus per-invoice rows. CenturyTransactionResponse wraps
 * transaction rows together with totals. Only the two IReturn requests name their reply for typed
 * clients.
 */
using System;
using System.Collections.Generic;
using ServiceStack;

namespace Core.App.Domain
{
    // Request Type
    public class GetPropTransReportType : IReturn<List<PropertyTypeDTO>>
    {
       
        /// <summary>
        /// type is a plain int, so it stays 0 when omitted.
        /// </summary>
        public int type { get; set; }

    }

    //Reponse
    public class PropertyTypeDTO
    {


        /// <summary>
        /// Both Text and Value are strings, so numeric codes travel as text.
        /// </summary>
        public string Text { get; set; }
        public string Value { get; set; }
    }
    /// <summary>
    /// DateFr, DateTo, Page and PageSize are all nullable and default to null, so no range or
    /// paging default is set by this type.
    /// </summary>
    public class TransactionVOfficeRequest
    {
        public string AgentNRIC { get; set; }
        public DateTime? DateFr { get; set; }
        public DateTime? DateTo { get; set; }
        public string SubjectProperty { get; set; }
        public string DateType { get; set; }
        public string RequestType { get; set; }
        public string TransType { get; set; }
        public string PropType { get; set; }
        public string ReportType { get; set; }
        public int? Page { get; set; }
        public int? PageSize { get; set; }
    }
    /// <summary>
    /// TransID is an int here, while outstandingInvoiceResponse.TransID is a decimal. Amount fields
    /// are nullable doubles.
    /// </summary>
    public class TransactionVOfficeResponse
    {
        public int TransID { get; set; }
        public string TransRef { get; set; }
        public string PropType { get; set; }
        public string Status { get; set; }
        public DateTime? SubDate { get; set; }
        public DateTime? ReceivedDate { get; set; }
        public string Type { get; set; }
        public double? Transacted { get; set; }
        public string AgtName { get; set; }

        public double? GrossComm { get; set; }
        public double? CommP { get; set; }
        public double? NetComm { get; set; }
        public double? ORCommP { get; set; }
        public double? ORNetComm { get; set; }
        public string Address { get; set; }


    }

    /// <summary>
    /// The three totals are stored separately from TransactionsVOffice and are not computed from
    /// the list.
    /// </summary>
    public class CenturyTransactionResponse
    {
        public int TotalTrans { get; set; }
        public double? TotalOverrideValue { get; set; }
        public double? TotalTeamSales { get; set; }
        
        public List<TransactionVOfficeResponse> TransactionsVOffice { get; set; }
    }

    //Report list Total: Inv/ Outstanding Inv

    public class OutstandingInvoiceRequest : IReturn<TotalOutstandingInvoiceResponse>
    {
        /// <summary>
        /// All three filters are strings and stay null when omitted.
        /// </summary>
        public string AgentNRIC { get; set; }
        public string InvoiceNo { get; set; }
        public string SubjectProperty { get; set; }
    }
    public class outstandingInvoiceResponse
    {
        public decimal TransID { get; set; }
        public string Address { get; set; }
        public string InvoiceNo { get; set; }
        public double? OutstandingAmt { get; set; }
        public double? InvoiceAmt { get; set; }
    }
    /// <summary>
    /// TotalInv is nullable and independent of the list, so a reply can carry rows with a null
    /// total.
    /// </summary>
    public class TotalOutstandingInvoiceResponse
    {
        public int? TotalInv { get; set; }
        public List<outstandingInvoiceResponse> ListOutstandingInvoice { get; set; }
    }

}
