/*
 * Groups the master-data models: expense headers with their line lists, categories, customers,
 * expense heads, product-to-spare maps, products, spare parts and a drop-down pair. Every field,
 * amounts, quantities and prices included, is held as a string, so any arithmetic or comparison
 * needs parsing by the caller. All models derive from SqlBuilder except expenselist and ddlvalues.
 * Three models mark one name field [Required], which is the only validation declared here.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
using DAL;
using System.ComponentModel;

namespace WebApp.Models.Master
{
    public class ExpenseModels : SqlBuilder
    {
        public string sno { get; set; }
        public string sysid { get; set; }
        public string entrydate { get; set; }
        public string description { get; set; }
        /// <summary>
        /// totalamount is stored text; it is not computed from the expenselist amounts in this
        /// class.
        /// </summary>
        public string totalamount { get; set; }

        /// <summary>
        /// A plain List with no initializer, so it is null until assigned and callers iterating it
        /// must check first.
        /// </summary>
        public List<expenselist> expenselist { get; set; }

    }

    /// <summary>
    /// One expense line; isdeleted is text, so its flag values are a convention of the code that
    /// sets and reads it.
    /// </summary>
    public class expenselist
    {
        public string sysid { get; set; }
        public string expensesysid { get; set; }
        public string description { get; set; }
        public string paymode { get; set; }
        public string refrense { get; set; }
        public string amount { get; set; }
        public string isdeleted { get; set; }


    }

    public class CategoryModels : SqlBuilder
    {
        public string Sysid { get; set; }
        public string SNo { get; set; }
        /// <summary>
        /// Required fails model validation on a null, empty or whitespace-only Category and reports
        /// this message.
        /// </summary>
        [Required(ErrorMessage = "Category is Required")]
        public string Category { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Customer record with contact, tax-number and state fields, all plain strings with no
    /// validation attributes, so none of them is enforced here.
    /// </summary>
    public class customermodels : SqlBuilder
    {
        public string sno { get; set; }
        public string sysid { get; set; }
        public string name { get; set; }
        public string mobile { get; set; }
        public string companyname { get; set; }
        public string email { get; set; }
        public string gstno { get; set; }
        public string panno { get; set; }
        public string type { get; set; }
        public string description { get; set; }
        public string address { get; set; }
        public string state { get; set; }
        public string statecode { get; set; }

    }
    public class expensemasterModels : SqlBuilder
    {
        public string sysid { get; set; }
        public string SNo { get; set; }
        /// <summary>
        /// Required fails model validation on a null, empty or whitespace-only Expanse and reports
        /// this message.
        /// </summary>
        [Required(ErrorMessage = "Expanse is Required")]
        public string Expanse { get; set; }
        public string Description { get; set; }
    }

    public class ProductMapModels : SqlBuilder
    {
        public string sysid { get; set; }
        public string productname { get; set; }
        public string hsn { get; set; }
        public string description { get; set; }
        public string sno { get; set; }
        public string createdby { get; set; }
        public string createdate { get; set; }
        public string taxid { get; set; }
        public string salesprice { get; set; }

        /// <summary>
        /// Virtual, so a subclass may override it; it has no initializer and stays null until set.
        /// </summary>
        public virtual ICollection<SpareDetails> SpareDetails { get; set; }
    }

    /// <summary>
    /// Spare line for a product map; qty, salesprice and amount are separate strings, so amount is
    /// not derived from the other two in this class.
    /// </summary>
    public class SpareDetails : SqlBuilder
    {
        public string sysid { get; set; }
        public string spare_sysid { get; set; }
        public string sparename { get; set; }
        public string hsncode { get; set; }
        public string taxid { get; set; }
        public string taxname { get; set; }
        public string salesprice { get; set; }
        public string qty { get; set; }
        public string amount { get; set; }
        public string isdeleted { get; set; }
        public string entry_sysid { get; set; }
    }

    public class ProductModels : SqlBuilder
    {
        public string sysid { get; set; }
        public string name { get; set; }
        public string hsncode { get; set; }
        public string description { get; set; }
        public string isdeleted { get; set; }

    }
    public class SparepartModels:SqlBuilder
    {
        public string sysid { get; set; }
        public string sno { get; set; }
        /// <summary>
        /// Required fails model validation on a null, empty or whitespace-only sparename and
        /// reports this message.
        /// </summary>
        [Required(ErrorMessage = "Sparename is Required")]
        public string sparename { get; set; }
        public string openingstock { get; set; }
        public string description { get; set; }
        public string purchaseprice { get; set; }
        public string salesprice { get; set; }
        public string taxid { get; set; }
        public string taxname { get; set; }
        /// <summary>
        /// openingstock and stockinhand are stored side by side as text; nothing in this class
        /// relates one to the other.
        /// </summary>
        public string stockinhand { get; set; }
        
        public string hsncode { get; set; }
    }
    /// <summary>
    /// Key-name pair in WebApp.Models.Master; WebApp.Models.Product has its own ddlvalues with
    /// Sysid and Name casing, so a file importing both namespaces must qualify the name.
    /// </summary>
    public class ddlvalues
    {
        public string sysid { get; set; }
        public string name { get; set; }
    }
}
