/*
 * Defines sales-side models: SalesEntryModels heads an invoice and holds SalesDetailModels lines
 * and PaymentModels rows, PaymentEntryModels holds payment rows against a customer key, and
 * PaymentModels is also reused by the purchase stock entry. All derive from SqlBuilder and keep
 * every value, amounts and dates included, as strings. Entry and detail classes also carry report,
 * dashboard and date-range fields, so one instance is only partly filled for any single use.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
using DAL;
namespace WebApp.Models.Sales
{
    public class PaymentEntryModels : SqlBuilder
    {
        public string sysid { get; set; }
        public string sno { get; set; }
        public string entrydate { get; set; }
        public string customersysid { get; set; }
        public string description { get; set; }        
        /// <summary>
        /// type is a free string, so which kinds exist is set by the code that fills it.
        /// </summary>
        public string type { get; set; }

        public string billno { get; set; }
        

        /// <summary>
        /// Virtual with no initializer, so it is null until assigned.
        /// </summary>
        public virtual ICollection<PaymentModels> PaymentDetails { get; set; }
    }
    /// <summary>
    /// Holds both a bill view (billno, billdate, amount, balance) and a transaction view (trans_id,
    /// trans_no, trans_date, trans_total); balance is stored, not derived from amount and
    /// paidamount in this class.
    /// </summary>
    public class PaymentModels : SqlBuilder
    {
        public string sysid { get; set; }
        public string sno { get; set; }
        public string billno { get; set; }
        public string billdate { get; set; }
        public string type { get; set; }
        public string typeid { get; set; }
        public string mode { get; set; }
        public string description { get; set; }
        public string paidamount { get; set; }

        public string trans_id { get; set; }

        public string trans_no { get; set; }
        public string trans_date { get; set; }

        public string amount { get; set; }
        public string balance { get; set; }
        public string trans_total { get; set; }
    }
    /// <summary>
    /// One sale line plus report columns; qty sits beside oldqty, and purchaseqty, salesqty and
    /// balanceqty sit beside each other, all stored text with no arithmetic here.
    /// </summary>
    public class SalesDetailModels : SqlBuilder
    {
        public string sysid { get; set; }
        public string sno { get; set; }
        public string type { get; set; }
        public string spare_sysid { get; set; }
        public string sparename { get; set; }
        public string hsncode { get; set; }
        public string salesprice { get; set; }
        public string qty { get; set; }
        public string oldqty { get; set; }
        public string amount { get; set; }
        public string taxid { get; set; }
        public string taxname { get; set; }
        public string taxamount { get; set; }
        public string isdeleted { get; set; }
        public string entry_sysid { get; set; }

        public string name { get; set; }//Trader name
        public string entrydate { get; set; }
        public string invoiceno { get; set; }
        public string purchaseqty { get; set; }
        public string salesqty { get; set; }
        public string balanceqty { get; set; }
        public string fromdate { get; set; }
        public string todate { get; set; }

        //ProfitReport
        public string purchaseamount { get; set; }
        public string salesamount { get; set; }
        public string profit { get; set; }

    }

    /// <summary>
    /// Sales header: invoiceno, total, taxtype and the round-off pair describe the invoice, while
    /// FROM_DATE and TO_DATE serve filtering.
    /// </summary>
    public class SalesEntryModels:SqlBuilder
    {
        public string sysid { get; set; }
        public string sno { get; set; }
        public string entrydate { get; set; }
        public string customersysid { get; set; }
        public string productname { get; set; }
        public string productsysid { get; set; }
        public string hsncode { get; set; }
        public string description { get; set; }
        public string gst18amount { get; set; }
        public string total { get; set; }
        public string invoiceno { get; set; }
        public string taxtype { get; set; }
        public string roundoff { get; set; }
        public string roundoff_type { get; set; }        
        /// <summary>
        /// Date bounds are text, so their format depends on the caller that sets them.
        /// </summary>
        public string FROM_DATE { get; set; }
        public string TO_DATE { get; set; }
        //for dashboard
        public string total_invoice { get; set; }

        //for reports
        public string mobile { get; set; }
        public string type { get; set; }

        /// <summary>
        /// SalesDeatils and PaymentDetails are virtual and null until set, so code building an
        /// invoice must assign them before adding rows.
        /// </summary>
        public virtual ICollection<SalesDetailModels> SalesDeatils { get; set; }

        public virtual ICollection<PaymentModels> PaymentDetails { get; set; }
    }
}
