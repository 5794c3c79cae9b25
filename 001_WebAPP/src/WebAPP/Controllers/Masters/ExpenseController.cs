/*
 * Serves expense entries as JSON. Each entry is a header row plus detail lines, read and written
 * through Bll_Expense, while the paged list and the delete go through the shared CRUDOperations
 * helper. save writes the header first and passes the sysid it returns to the detail write.
 * GetbyID and GetReportDetailsID read the same header and detail data back. result is a single
 * JsonMessage per controller instance that save, Delete and their catch blocks overwrite or fill
 * in before returning it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebApp.Models;
using WebApp.Models.Master;
using Config;
using WebApp.BAL.Master;
using WebApp.Models.Product;

namespace WebApp.Controllers.Masters
{
    public class ExpenseController : Controller
    {
        Bll_Expense objbunk = new Bll_Expense();
        global::BAL.CRUDOperations objCRUD = new global::BAL.CRUDOperations();
        /// <summary>
        /// Shared reply object. When ModelState is invalid, Delete returns it exactly as it was
        /// first constructed.
        /// </summary>
        JsonMessage result = new JsonMessage();

        public ActionResult Expanse()
        {
            return View();
        }

       

        public JsonResult getexpanse()
        {
            // Copies each row's sysid and name into a flat list, so an empty table yields an empty
            // JSON array.
            DataTable DT = objbunk.getexpense();
            List<ddlvalues> Lobjfile = new List<ddlvalues>();
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                ddlvalues file = new ddlvalues();
                file.sysid = DT.Rows[i]["sysid"].ToString();
                file.name = DT.Rows[i]["name"].ToString();
                Lobjfile.Add(file);
            }
            return new JsonResult { Data = Lobjfile, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        


        public JsonResult save(ExpenseModels Stock)
        {
            try
            {
                // The header is saved first because adddetails links the detail lines to the id
                // that add returns, converted to a string. If add throws, no details are written
                // and the catch reports the exception message.
                string GetMasterSysId = objbunk.add(Stock).ToString();

                result = objbunk.adddetails(Stock,GetMasterSysId);

                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                result.Status = false;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }


        // GET -> Full List
        public ActionResult Getlist()
        {
            // Paging values are read from the request. The procedure returns the page rows in
            // table 0 and a one-row count in table 1, under column c.
            DataSet DS = objCRUD.GetDatatableList(global::BAL.PageRec.GetPageValue(Request), "list_expensemain");
           
            DataTable DT = DS.Tables[0];
            List<ExpenseModels> objfile = new List<ExpenseModels>();
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                ExpenseModels file = new ExpenseModels();

                file.sno = DT.Rows[i]["sno"].ToString();
                file.sysid = DT.Rows[i]["sysid"].ToString();
                file.entrydate = DT.Rows[i]["entrydate"].ToString();
                file.description = DT.Rows[i]["description"].ToString();
                // The row's total column is exposed to the client as totalamount.
                file.totalamount = DT.Rows[i]["total"].ToString();
               
                objfile.Add(file);
            }
            // The same count is sent as both recordsTotal and recordsFiltered, and draw is echoed
            // back unchanged from the request.
            var totalRecords = DatatypeEx.AsInt(DS.Tables[1].Rows[0]["c"].ToString());
            return Json(new { data = objfile, draw = Request["draw"], recordsTotal = totalRecords, recordsFiltered = totalRecords }, JsonRequestBehavior.AllowGet);
        }


        //1.Get data by ID from DB
        // AND BIND DATA TO INPUT CONTROLS


        public ActionResult GetbyID(string sysid)
        {
            ExpenseModels Employeec = new ExpenseModels();
            Employeec.sysid = sysid;
            DataSet result = objbunk.GetEditValues(Employeec);
             
            // Assumes the header table has at least one row. A sysid with no match leaves Rows[0]
            // out of range, and the call throws because nothing here catches it.
            Employeec.entrydate = result.Tables[0].Rows[0]["entrydate"].ToString();
            Employeec.totalamount = result.Tables[0].Rows[0]["total"].ToString();
            Employeec.sysid = result.Tables[0].Rows[0]["sysid"].ToString();
            Employeec.description = result.Tables[0].Rows[0]["description"].ToString();
            List<expenselist> ordModel = new List<expenselist>();
            for (int i = 0; i < result.Tables[1].Rows.Count; i++)
            {
                expenselist Order = new expenselist();
                Order.sysid = result.Tables[1].Rows[i]["sysid"].ToString();
                // Detail columns map onto differently named properties: expenseid goes to
                // expensesysid and expensedesc goes to description.
                Order.expensesysid = result.Tables[1].Rows[i]["expenseid"].ToString();
                Order.description = result.Tables[1].Rows[i]["expensedesc"].ToString();
                Order.paymode = result.Tables[1].Rows[i]["paymode"].ToString();
                Order.refrense = result.Tables[1].Rows[i]["refrense"].ToString();
                Order.amount = result.Tables[1].Rows[i]["amount"].ToString();
                ordModel.Add(Order);
            }
            Employeec.expenselist = ordModel;
            return Json(new { Datas = Employeec }, JsonRequestBehavior.AllowGet);
        }



        /////////********* Delete ****************/////////
        public JsonResult Delete(int ID)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // Deletes the entry row, then calls NestedDelete with the details table and
                    // its entrysysid column. Only NestedDelete's message reaches the client.
                    objCRUD.Delete(ID, "Expenseentry");
                    result = objCRUD.NestedDelete(ID, "ExpenseDetails", "entrysysid");
                }
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // Status is forced to false so the client sees a failure even if one of the
                // deletes had already run.
                result.Message = ex.Message;
                result.Status = false;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }




        public string GetReportDetailsID(string sysid)
        {
            // The sysid is passed as the @sys_id parameter rather than joined into the text. The
            // join adds the expense name from MasterExpanse, and detail rows marked deleted are
            // left out.
            string Query = @"select ME.expansename,expensedesc,paymode,amount from ExpenseDetails ED
INNER JOIN MasterExpanse ME on ME.sysid = ED.expenseid and ED.isdeleted = 0 where entrysysid = @sys_id";
            DataTable DT = objCRUD.GetEditDetails(Query,sysid);
            return Serializer.SearilizetoString(DT);
        }
    }
}
