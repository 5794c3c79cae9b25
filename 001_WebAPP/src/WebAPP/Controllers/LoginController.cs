/*
 * Handles sign-in and the role menu that follows it. Loginverify asks Bll_Login for rows matching
 * the submitted user. Exactly one row counts as success, and Load_User_Info then copies the user,
 * role and company ids into the session and some of them into response cookies. Dashboard later
 * reads ROLE_SYSID from the session to load that role's pages. A failed login abandons the session
 * before replying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebApp.Models;
using WebApp.BAL;
using System.Data;
using BAL;

namespace WebApp.Controllers
{
    public class LoginController : Controller
    {
        /// <summary>
        /// Holds the login type from the request so Load_User_Info, called later in the same
        /// request, can store it.
        /// </summary>
        public string logintype = "";

       
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult Loginverify(UserModels user)
        {
            logintype = user.logintype;
           
            JsonMessage jsnmsg = new JsonMessage();
            try
            {
                Bll_Login login = new Bll_Login(); 
                //Login Process
                DataTable dt = login.PageGetDataTable(user);
                // Only exactly one matching row succeeds. Zero rows or several rows both reach the
                // throw and are reported as invalid credentials.
                if (dt.Rows.Count == 1)
                {
                    //Load Values to session
                    DataRow dr = dt.Rows[0];
                    Load_User_Info(dr);
                    jsnmsg.Message = "Login Successfully";
                    jsnmsg.Status = true;
                    return Json(jsnmsg, JsonRequestBehavior.AllowGet);
                }
                else
                    throw new Exception("Invalid Username 0r Password");
            }
            catch (Exception ex)
            {
                // Any exception, whether thrown above or raised by Bll_Login or Load_User_Info,
                // ends the session. The exception's message is then sent back with Status false.
                Session.Abandon();
                Session.Clear();
                jsnmsg.Message = ex.Message;
                jsnmsg.Status = false;
                return Json(jsnmsg, JsonRequestBehavior.AllowGet);
            }
        }
      
        /// <summary>
        /// Each named column must exist in the row. A missing one throws, and Loginverify reports
        /// that as a failed login.
        /// </summary>
        protected void Load_User_Info(DataRow dr)
        {
            Session["USR_SYS_ID"] = Config.DatatypeEx.AsString(dr["USR_SYS_ID"]);
            Session["USR_NAME"] = Config.DatatypeEx.AsString(dr["USR_NAME"]);
            Session["ROLE_SYSID"] = Config.DatatypeEx.AsString(dr["RoleSysId"]);
            Session["ROLE_NAME"] = Config.DatatypeEx.AsString(dr["Role_Name"]);
            Session["Company_SysId"] = Config.DatatypeEx.AsString(dr["COMPANY_SYSID"]);
            Session["LOGIN_TYPE"] = logintype;

            // The cookies are copied from the session values just set, so they must come after
            // those assignments.
            Response.Cookies["USR_SYS_ID"].Value = Session["USR_SYS_ID"].ToString();
            Response.Cookies["CMPNY_SYS_ID"].Value = Session["Company_SysId"].ToString();
            Response.Cookies["LOGIN_TYPE"].Value = Session["LOGIN_TYPE"].ToString();
        }
        public ActionResult Dashboard()
        {
            MenuModels Stk = new MenuModels();
            // With no role in the session, Convert.ToString gives an empty string, and that value
            // is passed on as the role id.
            Stk.RoleId = Convert.ToString(Session["ROLE_SYSID"]);
            Bll_Login objLogin = new Bll_Login();
            DataTable dt = objLogin.GetRolebasedMenu(Stk.RoleId);
            List<MenuModels> lstmnu_Models = new List<MenuModels>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                MenuModels objcountry = new MenuModels();
                objcountry.ActionName = dt.Rows[i]["ActionName"].ToString();
                objcountry.ControllerName = dt.Rows[i]["Controler_Name"].ToString();
                objcountry.PageName = dt.Rows[i]["PageName"].ToString();
                lstmnu_Models.Add(objcountry);
            }
            // The menu is stored sorted by PageName under PageList for views to read. This
            // requires a prior successful login.
            Session["PageList"] = lstmnu_Models.OrderBy(a => a.PageName).ToList();
            return View();
        }

        public ActionResult SideMenu()
        {
           
            MenuModels obj = new MenuModels();
            obj.RoleId = Convert.ToString(Session["ROLE_SYSID"]);
            Bll_Login objLogin = new Bll_Login();
           
            MenuModels objMenu = new MenuModels();
            
            // The partial view named View gets a model carrying only the login type, taken from
            // Config.Usr rather than from the session.
            objMenu.Logintype =Config.Usr.LOGIN_TYPE;
            return PartialView("View", objMenu);
        }

        public JsonResult Getdata()
        {
            global::BAL.CRUDOperations objCRUD = new global::BAL.CRUDOperations();
            JsonMessage result = new JsonMessage();
            // The table name, id column and display column are passed in. The rows are then read
            // as sys_id and name, so the returned display column is expected to be named name.
            System.Data.DataTable dt = objCRUD.GetddlData("MASTER_COMPANY", "sys_id", "company_name");
            List<CompanyModels> lstdrp= new List<CompanyModels>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CompanyModels obj1 = new CompanyModels();
                obj1.Sysid = dt.Rows[i]["sys_id"].ToString();
                obj1.Name = dt.Rows[i]["name"].ToString();
                lstdrp.Add(obj1);
            }
            return new JsonResult { Data = lstdrp, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
    }
}
