/*
 * Form and list-row models for companies, customers and purchase order lines. Every value is a
 * string, bound straight from form posts and rows. Each class inherits SqlBuilder, so a model
 * instance can run its own duplicate and reference checks and database calls before a write.
 */
using DAL;

namespace WebApp.Models
{
    /// <summary>Company master form and list row.</summary>
    public class CompanyModels : SqlBuilder
    {
        public string Sysid { get; set; }
        public string SNo { get; set; }
        public string Name { get; set; }
        public string CompanyName { get; set; }
        public string GstNo { get; set; }
        public string PanNo { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Pincode { get; set; }
        public string city { get; set; }
        public string State { get; set; }
        public string Telephoneno { get; set; }
        public string Mobileno { get; set; }
        public string Email { get; set; }
        public string BankName { get; set; }
        public string BranchName { get; set; }
        public string AccountHolderName { get; set; }
        public string AccountNumber { get; set; }
        public string IfscCode { get; set; }
    }

    /// <summary>Customer of the old purchase entry (Bll_Purchase).</summary>
    public class CustomerModels : SqlBuilder
    {
        public string SysId { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string Address { get; set; }
    }

    public class CustomerOrderDetailsModel : SqlBuilder
    {
        public string SysId { get; set; }
        public string IsDelete { get; set; }
        public string PurchaseEntry_Id { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// Qty, Rate and Total are text; DatatypeEx.AsDecimal converts them, turning blank or bad
        /// input into 0.
        /// </summary>
        public string Qty { get; set; }
        public string Rate { get; set; }
        public string Total { get; set; }
    }
}
