/*
 * Supplies the dashboard's figures as JSON: date-range totals and profit, low-stock and frequently
 * used parts, bank and cash transactions, and per-spare profit and loss. Each action asks
 * Bll_dashboard or CRUDOperations for a DataTable or DataSet and copies named columns into model
 * objects as strings. Where arithmetic is needed, those strings are parsed back with
 * Convert.ToDecimal. The two paged actions take paging values from the request and expect a second
 * table holding the total count. They reply in the draw/recordsTotal/recordsFiltered/data form
 * used by the DataTables grid.
 */
using BAL;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using WebApp.BAL;
using WebApp.Models.Product;
using WebApp.Models.Sales;

namespace WebApp.Controllers
{
    public class DashboardController : Controller
    {
        Bll_dashboard obj_Bll = new Bll_dashboard();
        CRUDOperations objCRUD = new CRUDOperations();
        // GET: Dashboard
        public ActionResult Dashboard()
        {
            return View();
        }

        /// <summary>
        /// The bound model's fdate and tdate select the range. The first table carries the total
        /// rows, and the second carries one purchaseprice per row to be summed.
        /// </summary>
        public JsonResult Gettotalprofit(ProductDetilsModels objdata)
        {
            System.Data.DataSet ds = obj_Bll.Gettotal_profit(objdata.fdate, objdata.tdate);
            System.Data.DataTable dt = ds.Tables[0];
            // The sum is kept outside the row loop, so the single figure computed on the first row
            // is reused for every row.
            Decimal purchaseprice = 0;

            List<ProductDetilsModels> lstdashboard = new List<ProductDetilsModels>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ProductDetilsModels objdash = new ProductDetilsModels();
                objdash.totalsales = dt.Rows[i]["totalsales"].ToString();
                // Only the first row sums the second table and gets totalpurchase filled in. Later
                // rows reuse purchaseprice but leave totalpurchase unset. For example, prices 100
                // and 250.50 give 350.50.
                if (i == 0)
                {
                    for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
                    {

                        // A DBNull purchaseprice cell makes Convert.ToDecimal throw, so the whole
                        // request fails.
                        purchaseprice = purchaseprice + Convert.ToDecimal(ds.Tables[1].Rows[j]["purchaseprice"]);

                    }
                    objdash.totalpurchase = Convert.ToString(purchaseprice);
                }
                objdash.totalexpense = dt.Rows[i]["totalexpense"].ToString();
                objdash.suppliercount = dt.Rows[i]["suppliercount"].ToString();
                objdash.dealercount = dt.Rows[i]["dealercount"].ToString();
                // Profit is totalsales minus the sum of totalexpense and purchases. For example,
                // 1000 - (150 + 350.50) gives 499.50. totalsales is parsed back from its string
                // form using the current culture.
                objdash.profit = Convert.ToString(Convert.ToDecimal(objdash.totalsales) - (Convert.ToDecimal(dt.Rows[i]["totalexpense"].ToString()) + purchaseprice ));

                lstdashboard.Add(objdash);
            }


