/*
 * Shapes for transaction lookups and e-cheque submission. An NRIC selects transactions, a
 * submission carries cheque details plus attached images, and a result reports the stored cheque
 * back. Two parallel models sit side by side. The first is the Save/Submission pair, with string
 * dates, decimal amounts and SubmissionImage files. The second is EChequeAddResquest with
 * EchequeDTO, typed dates and EChequeImageDTO byte arrays. The types hold no logic, so any
 * conversion between the two forms is left to their callers.
 */
using System;
using System.Collections.Generic;
using ServiceStack;

namespace Core.App.Domain
{
    /// <summary>
    /// A decimal key paired with a display label.
    /// </summary>
    public class AmsTransaction
    {
        public decimal Value { set; get; }
        public string Text { set; get; }
    }

    /// <summary>
    /// Trans_ID is a decimal here, while EchequeDTO.TransFID is an int.
    /// </summary>
    public class AmsTransactionEcheqResult
    {
        public decimal Trans_ID { set; get; }
        public string SubjectPropAdd { set; get; }
        public string Assoc_NRIC { set; get; }
    }

     
    public class AmsTransactionByNRIC
    {
        public string NRIC { set; get; }
    }

    # region EchequeSubmission New

    /// <summary>
    /// Has the same fields as EChesquesSubmission plus a nullable Id, which stays null when a
    /// caller leaves it unset.
    /// </summary>
    public class EChequeSave
    {
        public int? Id { set; get; }
        public decimal TransfID { set; get; }
        /// <summary>
        /// PaymentDate and BankingDate are plain strings, so this type does not enforce any date
        /// format.
        /// </summary>
        public string PaymentDate { set; get; }
        public string Cheaque_no { set; get; }
        public string BankingDate { set; get; }
        public string BankBranch { set; get; }
        public decimal Amount { set; get; }
        public string Remarks { set; get; }

        /// <summary>
        /// Images travel inline as SubmissionImage byte arrays; the list is null unless a caller
        /// sets it.
        /// </summary>
        public List<SubmissionImage> Photos { set; get; }
    }

    public class EChesquesSubmission
    {
        public decimal TransfID { set; get; }
        public string PaymentDate { set; get; }
        public string Cheaque_no { set; get; }
        public string BankingDate { set; get; }
        public string BankBranch { set; get; }
        public decimal  Amount { set; get; }
        public string Remarks { set; get; }

        public List<SubmissionImage> Photos { set; get; }
    }

    /// <summary>
    /// The result uses different types from the submission: TransFID is a string, dates are
    /// DateTime? and Amount is double?. Values therefore have to be converted when moving between
    /// the two.
    /// </summary>
    public class EChesquesSubmissionResult
    {

        public string TransFID { set; get; }
        public bool Deleted { set; get; }
        public DateTime? PaymentDate { set; get; }
        public string ChequeNo { set; get; }
        public  DateTime? BankInDate { set; get; }
        public string BankBranch { set; get; }
        public double? Amount { set; get; }
        public bool Status { set; get; }
        public string Remarks { set; get; }
    }

    /// <summary>
    /// SubmissionId and TransfID are decimals. File holds the raw content, and FileName and
    /// FileType describe it. Date is non-nullable, so it is DateTime.MinValue when unset.
    /// </summary>
    public class SubmissionImage {
        public decimal SubmissionId { set; get; }
        public decimal TransfID { set; get; }
        public byte[] File { set; get; }
        public string FileName { set; get; }
        public string FileType { set; get; }
        public string Updater { set; get; }
        public DateTime Date { set; get; }
        public string FileDesc { set; get; }
    }
    #endregion

    /// <summary>
    /// Images arrive as strings here rather than byte arrays. IReturn&lt;Object&gt; gives typed
    /// clients an untyped reply.
    /// </summary>
    public class EChequeAddResquest : IReturn<Object>
    {
        public string FrontImg { get; set; }
        public string BackImg { get; set; }
        public EchequeDTO ECheques { get; set; }
    }

    public class EchequeDTO
    {
        public int Id { get; set; }
        public int TransFID { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime? ReceiveDate { get; set; }
        public DateTime? BankInDate { get; set; }
        public string BankInBranch { get; set; }
        public string ChequeNo { get; set; }
        public double? ReceiveAmount { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public bool IsBeta { get; set; }
        public int BankFID { get; set; }
        /// <summary>
        /// Holds the byte-array form of the images, each with a MIME type and a file name; the list
        /// is null unless set.
        /// </summary>
        public List<EChequeImageDTO> EChequeImages { get; set; }

    }

    public class EChequeImageDTO
    {
        public int Id { get; set; }
        public int EChequeFID { get; set; }
        public Byte[] FrontImage { get; set; }

        public Byte[] BackImage { get; set; }
        public string MIMEType { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// The same class serves as the request and as the element of the reply list, so typed clients
    /// get a List&lt;BankingList&gt;.
    /// </summary>
    public class  BankingList :  IReturn<List<BankingList>>
    {
        public decimal BankID { get; set; }
        public string  BankName { get; set; }
    }

    public class ECheqVersion
    {
    }
}
