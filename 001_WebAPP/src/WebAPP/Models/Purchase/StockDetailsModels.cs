/*
 * Models a purchase stock entry: StockEnrtyModels is the header with date, supplier key, tax type,
 * round-off and total, and it holds StockDetailsModels lines and payment rows. Every value is a
 * string, so totals and quantities need parsing before any arithmetic.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
using DAL;
namespace WebApp.Models.Purchase
{
    public class StockDetailsModels : SqlBuilder
    {
        public string sysid { get; set; }
        public string spare_sysid { get; set; }
        public string sparename { get; set; }
        public string hsncode { get; set; }
        public string purchaseprice { get; set; }
        public string qty { get; set; }
        public string taxid { get; set; }
        public string taxname { get; set; }
        public string taxamount { get; set; }
        public string isdeleted { get; set; }
        /// <summary>
        /// entry_sysid is plain text; nothing in this class ties it to a header's sysid.
        /// </summary>
        public string entry_sysid { get; set; }
    }
    public class StockEnrtyModels : SqlBuilder
    {
        public string sysid { get; set; }
        public string sno { get; set; }
        public string entrydate { get; set; }
        public string suppliersysid { get; set; }
        public string description { get; set; }
        public string taxtype { get; set; }
        public string roundoff { get; set; }
        public string roundoff_type { get; set; }
        /// <summary>
        /// total is stored as given and is not computed from the lines or round-off here.
        /// </summary>
        public string total { get; set; }
        public string purchaseno { get; set; }

        /// <summary>
        /// Named SpareDetails but typed as StockDetailsModels, not
        /// WebApp.Models.Master.SpareDetails; it is null until assigned.
        /// </summary>
        public virtual ICollection<StockDetailsModels> SpareDetails { get; set; }

        /// <summary>
        /// Fully qualified because this file does not import WebApp.Models.Sales; null until
        /// assigned.
        /// </summary>
        public virtual ICollection<WebApp.Models.Sales.PaymentModels> PaymentDetails { get; set; }
    }
}