            return Json(lstdashboard, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Maps the low-stock table's sno, availableqty, sparename and description columns, with no
        /// paging.
        /// </summary>
        public JsonResult Getlessstock(ProductDetilsModels objdata)
        {
            System.Data.DataTable dt = obj_Bll.getlessstock();
            List<ProductDetilsModels> lstlessstock = new List<ProductDetilsModels>();
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                ProductDetilsModels objless = new ProductDetilsModels();
                objless.SNo = dt.Rows[j]["sno"].ToString();
                objless.availableqty = dt.Rows[j]["availableqty"].ToString();
                objless.sparename = dt.Rows[j]["sparename"].ToString();
                objless.description = dt.Rows[j]["description"].ToString();
                lstlessstock.Add(objless);
            }
            return Json(lstlessstock, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Reads AVAILABLE_QTY into CurrentStock. The other columns use the upper-case part names.
        /// </summary>
        public JsonResult Getlessqtylist1(ProductDetilsModels objdata)
        {
            System.Data.DataTable dt = obj_Bll.Getavailableqty();
            List<ProductDetilsModels> lstless = new List<ProductDetilsModels>();
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                ProductDetilsModels objless = new ProductDetilsModels();
                objless.SNo = dt.Rows[j]["SNo"].ToString();
                objless.PartNumber = dt.Rows[j]["PARTNUMBER"].ToString();
                objless.Partdescription = dt.Rows[j]["PARTDESCRIPTION"].ToString();
                objless.PartCategory = dt.Rows[j]["PART_CATEGORY"].ToString();
                objless.BinLocation = dt.Rows[j]["BINLOCATION"].ToString();
                objless.CurrentStock = dt.Rows[j]["AVAILABLE_QTY"].ToString();
                lstless.Add(objless);
            }
            return Json(lstless, JsonRequestBehavior.AllowGet);
        }


        public ActionResult Getlessqtylist()
        {
            // USP_LEAST_STOCK is run with the request's paging values. The first table holds the
            // page rows and the second holds the total count.
            System.Data.DataSet ds = obj_Bll.GetAvailabelequantity(PageRec.GetPageValue(Request), "USP_LEAST_STOCK");
            System.Data.DataTable dt = ds.Tables[0];
            List<ProductDetilsModels> lstless = new List<ProductDetilsModels>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ProductDetilsModels objProduct = new ProductDetilsModels();
                objProduct.SNo = dt.Rows[i]["SNo"].ToString();
                objProduct.Sysid = dt.Rows[i]["sys_id"].ToString();
                // The paged table uses lower-case column names, and category rather than
                // PART_CATEGORY. No stock quantity is copied.
                objProduct.PartCategory = dt.Rows[i]["category"].ToString();
                objProduct.PartNumber = dt.Rows[i]["partnumber"].ToString();
                objProduct.Partdescription = dt.Rows[i]["partdescription"].ToString();
                objProduct.BinLocation = dt.Rows[i]["binlocation"].ToString();
                lstless.Add(objProduct);
            }
            // The count from column c fills both recordsTotal and recordsFiltered.
            int TotalRecord = Config.DatatypeEx.AsInt(ds.Tables[1].Rows[0]["c"].ToString());
            return Json(new
            {
                data = lstless,
                draw = Request["draw"],
                recordsTotal = TotalRecord,
                recordsFiltered = TotalRecord
            }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Same shape as Getlessqtylist1, except that CurrentStock comes from the QTY column.
        /// </summary>
        public JsonResult GetFreqqtylist(ProductDetilsModels objdata)
        {
            System.Data.DataTable dt = obj_Bll.Getfreqstock();
            List<ProductDetilsModels> lstless = new List<ProductDetilsModels>();
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                ProductDetilsModels objless = new ProductDetilsModels();
                objless.SNo = dt.Rows[j]["SNo"].ToString();
                objless.PartNumber = dt.Rows[j]["PARTNUMBER"].ToString();
                objless.Partdescription = dt.Rows[j]["PARTDESCRIPTION"].ToString();
                objless.PartCategory = dt.Rows[j]["PART_CATEGORY"].ToString();
                objless.BinLocation = dt.Rows[j]["BINLOCATION"].ToString();
                objless.CurrentStock = dt.Rows[j]["QTY"].ToString();
                lstless.Add(objless);
            }
            return Json(lstless, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetBanktransactions(SalesDetailModels objdata)
        {
            // The whole bound model is handed to the business layer to filter the transactions.
            System.Data.DataTable dt = obj_Bll.GetBanktransactions(objdata);
            List<SalesDetailModels> lstsales = new List<SalesDetailModels>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SalesDetailModels objComm = new SalesDetailModels();
                // Serial numbers are generated 1..n from row order rather than read from the
                // table.
                objComm.sno = Convert.ToString(i + 1);
                objComm.entrydate = dt.Rows[i]["transdate"].ToString();
                objComm.name = dt.Rows[i]["Name"].ToString();
                // The transaction number is exposed to the client as invoiceno.
                objComm.invoiceno = dt.Rows[i]["trans_no"].ToString();
                objComm.amount = dt.Rows[i]["amount"].ToString();
                lstsales.Add(objComm);
            }
            return Json(lstsales, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCashtransactions(SalesDetailModels objdata)
        {
            // Mirrors GetBanktransactions for cash entries, with the same column names and
            // numbering.
            System.Data.DataTable dt = obj_Bll.Getcashtransactions(objdata);
            List<SalesDetailModels> lstsales = new List<SalesDetailModels>();
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                SalesDetailModels objless = new SalesDetailModels();
                objless.sno = Convert.ToString(j + 1);
                objless.entrydate = dt.Rows[j]["transdate"].ToString();
                objless.name = dt.Rows[j]["Name"].ToString();
                objless.invoiceno = dt.Rows[j]["trans_no"].ToString();
                objless.amount = dt.Rows[j]["amount"].ToString();
                lstsales.Add(objless);
            }
            return Json(lstsales, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Getsparebased_profit_loss(SalesDetailModels Sales)
        {

            // The paging values plus the from and to dates go to
            // USP_GET_PURCHASE_SALES_PROFIT_LOSS. The code expects page rows in the first table
            // and a count in the second.
            System.Data.DataSet ds = objCRUD.gatdatalistwithparameter(PageRec.GetPageValue(Request), "USP_GET_PURCHASE_SALES_PROFIT_LOSS", Sales.fromdate, Sales.todate);
            List<SalesDetailModels> lstsales = new List<SalesDetailModels>();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {

                SalesDetailModels objsales = new SalesDetailModels();
                objsales.sno = ds.Tables[0].Rows[i]["sno"].ToString();
                objsales.sparename = ds.Tables[0].Rows[i]["sparename"].ToString();
                objsales.purchaseqty = ds.Tables[0].Rows[i]["salesqty"].ToString();
                objsales.salesqty = ds.Tables[0].Rows[i]["salesqty"].ToString();
                // Both amounts are priced on the sold quantity. For example, salesqty 4,
                // purchaseprice 25 and salesprice 40 give a purchaseamount of 100 and a
                // salesamount of 160.
                objsales.purchaseamount = Convert.ToString(Convert.ToDecimal(ds.Tables[0].Rows[i]["salesqty"]) * Convert.ToDecimal(ds.Tables[0].Rows[i]["purchaseprice"]));
                objsales.salesamount = Convert.ToString(Convert.ToDecimal(ds.Tables[0].Rows[i]["salesqty"]) * Convert.ToDecimal(ds.Tables[0].Rows[i]["salesprice"]));
                // Profit is recomputed from the two amount strings: 160 - 100 gives 60.
                objsales.profit = Convert.ToString(Convert.ToDecimal(objsales.salesamount) - Convert.ToDecimal(objsales.purchaseamount));
                objsales.sysid = ds.Tables[0].Rows[i]["sysid"].ToString();
                lstsales.Add(objsales);
            }
            // The count from column c serves as both the total and the filtered total.
            int TotalRecord = Config.DatatypeEx.AsInt(ds.Tables[1].Rows[0]["c"].ToString());
            return Json(new
            {
                data = lstsales,
                draw = Request["draw"],
                recordsTotal = TotalRecord,
                recordsFiltered = TotalRecord
            }, JsonRequestBehavior.AllowGet);

        }
    }
}
