/*
 * Serves the spare-part master: Save validates then passes the model to the business layer,
 * Getlist pages USP_Getsparelist into grid JSON, GetbyID and Delete act on MASTER_SPARE rows by
 * sysid, and two dropdown actions supply tax and spare choices as sysid/name pairs. Actions reply
 * with the result field's JsonMessage unless a business call replaces it.
 */
using BAL;
using Config;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebApp.BAL.Master;
using WebApp.Models.Master;

namespace WebApp.Controllers.Masters
{
    public class SparepartController : Controller
    {
        private bll_sparepart objbll = new bll_sparepart();
        private CRUDOperations objCRUD = new CRUDOperations();
        JsonMessage result = new JsonMessage();
        public ActionResult Sparepart()
        {
            return View();
        }

        public JsonResult Save(WebApp.Models.Master.SparepartModels objdata)
        {
            if (ModelState.IsValid)
            {
                result = objbll.add(objdata);
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // On failed validation the client gets Status false and the list of all validation
                // messages, with no call to the business layer.
                result.Status = false;
                return Json(
                new
                {
                    aData = result,
                    ErrorList = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList()
                },
               JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult Getlist()
        {
            var list = objCRUD.GetDatatableList(BAL.PageRec.GetPageValue(Request), "USP_Getsparelist");

            var book = list.Tables[0];

            List<WebApp.Models.Master.SparepartModels> objtables = new List<WebApp.Models.Master.SparepartModels>();

            for (int i = 0; i < book.Rows.Count; i++)
            {
                WebApp.Models.Master.SparepartModels bs = new WebApp.Models.Master.SparepartModels();

                bs.sno = book.Rows[i]["sno"].ToString();

                bs.sparename = book.Rows[i]["sparename"].ToString();
                bs.sysid = book.Rows[i]["sysid"].ToString();
                bs.description = book.Rows[i]["description"].ToString();
                // Purchase and sales prices pass through as text exactly as the row renders them.
                bs.purchaseprice = book.Rows[i]["purchaseprice"].ToString();
                bs.salesprice = book.Rows[i]["salesprice"].ToString();
                objtables.Add(bs);
            }
            // The second result table's single row carries the total count in column c;
            // DatatypeEx.AsInt converts its text before it fills both totals.
            int count = DatatypeEx.AsInt(list.Tables[1].Rows[0]["c"].ToString());
            return Json(new { aaData = objtables, draw = Request["draw"], iTotalRecords = count, iTotalDisplayRecords = count }, JsonRequestBehavior.AllowGet);
        }

        public string GetbyID(string sysid)
        {
            // Only rows with isdeleted = 0 are found, so a spare marked deleted gives back no edit
            // details.
            string qualquery = "select * from MASTER_SPARE where isdeleted = 0 and sysid=@sys_id";
            return Config.Serializer.SearilizetoString(objCRUD.GetEditDetails(qualquery, sysid));
        }

        public JsonResult gettax()
        {
            DataTable check = objbll.gettax();

            List<ddlvalues> _feedbacklist = new List<ddlvalues>();
            for (var i = 0; i < check.Rows.Count; i++)
            {
                var _feedback = new ddlvalues();
                // The tax table names its key column sys_id, not sysid as the other dropdown
                // sources do; it is copied into the same sysid property.
                _feedback.sysid = check.Rows[i]["sys_id"].ToString();
                _feedback.name = check.Rows[i]["name"].ToString();
                _feedbacklist.Add(_feedback);
            }

            return new JsonResult { Data = _feedbacklist, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public JsonResult Getdropdown_Spare()
        {
            DataTable check = objbll.getspare();

            List<ddlvalues> _feedbacklist = new List<ddlvalues>();
            for (var i = 0; i < check.Rows.Count; i++)
            {
                var _feedback = new ddlvalues();
                _feedback.sysid = check.Rows[i]["sysid"].ToString();
                // Spare dropdown text comes from the sparename column.
                _feedback.name = check.Rows[i]["sparename"].ToString();
                _feedbacklist.Add(_feedback);
            }

            return new JsonResult { Data = _feedbacklist, JsonRequestBehavior = JsonRequestBehavior.AllowGet };

        }

        public JsonResult Delete(string ID)
        {

            if (ModelState.IsValid)
            {
                // Passes the MASTER_SPARE table name to the business layer's Delete; invalid model
                // state leaves the default message to be returned.
                result = objbll.Delete(ID, "MASTER_SPARE");
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }


    }
}
