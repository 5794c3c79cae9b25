/*
 * Serves spare-part reports as JSON grid rows, with Index returning the view. Getlist lists spares
 * with their sales count from GetSalesSpareDeatilsReport. The two detail actions list individual
 * sales and purchases from GetSpares_Sales_Deatils and GetSpares_purchase_Deatils. All three take
 * the bound filter model, map rows into SalesDetailModels, and send them under AaData with the
 * request's draw value echoed as sEcho and no record counts.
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
    public class SparesaleController : Controller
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

            DataTable dt = bl.GetSalesSpareDeatilsReport(Sales);
            List<WebApp.Models.Sales.SalesDetailModels> Rmcode = new List<WebApp.Models.Sales.SalesDetailModels>();

            // Each row becomes one SalesDetailModels with string values. The spare's id comes from
            // spare_sysid, and a DBNull becomes an empty string.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebApp.Models.Sales.SalesDetailModels obj = new WebApp.Models.Sales.SalesDetailModels();
                obj.sno = dt.Rows[i]["sno"].ToString();
                obj.qty = dt.Rows[i]["salescount"].ToString();
                obj.sparename = dt.Rows[i]["sparename"].ToString();
                obj.sysid = dt.Rows[i]["spare_sysid"].ToString();
                obj.hsncode = dt.Rows[i]["hsncode"].ToString();
                Rmcode.Add(obj);
            }

            var campaign = new
            {
                AaData = Rmcode,
                sEcho = Request["draw"],

            };

            return Json(campaign, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds the party name, entry date and invoice number of each sale row to the fields that
        /// Getlist fills.
        /// </summary>
        public ActionResult Getspares_salesdetails(WebApp.Models.Sales.SalesEntryModels Sales)
        {

            DataTable dt = bl.GetSpares_Sales_Deatils(Sales);
            List<WebApp.Models.Sales.SalesDetailModels> Rmcode = new List<WebApp.Models.Sales.SalesDetailModels>();

            // Rows keep the order and sno the query gives them; nothing is sorted or renumbered
            // here.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebApp.Models.Sales.SalesDetailModels obj = new WebApp.Models.Sales.SalesDetailModels();
                obj.sno = dt.Rows[i]["sno"].ToString();
                obj.qty = dt.Rows[i]["salescount"].ToString();
                obj.sparename = dt.Rows[i]["sparename"].ToString();
                obj.sysid = dt.Rows[i]["spare_sysid"].ToString();
                obj.hsncode = dt.Rows[i]["hsncode"].ToString();
                obj.name = dt.Rows[i]["Name"].ToString();
                obj.entrydate = dt.Rows[i]["entrydate"].ToString();
                obj.invoiceno = dt.Rows[i]["invoiceno"].ToString();
                Rmcode.Add(obj);
            }

            var campaign = new
            {
                AaData = Rmcode,
                sEcho = Request["draw"],

            };

            return Json(campaign, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Uses the same model fields as the sales details: purchasecount goes into qty and
        /// purchaseno into invoiceno. Both detail lists therefore expose one set of JSON property
        /// names.
        /// </summary>
        public ActionResult Getspares_purchasedetails(WebApp.Models.Sales.SalesEntryModels Sales)
        {

            DataTable dt = bl.GetSpares_purchase_Deatils(Sales);
            List<WebApp.Models.Sales.SalesDetailModels> Rmcode = new List<WebApp.Models.Sales.SalesDetailModels>();

            // A column name missing from the result throws ArgumentException. Nothing here catches
            // it, so the request fails.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebApp.Models.Sales.SalesDetailModels obj = new WebApp.Models.Sales.SalesDetailModels();
                obj.sno = dt.Rows[i]["sno"].ToString();
                obj.qty = dt.Rows[i]["purchasecount"].ToString();
                obj.sparename = dt.Rows[i]["sparename"].ToString();
                obj.sysid = dt.Rows[i]["spare_sysid"].ToString();
                obj.hsncode = dt.Rows[i]["hsncode"].ToString();
                obj.name = dt.Rows[i]["Name"].ToString();
                obj.entrydate = dt.Rows[i]["entrydate"].ToString();
                obj.invoiceno = dt.Rows[i]["purchaseno"].ToString();
                Rmcode.Add(obj);
            }

            var campaign = new
            {
                AaData = Rmcode,
                sEcho = Request["draw"],

            };

            return Json(campaign, JsonRequestBehavior.AllowGet);
        }
    }
}
