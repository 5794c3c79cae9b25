/*
 * Handles bill payments as JSON. It proposes the next bill number, lists payments page by page,
 * and, for a chosen supplier or customer, lists their purchases or sales with balances for the
 * entry screen. save hands the whole PaymentEntryModels to Bll_Payment.PaymentDetails. GetbyID and
 * Delete look up a payment by its trimmed bill number. Rows are copied column by column into
 * PaymentModels, and several of its properties carry data unlike their names, so the client must
 * read them with the same mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Mvc;
using WebApp.Models;
using WebApp.Models.Master;
using Config;
using WebApp.BAL.Payment;
using WebApp.Models.Product;
using WebApp.Models.Sales;

namespace WebApp.Controllers.Payments
{
    public class PaymentController : Controller
    {
        Bll_Payment objbll = new Bll_Payment();
        global::BAL.CRUDOperations objCRUD = new global::BAL.CRUDOperations();
        /// <summary>
        /// Per-instance reply object, overwritten by save and Delete and filled in by every catch
        /// block.
        /// </summary>
        JsonMessage result = new JsonMessage();

        public ActionResult PaymentIndex()
        {
            return View();
        }

        public JsonResult GetBillNo()
        {
            try
            {
                DataTable result1 = objbll.GetBillno();
                // The proposed number is the literal prefix followed by the row count plus one.
                // For example, with 4 rows returned the id is BPE5. With no rows it is BPE1.
                result.Id = "BPE" + (result1.Rows.Count + 1);
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                result.Status = false;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }
        public ActionResult Getlist(PaymentModels Payment)
        {
           
            // Payment.type is passed to the procedure as an extra argument alongside the paging
            // values taken from the request.
            DataSet DS = objCRUD.GetDatatabletypeList(global::BAL.PageRec.GetPageValue(Request), "USP_GET_BILLPAYMENT_CUSTOMER_LIST", Payment.type);
           
            DataTable DT = DS.Tables[0];
            List<PaymentModels> objfile = new List<PaymentModels>();
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                PaymentModels file = new PaymentModels();

                // The bill number serves as the row key, because GetbyID and Delete both look
                // payments up by bill number rather than by a separate id.
                file.sysid = DT.Rows[i]["billno"].ToString();
                file.sno = DT.Rows[i]["sno"].ToString();
                file.billno = DT.Rows[i]["billno"].ToString();
                file.billdate = DT.Rows[i]["billdate"].ToString();
                // The Name column is stored in type, so the list shows the party name under that
                // property.
                file.type = DT.Rows[i]["Name"].ToString();
                file.paidamount = DT.Rows[i]["paidamount"].ToString();
                file.mode = DT.Rows[i]["mode"].ToString();
               
                objfile.Add(file);
            }
            // Table 1 holds a single row with the total count in column c. It is sent as both the
            // total and the filtered figure.
            var totalRecords = DatatypeEx.AsInt(DS.Tables[1].Rows[0]["c"].ToString());
            return Json(new { data = objfile, draw = Request["draw"], recordsTotal = totalRecords, recordsFiltered = totalRecords }, JsonRequestBehavior.AllowGet);
        }


        // Get Purchase against the suppier
        public ActionResult Get_SupplierDeatils(string sysid)
        {

            PaymentEntryModels Purchase = new PaymentEntryModels();
            DataTable Result = objbll.Getpurchasedetails(sysid);

            List<PaymentModels> ordModel = new List<PaymentModels>();
            for (int i = 0; i < Result.Rows.Count; i++)
            {
                // Properties are reused for other data: mode holds the purchase total, amount the
                // balance, description the entry date, and billno the purchase number.
                PaymentModels Order = new PaymentModels()
                {
                    sysid = Result.Rows[i]["sys_id"].ToString(),
                    mode = Result.Rows[i]["total"].ToString(),
                    amount = Result.Rows[i]["balance"].ToString(),
                    description = Result.Rows[i]["entrydate"].ToString(),
                    billno = Result.Rows[i]["purchaseno"].ToString()
                };
                ordModel.Add(Order);
            }
            Purchase.PaymentDetails = ordModel;
            return Json(new { Datas = Purchase }, JsonRequestBehavior.AllowGet);

        }

        // Get Sales Against the Customer
        public ActionResult Get_CustomerDeatils(string sysid)
        {
            PaymentEntryModels Payment = new PaymentEntryModels();
            DataTable Result = objbll.GetSalesdetails(sysid);

            List<PaymentModels> ordModel = new List<PaymentModels>();
            for (int i = 0; i < Result.Rows.Count; i++)
            {
                // Uses the same mapping as the supplier lookup, but takes sysid and invoiceno from
                // the sales rows instead of sys_id and purchaseno.
                PaymentModels Order = new PaymentModels()
                {
                    sysid = Result.Rows[i]["sysid"].ToString(),
                    mode = Result.Rows[i]["total"].ToString(),
                    amount = Result.Rows[i]["balance"].ToString(),
                    description = Result.Rows[i]["entrydate"].ToString(),
                    billno = Result.Rows[i]["invoiceno"].ToString()
                };
                ordModel.Add(Order);
            }
            Payment.PaymentDetails = ordModel;
            return Json(new { Datas = Payment }, JsonRequestBehavior.AllowGet);

        }




        public JsonResult save(PaymentEntryModels Payment)
            {
            try
            {
               
                // Header and lines go to the business layer in a single call, and the JsonMessage
                // it returns replaces result.
                result = objbll.PaymentDetails(Payment);

                return Json(result, JsonRequestBehavior.AllowGet);

            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                result.Status = false;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }



        public ActionResult GetbyID(string billno)
        {
            // Trims spaces from both ends before the lookup. The @ is only C# verbatim identifier
            // syntax and does not change the value. A null billno throws here, outside any try.
            DataTable result1 = objbll.GetEditValues(@billno.TrimStart().TrimEnd());
            PaymentEntryModels Paymentdetails = new PaymentEntryModels();
            List<PaymentModels> ordModel = new List<PaymentModels>();
            // Each row is read for both the payment header fields (billno, billdate, paidamount,
            // type, typeid, description) and its own transaction fields.
            for (int i = 0; i < result1.Rows.Count; i++)
            {
                PaymentModels Product = new PaymentModels();
                Product.sysid = result1.Rows[i]["sysid"].ToString();
                Product.billno = result1.Rows[i]["billno"].ToString();
                Product.billdate = result1.Rows[i]["billdate"].ToString();
                Product.paidamount = result1.Rows[i]["paidamount"].ToString();
                Product.type = result1.Rows[i]["type"].ToString();
                Product.typeid = result1.Rows[i]["typeid"].ToString();
                Product.description = result1.Rows[i]["description"].ToString();
                Product.trans_id = result1.Rows[i]["trans_id"].ToString();
                Product.trans_no = result1.Rows[i]["trans_no"].ToString();
                Product.trans_date = result1.Rows[i]["trans_date"].ToString();
                Product.amount = result1.Rows[i]["amount"].ToString();
                Product.balance = result1.Rows[i]["balance"].ToString();
                Product.trans_total = result1.Rows[i]["trans_total"].ToString();
                ordModel.Add(Product);
            }

            Paymentdetails.PaymentDetails = ordModel;
            return Json(new { Datas = Paymentdetails }, JsonRequestBehavior.AllowGet);
        }



        public JsonResult Delete(string billno)
        {
            try
            {
                
                    // This call sits inside the try, so a null billno produces a failed
                    // JsonMessage instead of an unhandled error.
                    result = objbll.Delete(@billno.TrimStart().TrimEnd());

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
