/*
 * Builds the day book listing as JSON rows for a grid, from the DataSet that
 * Bll_ReportsCommon.GetDayReport returns for the bound filter model. Getlist walks three result
 * tables in order and maps each row into a SalesEntryModels the same way. It appends all of them
 * to one list under a single running serial number. Index only returns the view.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using WebApp.BAL.Report;
using WebApp.BAL.Setttings;
using WebApp.Controllers.Finance;
using WebApp.Models.Sales;
using DataGridModel;
using WebApp.Models;
using System.Data;
using ClosedXML.Excel;
namespace WebApp.Controllers.Report
{
    public class DayBookReportController : Controller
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

            DataSet dt = bl.GetDayReport(Sales);
            List<WebApp.Models.Sales.SalesEntryModels> Rmcode = new List<WebApp.Models.Sales.SalesEntryModels>();
            // j numbers rows across all three tables, not per table. With 3 rows in table 0 and 2
            // in table 1, those rows get 1 to 3 and 4 to 5, and table 2 starts at 6.
            int j = 1;
            // GetDayReport must return at least three tables. A missing table makes its Tables
            // lookup throw, and nothing here catches it.
            for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
            {
                WebApp.Models.Sales.SalesEntryModels obj = new WebApp.Models.Sales.SalesEntryModels();
                obj.sno = j.ToString();
                obj.invoiceno = dt.Tables[0].Rows[i]["transaction_no"].ToString();
                obj.entrydate = dt.Tables[0].Rows[i]["entrydate"].ToString();
                obj.customersysid = dt.Tables[0].Rows[i]["Name"].ToString();
                obj.total = dt.Tables[0].Rows[i]["total"].ToString();
                obj.type = dt.Tables[0].Rows[i]["type"].ToString();
                // sysid joins the row's type and id with a hyphen, so type T with id 12 gives
                // "T-12".
                obj.sysid = dt.Tables[0].Rows[i]["type"].ToString() + "-" + dt.Tables[0].Rows[i]["sysid"].ToString();
                Rmcode.Add(obj);
                j++;
            }
            for (int i = 0; i < dt.Tables[1].Rows.Count; i++)
            {
                WebApp.Models.Sales.SalesEntryModels obj = new WebApp.Models.Sales.SalesEntryModels();
                obj.sno = j.ToString();
                obj.invoiceno = dt.Tables[1].Rows[i]["transaction_no"].ToString();
                obj.entrydate = dt.Tables[1].Rows[i]["entrydate"].ToString();
                obj.customersysid = dt.Tables[1].Rows[i]["Name"].ToString();
                obj.total = dt.Tables[1].Rows[i]["total"].ToString();
                obj.type = dt.Tables[1].Rows[i]["type"].ToString();
                // This table names its id column sys_id, where the other two use sysid, so the
                // query's column names and these lines must match.
                obj.sysid = dt.Tables[1].Rows[i]["type"].ToString() + "-" + dt.Tables[1].Rows[i]["sys_id"].ToString();
                Rmcode.Add(obj);
                j++;
            }
            for (int i = 0; i < dt.Tables[2].Rows.Count; i++)
            {
                WebApp.Models.Sales.SalesEntryModels obj = new WebApp.Models.Sales.SalesEntryModels();
                obj.sno = j.ToString();
                obj.invoiceno = dt.Tables[2].Rows[i]["transaction_no"].ToString();
                obj.entrydate = dt.Tables[2].Rows[i]["entrydate"].ToString();
                obj.customersysid = dt.Tables[2].Rows[i]["Name"].ToString();
                obj.total = dt.Tables[2].Rows[i]["total"].ToString();
                obj.type = dt.Tables[2].Rows[i]["type"].ToString();
                obj.sysid = dt.Tables[2].Rows[i]["type"].ToString() + "-" + dt.Tables[2].Rows[i]["sysid"].ToString();
                Rmcode.Add(obj);
                j++;
            }
            // The merged list is sent under AaData, with the request's draw value echoed as sEcho.
            // No count fields are sent.
            var campaign = new
            {
                AaData = Rmcode,
                sEcho = Request["draw"],

            };

            return Json(campaign, JsonRequestBehavior.AllowGet);
        }
    }
}
