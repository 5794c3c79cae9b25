/*
 * Backs the expense master screen: Save validates and hands the bound model to the business layer,
 * Getlist turns one page of the list_expenselist procedure into grid JSON, and GetbyID and Delete
 * act on single MasterExpanse rows by sysid. Every action answers with JSON, using the result
 * field as the default message when nothing replaces it.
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
    public class ExpensemassterController : Controller
    {
        // GET: /Expensemasster/
        private Bll_exensemaster objbunk = new Bll_exensemaster();
        private CRUDOperations objCRUD = new CRUDOperations();
        JsonMessage result = new JsonMessage();
        public ActionResult Index()
        {
            return View();
        }

        public JsonResult Save(WebApp.Models.Master.expensemasterModels objdata)
        {
            if (ModelState.IsValid)
            {
                result = objbunk.add(objdata);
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

        public ActionResult Getlist()
        {

            // No extra filter is passed; the procedure gets only paging values from the request
            // and must return rows in its first table and a one-row count table with column c
            // second.
            var list = objCRUD.GetDatatableList(BAL.PageRec.GetPageValue(Request), "list_expenselist");
            
            var book = list.Tables[0];

            List<WebApp.Models.Master.expensemasterModels> objtables = new List<WebApp.Models.Master.expensemasterModels>();

            for (int i = 0; i < book.Rows.Count; i++)
            {
                WebApp.Models.Master.expensemasterModels bs = new WebApp.Models.Master.expensemasterModels();

                bs.SNo = book.Rows[i]["SNo"].ToString();
                // The expansename column maps to the Expanse property.
                bs.Expanse = book.Rows[i]["expansename"].ToString();

                bs.sysid = book.Rows[i]["sysid"].ToString();
                bs.Description = book.Rows[i]["description"].ToString();
              

                objtables.Add(bs);
            }
            // Example: if the count row holds 42 and the page has 10 rows, aaData carries 10 items
            // while both totals report 42.
            int count = DatatypeEx.AsInt(list.Tables[1].Rows[0]["c"].ToString());
            return Json(new { aaData = objtables, draw = Request["draw"], iTotalRecords = count, iTotalDisplayRecords = count }, JsonRequestBehavior.AllowGet);
        }

        public string GetbyID(string Sysid)
        {
            string qualquery = "select * from MasterExpanse where isdeleted = 0 and sysid=@sys_id";
            return Config.Serializer.SearilizetoString(objCRUD.GetEditDetails(qualquery, Sysid));
        }

        public JsonResult Delete(string ID)
        {

            if (ModelState.IsValid)
            {
                // Deletion goes through the business layer with the MasterExpanse table name; when
                // model state is invalid the untouched default message is returned.
                result = objbunk.Delete(ID, "MasterExpanse");
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }

    }
}
