/*
 * Serves the customer master screen through JSON endpoints for a browser grid and form. Save
 * validates the bound model and passes it to the business layer's add. Getlist pages rows through
 * a stored procedure and reshapes them for a grid. GetbyID and Delete work on one MasterCustomer
 * row by sysid, and two dropdown actions turn business-layer tables into sysid/name pairs.
 */
using BAL;
using Config;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebApp.BAL.Master;
using WebApp.Models.Master;

namespace WebApp.Controllers.Masters
{
    public class CustomerController : Controller
    {
        // GET: /Customer/

        private Bll_customer objbll = new Bll_customer();
        private CRUDOperations objCRUD = new CRUDOperations();
        JsonMessage result = new JsonMessage();
        public ActionResult Index()
        {
            return View("Customer");
        }
        public JsonResult Save(WebApp.Models.Master.customermodels objdata)
        {
            // Only a model that passes validation reaches the business layer; otherwise the client
            // gets Status false plus every validation message flattened into ErrorList, wrapped
            // under aData.
            if (ModelState.IsValid)
            {
                result = objbll.add(objdata);
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            else
            {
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
     
        public ActionResult Getlist(WebApp.Models.Master.customermodels customer)
        {
            // The stored procedure receives paging values read from the request, the customer type
            // as a filter and an empty string as its last argument; it returns the page's rows in
            // the first table and the total count in the second.
            var list = objCRUD.gatdatalistwithparameter(BAL.PageRec.GetPageValue(Request), "list_customerlist",customer.type,"");

            var book = list.Tables[0];

            List<WebApp.Models.Master.customermodels> objtables = new List<WebApp.Models.Master.customermodels>();

            for (int i = 0; i < book.Rows.Count; i++)
            {
                WebApp.Models.Master.customermodels bs = new WebApp.Models.Master.customermodels();

                bs.sno = book.Rows[i]["SNo"].ToString();

                bs.sysid = book.Rows[i]["sysid"].ToString();

                bs.name = book.Rows[i]["Name"].ToString();
                bs.mobile = book.Rows[i]["mobile"].ToString();
                bs.companyname = book.Rows[i]["companyname"].ToString();
                bs.email = book.Rows[i]["email"].ToString();
                // The gstin column feeds the gstno property, so the name differs between table and
                // model.
                bs.gstno = book.Rows[i]["gstin"].ToString();
                bs.panno = book.Rows[i]["panno"].ToString();
                bs.type = book.Rows[i]["type"].ToString();
                bs.state = book.Rows[i]["state"].ToString();
                bs.address = book.Rows[i]["address"].ToString();
                bs.description = book.Rows[i]["description"].ToString();
                objtables.Add(bs);
            }
            // Both totals get the same count, so the grid shows no separate filtered total; draw
            // is echoed back so the response can be matched to its request.
            int count = DatatypeEx.AsInt(list.Tables[1].Rows[0]["c"].ToString());
            return Json(new { aaData = objtables, draw = Request["draw"], iTotalRecords = count, iTotalDisplayRecords = count }, JsonRequestBehavior.AllowGet);
        }

        public string GetbyID(string sysid)
        {
            // Rows whose isdeleted is not 0 are excluded; sysid is handed over separately for the
            // @sys_id placeholder rather than spliced into the query text.
            string qualquery ="select * from MasterCustomer where isdeleted = 0 and sysid=@sys_id";
            return Config.Serializer.SearilizetoString(objCRUD.GetEditDetails(qualquery, sysid));
        }

        public JsonResult Delete(string ID)
        {

            if (ModelState.IsValid)
            {
                // The table name tells the business layer's Delete which master table to act on;
                // with invalid model state the default JsonMessage is returned unchanged.
                result = objbll.Delete(ID, "MasterCustomer");
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult Getcustomerdropdown()
        {
            DataTable check = objbll.getdropdown();

            List<ddlvalues> _feedbacklist = new List<ddlvalues>();
            for (var i = 0; i < check.Rows.Count; i++)
            {
                var _feedback = new ddlvalues();
                _feedback.sysid = check.Rows[i]["sysid"].ToString();
                _feedback.name = check.Rows[i]["name"].ToString();
                _feedbacklist.Add(_feedback);
            }

            return new JsonResult { Data = _feedbacklist, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public JsonResult GetSupplierdropdown()
        {
            DataTable check = objbll.getsupplierdropdown();

            List<ddlvalues> _feedbacklist = new List<ddlvalues>();
            for (var i = 0; i < check.Rows.Count; i++)
            {
                var _feedback = new ddlvalues();
                _feedback.sysid = check.Rows[i]["sysid"].ToString();
                _feedback.name = check.Rows[i]["name"].ToString();
                _feedbacklist.Add(_feedback);
            }

            return new JsonResult { Data = _feedbacklist, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
    }
}
