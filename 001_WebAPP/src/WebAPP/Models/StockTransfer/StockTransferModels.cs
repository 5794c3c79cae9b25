/*
 * Models a stock transfer between companies: StockTransferEntryModels names the source and target
 * company keys and holds StockTransferDetailModels lines, each with a part, its Qty and a
 * TransferQty. Companylist is a plain key-name pair with no base class, and every value is a
 * string.
 */
using DAL;
using System.Collections.Generic;
using System.Web;


namespace WebApp.Models.StockTransfer
{
    public class StockTransferDetailModels : SqlBuilder
    {
        public string Sysid { get; set; }
        public string Partnumber{ get; set; }
        public string PartDescription { get; set; }
        public string partcategory { get; set; }
        public string BinLocation { get; set; }
        public string Qty { get; set; }
        /// <summary>
        /// Nothing here compares TransferQty with Qty, so any limit must be applied by the caller.
        /// </summary>
        public string TransferQty { get; set; }
        public string IsDeleted { get; set; }
        public string EntrySysId { get; set; }
    }
    public class StockTransferEntryModels : SqlBuilder
    {
        public string Sysid { get; set; }
        public string SNo { get; set; }
        public string logname { get; set; }
        public string Entrydate { get; set; }
        public string From_company_Sysid { get; set; }
        /// <summary>
        /// From and To keys are not compared here, so the model itself does not reject the same
        /// company on both sides.
        /// </summary>
        public string To_company_Sysid { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Virtual with no initializer, so it is null until assigned.
        /// </summary>
        public virtual ICollection<StockTransferDetailModels> StockTransferDetail { get; set; }

    }
    public class Companylist
    {
        public string Sysid { get; set; }
        public string Name { get; set; }

    }
}
