/*
 * Handles bill entries: it saves a bill header with its detail lines and payments, pages bills for
 * a grid, loads one bill for editing, looks up invoice numbers and deletes a bill with its
 * details. Each action returns a JsonMessage as JSON, usually the shared result field. The save,
 * invoice-number and delete actions catch exceptions and return the message with Status false.
 * Getlist and Get_Edit have no catch.
 */
using BAL;
using Config;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using WebApp.BAL.Bill;

namespace WebApp.Controllers.Bill
{
    public class BillController : Controller
    {

        private Bll_Bill objbll = new Bll_Bill();
        private CRUDOperations objCRUD = new CRUDOperations();
        /// <summary>
        /// Shared by the actions. Each action either reassigns it or sets fields on it before
        /// serializing it.
        /// </summary>
        JsonMessage result = new JsonMessage();

        public ActionResult Index()
        {
            return View();
        }

        public JsonResult save(WebApp.Models.Sales.SalesEntryModels sales)
        {
            try
            {
                // The header is inserted first. Its returned key, as a string, links the detail
                // and payment rows to the header.
                var stockSysid = objbll.add(sales).ToString();
                result = objbll.adddetails(sales, stockSysid);
                // Stores the key on the model so that PaymentDetails can attach payments to this
                // bill.
                sales.sysid = stockSysid;
                var payments = objbll.PaymentDetails(sales);
                // Payments are saved even when the details failed. If the details failed, their
                // failing result is returned. Otherwise the payment result is returned.
                if (result.Status) result = payments;
                // The encrypted key is set on whichever result is returned.
                result.Id = Config.Common.EncryptURL(stockSysid);
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                result.Status = false;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult Getlist()
        {
            // The paging values from the request are passed to the procedure. Table 0 holds the
            // rows of the page and table 1 holds the total count.
            var list = objCRUD.GetDatatableList(BAL.PageRec.GetPageValue(Request), "USP_GET_BILLLIST");

            var book = list.Tables[0];

            List<WebApp.Models.Sales.SalesEntryModels> objtables = new List<WebApp.Models.Sales.SalesEntryModels>();

            for (int i = 0; i < book.Rows.Count; i++)
            {
                WebApp.Models.Sales.SalesEntryModels bs = new WebApp.Models.Sales.SalesEntryModels();
                bs.sysid = book.Rows[i]["sysid"].ToString();
                bs.sno = book.Rows[i]["sno"].ToString();
                bs.invoiceno = book.Rows[i]["invoiceno"].ToString();
                bs.entrydate = book.Rows[i]["entrydate"].ToString();
                // These model fields are reused: customersysid carries the customer name and
                // description carries the balance, for display only.
                bs.customersysid = book.Rows[i]["Name"].ToString();
                bs.total = book.Rows[i]["total"].ToString();
                bs.description = book.Rows[i]["balance"].ToString();
                objtables.Add(bs);
            }
            // Expects one row in table 1 with a column "c". If that row is missing, an exception
            // is thrown. The count fills both totals, so the filtered total equals the overall
            // total.
            int count = DatatypeEx.AsInt(list.Tables[1].Rows[0]["c"].ToString());
            // draw is echoed back from the request so the grid can match this response to its
            // call.
            return Json(new { aaData = objtables, draw = Request["draw"], iTotalRecords = count, iTotalDisplayRecords = count }, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetInvoiceNo(string billno)
        {
            try
            {
                // Only Id is set. Status and Message keep whatever the shared result already
                // holds.
                result.Id = objbll.GetInvoiceno(billno);
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                result.Status = false;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult Get_Edit(string sysid)
        {

            var model = new WebApp.Models.Sales.SalesEntryModels();
            model.sysid = sysid;

            // Table 0 holds the header, table 1 the detail lines and table 2 the payments.
            var list = objbll.GetEditValues(sysid);
            
            // Row 0 must exist. If no bill matches, this throws.
            model.entrydate = list.Tables[0].Rows[0]["entrydate"].ToString();
            // Overwrites the sysid set from the parameter with the stored value.
            model.sysid = list.Tables[0].Rows[0]["sysid"].ToString();
            model.description = list.Tables[0].Rows[0]["description"].ToString();
            model.total = list.Tables[0].Rows[0]["total"].ToString();
            model.invoiceno = list.Tables[0].Rows[0]["invoiceno"].ToString();
            model.customersysid = list.Tables[0].Rows[0]["customersysid"].ToString();
            model.taxtype = list.Tables[0].Rows[0]["taxtype"].ToString();
            model.roundoff = list.Tables[0].Rows[0]["roundoff"].ToString();
            model.roundoff_type = list.Tables[0].Rows[0]["roundoff_type"].ToString();

            List<WebApp.Models.Sales.SalesDetailModels> details = new List<WebApp.Models.Sales.SalesDetailModels>();

            for (int i = 0; i < list.Tables[1].Rows.Count; i++)
            {
                var newmodel = new WebApp.Models.Sales.SalesDetailModels();
                // The detail key column here is "sys_id", not "sysid".
                newmodel.sysid = list.Tables[1].Rows[i]["sys_id"].ToString();
                newmodel.entry_sysid = list.Tables[1].Rows[i]["entry_sysid"].ToString();
                newmodel.type = list.Tables[1].Rows[i]["type"].ToString();
                newmodel.spare_sysid = list.Tables[1].Rows[i]["spare_sysid"].ToString();
                newmodel.sparename = list.Tables[1].Rows[i]["sparename"].ToString();
                newmodel.hsncode = list.Tables[1].Rows[i]["hsncode"].ToString();
                newmodel.salesprice = list.Tables[1].Rows[i]["salesprice"].ToString();
                newmodel.amount = list.Tables[1].Rows[i]["amount"].ToString();
                newmodel.taxname = list.Tables[1].Rows[i]["taxname"].ToString();
                newmodel.taxid = list.Tables[1].Rows[i]["taxid"].ToString();
                newmodel.qty = list.Tables[1].Rows[i]["qty"].ToString();
                details.Add(newmodel);
            }

            model.SalesDeatils = details;




            // When no payment rows exist, PaymentDetails stays unset on the model.
            if (list.Tables[2].Rows.Count != 0)
            {
                List<WebApp.Models.Sales.PaymentModels> objpaymentdetails = new List<WebApp.Models.Sales.PaymentModels>();

                for (int j = 0; j < list.Tables[2].Rows.Count; j++)
                {
                    var changemod = new WebApp.Models.Sales.PaymentModels();
                    changemod.sysid = list.Tables[2].Rows[j]["sysid"].ToString();
                    changemod.mode = list.Tables[2].Rows[j]["mode"].ToString();
                    changemod.amount = list.Tables[2].Rows[j]["amount"].ToString();
                    changemod.description = list.Tables[2].Rows[j]["description"].ToString();
                    changemod.billno = list.Tables[2].Rows[j]["billno"].ToString();

                    objpaymentdetails.Add(changemod);
                }

                //Payment Values
                model.PaymentDetails = objpaymentdetails;
            }

            // The key here is "aData", while Getlist uses "aaData".
            return Json(new { aData = model }, JsonRequestBehavior.AllowGet);

        }

        public JsonResult Delete(int ID)
        {
            try
            {
                // If the model state is invalid, nothing is deleted and the shared result is
                // returned unchanged.
                if (ModelState.IsValid)
                {
                    // Removes the header row with this ID from BILL_ENTRY.
                    objCRUD.Delete(ID, "BILL_ENTRY");
                    result = objbll.Delete(ID.ToString());
                    // Removes BILL_DETAIL rows whose entry_sysid equals ID. Only this call's
                    // result is returned, because it replaces the one from objbll.Delete.
                    result = objCRUD.NestedDelete(ID, "BILL_DETAIL", "entry_sysid");
                }

                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                result.Status = false;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }



    }
}
