/*
 * Serves the company master screen and its lookups. Index picks a view model depending on whether
 * any company row exists. getcity and getstate turn lookup tables into Sysid/Name lists for
 * dropdowns. Save passes a validated model to Bll_Company and returns its JsonMessage. GetbyID
 * returns one non-deleted MASTER_COMPANY row as a serialized string, and GetList feeds a paged
 * grid. Every JSON reply allows GET requests.
 */
using BAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebApp.Models;
using WebApp.BAL;

namespace WebApp.Controllers
{
    public class CompanyController : Controller
    {
        Bll_Company objcompany = new Bll_Company();
        CRUDOperations objCRUD = new CRUDOperations();
        /// <summary>
        /// Save replaces this with the business layer's reply when the model is valid; when it is
        /// not, only Status is set, to false.
        /// </summary>
        JsonMessage result = new JsonMessage();

        // GET: Company
        public ActionResult Index()
        {
            // Comparing the row count's text to "0" is a zero-rows test. With no rows the view
            // gets no model.
            if (objcompany.GetCompanySysId().Rows.Count.ToString() == "0")
            {
                return View();
            }
            else
            {
                CustomerModels objclsales = new CustomerModels();
                // SysId is the fixed value "1", not a value read from the table.
                objclsales.SysId = "1";
                return View(objclsales);
            }
        }

        public JsonResult getcity()
        {
            System.Data.DataTable dt = objcompany.GetCity();
            List<CompanyModels> lstcity_Models = new List<CompanyModels>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CompanyModels objCity = new CompanyModels();
                // City and state rows are both mapped onto the same Sysid/Name pair, so the client
                // handles both lists the same way.
                objCity.Sysid = dt.Rows[i]["SYS_ID"].ToString();
                objCity.Name = dt.Rows[i]["CITY_NAME"].ToString();
                lstcity_Models.Add(objCity);
            }
            // MVC's JsonResult rejects GET requests unless AllowGet is set, so without this a
            // plain GET would fail.
            return new JsonResult { Data = lstcity_Models, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public JsonResult getstate()
        {
            System.Data.DataTable dt = objcompany.GetState();
            List<CompanyModels> lststate_Models = new List<CompanyModels>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CompanyModels objstate = new CompanyModels();
                objstate.Sysid = dt.Rows[i]["SYS_ID"].ToString();
                objstate.Name = dt.Rows[i]["STATE_NAME"].ToString();
                lststate_Models.Add(objstate);
            }
            return new JsonResult { Data = lststate_Models, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
        #region SAVE
        public JsonResult Save(CompanyModels Company)
        {
            if (ModelState.IsValid)
            {
                // The model is passed unchanged to Bll_Company.add, and its JsonMessage is
                // returned as is.
                result = objcompany.add(Company);
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            else
            {
                result.Status = false;
                // An invalid model gets an anonymous object: the message under Message, plus every
                // field's errors flattened into one list. For example, two fields each failing
                // once give Errors with two strings.
                return Json(new
                {
                    Message = result,
                    Errors = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList()
                },
                JsonRequestBehavior.AllowGet);
            }
        }
        #endregion
        #region Getbyid
        public string GetbyID(string Sysid)
        {
            // The id is bound through the @sys_id placeholder rather than concatenated into the
            // SQL, and rows flagged isdeleted are excluded.
            string query = "select * from MASTER_COMPANY where isdeleted = 0 and sys_id=@sys_id";
            // The action returns the serialized text as a string, not as a JsonResult.
            string data = Config.Serializer.SearilizetoString(objCRUD.GetEditDetails(query, Sysid));
            return data;
        }

        #endregion
        #region Getlist
        public ActionResult GetList()
        {
            // Paging values are read from the request and passed with the procedure name. The code
            // expects rows in the first table and a count in the second.
            System.Data.DataSet ds = objCRUD.GetDatatableList(PageRec.GetPageValue(Request), "GetCompanyentry_List");
            System.Data.DataTable dt = ds.Tables[0];
            List<CompanyModels> lstCompany_Models = new List<CompanyModels>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CompanyModels CommonModel = new CompanyModels();
                CommonModel.SNo = dt.Rows[i]["SNo"].ToString();
                CommonModel.Sysid = dt.Rows[i]["sys_id"].ToString();
                CommonModel.CompanyName = dt.Rows[i]["company_name"].ToString();
                CommonModel.Mobileno = dt.Rows[i]["mobileno"].ToString();
                CommonModel.city = dt.Rows[i]["CITY_NAME"].ToString();
                CommonModel.State = dt.Rows[i]["STATE_NAME"].ToString();
                CommonModel.Email = dt.Rows[i]["email"].ToString();
                

                lstCompany_Models.Add(CommonModel);
            }
            // The count is read from column c of the second table's first row. The same figure
            // fills both recordsTotal and recordsFiltered.
            int TotalRecord = Config.DatatypeEx.AsInt(ds.Tables[1].Rows[0]["c"].ToString());
            // The draw value is echoed back so the DataTables grid can match this reply to its
            // request.
            return Json(new
            {
                data = lstCompany_Models,
                draw = Request["draw"],
                recordsTotal = TotalRecord,
                recordsFiltered = TotalRecord
            }, JsonRequestBehavior.AllowGet);

        }
        #endregion
    }
}
