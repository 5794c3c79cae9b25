/*
 * Returns a per-spare stock summary as JSON for a grid, showing purchased, sold and remaining
 * quantity for the bound date range. Getlist calls CRUDOperations.gatdatalistwithparameter with
 * three things: a value built from the request by PageRec.GetPageValue, the stored procedure name
 * and the two dates. It reads rows from the first result table and a count from the second.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;
using WebApp.BAL.Report;
using WebApp.BAL.Setttings;
using WebApp.Controllers.Finance;
using WebApp.Models.Sales;
using DataGridModel;
using WebApp.Models;

namespace WebApp.Controllers.Report
{
    public class Spare_Purchase_SalesController : Controller
    {
        private WebApp.BAL.Report.Bll_ReportsCommon bl = new Bll_ReportsCommon();
        private global::BAL.CRUDOperations objCRUD = new global::BAL.CRUDOperations();
        JsonMessage result = new JsonMessage();

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Getlist(WebApp.Models.Sales.SalesEntryModels Sales)
        {
            DataSet ds = objCRUD.gatdatalistwithparameter(global::BAL.PageRec.GetPageValue(Request), "USP_GET_PURCHASE_SALES_STOCK_DETAILS", Sales.FROM_DATE, Sales.TO_DATE);
            List<SalesDetailModels> Rmcode = new List<SalesDetailModels>();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                SalesDetailModels obj = new SalesDetailModels();
                obj.sno = ds.Tables[0].Rows[i]["sno"].ToString();
                obj.sparename = ds.Tables[0].Rows[i]["sparename"].ToString();
                obj.purchaseqty = ds.Tables[0].Rows[i]["purchaseqty"].ToString();
                obj.salesqty = ds.Tables[0].Rows[i]["salesqty"].ToString();              
                // Remaining stock is computed here rather than read: purchaseqty 10 and salesqty 4
                // give "6". Both strings must parse as Int32, and an empty value from a DBNull
                // throws FormatException.
                obj.balanceqty =Convert.ToString((Convert.ToInt32(obj.purchaseqty))- (Convert.ToInt32(obj.salesqty)));
                obj.sysid = ds.Tables[0].Rows[i]["sysid"].ToString();
                Rmcode.Add(obj);
            }
            // The second table must have at least one row with a column c. That number is reported
            // as both the total and the filtered record count.
            int count = Config.DatatypeEx.AsInt(ds.Tables[1].Rows[0]["c"].ToString());


            var campaign = new
            {
                AaData = Rmcode,
                sEcho = Request["draw"],
                iTotalRecords = count,
                iTotalDisplayRecords = count
            };

            return Json(campaign, JsonRequestBehavior.AllowGet);
        }
    }
}
