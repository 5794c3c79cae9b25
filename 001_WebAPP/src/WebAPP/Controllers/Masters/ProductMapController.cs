/*
 * Handles product maps, each a product header with spare-part lines. save forwards the model to
 * the business layer and turns any exception into a Status false message. Getlist pages
 * USP_GET_PRODUCTMAPLIST for a grid, and Get_ProductMap_Edit loads a header and its spare lines
 * from two result tables into one model. Delete removes the entry and then its detail rows, while
 * the dropdown and detail actions reshape business-layer tables into lists of small models for the
 * form.
 */
using BAL;
using Config;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Mvc;
using WebApp.BAL.Master;
using WebApp.Models.Master;

namespace WebApp.Controllers.Masters
{
    public class ProductMapController : Controller
    {
        private Bll_ProductMap objbll = new Bll_ProductMap();
        private CRUDOperations objCRUD = new CRUDOperations();
        JsonMessage result = new JsonMessage();
        public ActionResult Entry()
        {
            return View();
        }

        /// <summary>
        /// There is no model-state check here; failures surface only as exceptions, whose message
        /// is sent back with Status false.
        /// </summary>
        public JsonResult save(WebApp.Models.Master.ProductMapModels Product)
        {
            try
            {
                result = objbll.add(Product);
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                result.Status = false;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }

        public JsonResult Getdropdown_System()
        {
            // Dropdown entries use the productname column as their display text.
            DataTable check = objbll.getSystem();

            List<ddlvalues> _feedbacklist = new List<ddlvalues>();
            for (var i = 0; i < check.Rows.Count; i++)
            {
                var _feedback = new ddlvalues();
                _feedback.sysid = check.Rows[i]["sysid"].ToString();
                _feedback.name =  check.Rows[i]["productname"].ToString();
                _feedbacklist.Add(_feedback);
            }

            return new JsonResult { Data = _feedbacklist, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public JsonResult GetProductdetails(string sysid)
        {
            // Each row of the product's details becomes one item; taxid is not read from the row
            // but set to the fixed string "3" for every item.
            DataTable check = objbll.GetProductdetails(sysid);

            List<ProductMapModels> _productdetails = new List<ProductMapModels>();
            for (var i = 0; i < check.Rows.Count; i++)
            {
                var _feedback = new ProductMapModels();
                _feedback.productname = check.Rows[i]["productname"].ToString();
                _feedback.hsn = check.Rows[i]["hsn"].ToString();
                _feedback.taxid = "3";
                _feedback.salesprice = check.Rows[i]["salesprice"].ToString();
                _productdetails.Add(_feedback);
            }

            return new JsonResult { Data = _productdetails, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public JsonResult GetEditValues(string sysid)
        {
            // Builds the same list as GetProductdetails from the same business call, so both
            // actions return identical JSON for a given sysid.
            DataTable check = objbll.GetProductdetails(sysid);

            List<ProductMapModels> _feedbacklist = new List<ProductMapModels>();
            for (var i = 0; i < check.Rows.Count; i++)
            {
                var _feedback = new ProductMapModels();
                _feedback.productname = check.Rows[i]["productname"].ToString();
                _feedback.hsn = check.Rows[i]["hsn"].ToString();
                _feedback.taxid = "3";
                _feedback.salesprice = check.Rows[i]["salesprice"].ToString();
                _feedbacklist.Add(_feedback);
            }

            return new JsonResult { Data = _feedbacklist, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public ActionResult Getlist()
        {
            var list = objCRUD.GetDatatableList(BAL.PageRec.GetPageValue(Request), "USP_GET_PRODUCTMAPLIST");

            var book = list.Tables[0];

            List<WebApp.Models.Master.ProductMapModels> objtables = new List<WebApp.Models.Master.ProductMapModels>();

            for (int i = 0; i < book.Rows.Count; i++)
            {
                WebApp.Models.Master.ProductMapModels bs = new WebApp.Models.Master.ProductMapModels();

                bs.sno = book.Rows[i]["sno"].ToString();

                bs.productname = book.Rows[i]["productname"].ToString();
                bs.sysid = book.Rows[i]["sysid"].ToString();
                // The grid's createdby shows the name column and createdate the created_date
                // column, both as text.
                bs.createdby = book.Rows[i]["name"].ToString();
                bs.createdate = book.Rows[i]["created_date"].ToString();
                bs.hsn = book.Rows[i]["hsn"].ToString();
                objtables.Add(bs);
            }
            int count = DatatypeEx.AsInt(list.Tables[1].Rows[0]["c"].ToString());
            return Json(new { aaData = objtables, draw = Request["draw"], iTotalRecords = count, iTotalDisplayRecords = count }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Get_ProductMap_Edit(string sysid)
        {

            var model = new WebApp.Models.Master.ProductMapModels();
            model.sysid = sysid;

            // The returned set must hold the header in its first table with at least one row,
            // since Rows[0] is read directly, and the spare lines in its second table; zero lines
            // gives an empty SpareDetails list.
            var list = objbll.getEditvalues(sysid);

            model.productname = list.Tables[0].Rows[0]["productname"].ToString();
            model.hsn = list.Tables[0].Rows[0]["hsn"].ToString();
            // Replaces the sysid taken from the argument with the one stored on the header row.
            model.sysid = list.Tables[0].Rows[0]["sysid"].ToString();
            model.description = list.Tables[0].Rows[0]["description"].ToString();


            List<SpareDetails> details = new List<WebApp.Models.Master.SpareDetails>();

            for (int i = 0; i < list.Tables[1].Rows.Count; i++)
            {
                var newmodel = new WebApp.Models.Master.SpareDetails();
                newmodel.sysid = list.Tables[1].Rows[i]["sysid"].ToString();
                newmodel.spare_sysid = list.Tables[1].Rows[i]["spare_sysid"].ToString();
                newmodel.hsncode = list.Tables[1].Rows[i]["hsncode"].ToString();
                newmodel.taxname = list.Tables[1].Rows[i]["taxname"].ToString();
                newmodel.taxid = list.Tables[1].Rows[i]["taxid"].ToString();
                // Prices, quantities and amounts stay as the strings the table holds; no
                // arithmetic happens here.
                newmodel.salesprice = list.Tables[1].Rows[i]["salesprice"].ToString();
                newmodel.qty = list.Tables[1].Rows[i]["qty"].ToString();
                newmodel.amount = list.Tables[1].Rows[i]["amount"].ToString();
                
                details.Add(newmodel);
            }

            model.SpareDetails = details;

            return Json(new { aData = model }, JsonRequestBehavior.AllowGet);

        }

        public JsonResult Delete(int ID)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // The entry row goes first, then every PRODUCTMAP_DETAILS row whose
                    // entry_sysid equals ID; only the second call's message is kept in result and
                    // returned.
                    objCRUD.Delete(ID, "PRODUCTMAP_ENTRY");
                    result = objCRUD.NestedDelete(ID, "PRODUCTMAP_DETAILS", "entry_sysid");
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
