/*
 * Handles login-page requests: key lookup, sign-in, skin choice, password change and new account
 * ids. Each one delegates to a Login object built per call. On a successful UserLogin, values from
 * the validation result and the form are stored as cookies named after EnumCookiesName members.
 * UpdatePsd depends on the userid cookie written there. Form fields arrive through
 * RequestParams.RequestForm.
 */
using System;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.DataAccess;
using Supervision.Biz;
using Supervision.Biz.Security;
using Supervision.Biz.Common;

namespace WebApp
{
    /// <summary>
    /// 系统登陆
    /// </summary>
    public class LoginSys : System.Web.UI.Page
    {
        /// <summary>
        /// 获取itring与指纹
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GetUserInfoByiKey(RequestParams RP)
        {
                Login login = new Login();
                // Passes the posted userid and userikeysn fields straight to
                // Login.GetUserInfoByKeyInfo and returns its string unchanged.
                return login.GetUserInfoByKeyInfo(RP.RequestForm["userid"], RP.RequestForm["userikeysn"]);
        }
        /// <summary>
        /// 保存登录期间设置的皮肤
        /// </summary>
        /// <param name="param"></param>
        public void SetSkin(RequestParams RP)
        {
            string skin = RP.RequestForm["skin"];
            HttpCookie tmpCookie = null;
            // Enum.GetName returns the member name, so the cookie is called "skin"; the value is
            // URL-encoded so that any character survives the cookie header.
            tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.skin), HttpUtility.UrlEncode(skin));
            // Setting Expires makes the cookie persist for 360 days from server local time;
            // without it the browser would drop the cookie when the session ends.
            tmpCookie.Expires = System.DateTime.Now.AddDays(360);
            HttpContext.Current.Response.Cookies.Add(tmpCookie);
        }
        /// <summary>
        /// 系统登录，验证用户名，如果正确则将全局参数写入Cookies，返回true
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string UserLogin(RequestParams RP)
        { 
                Login login = new Login();
                // reJo must carry a boolean success field, because the explicit bool cast throws
                // if the field is missing or null.
                JObject reJo = login.ValidateUser(RP.RequestForm["userid"], RP.RequestForm["userpsd"], RP.RequestForm["userikeysn"]);

                    if ((bool)reJo["success"])
                    {
                        HttpCookie tmpCookie = null;
                        // None of these cookies sets Expires, so they last only for the browser
                        // session; today holds the login date as yyyy-MM-dd.
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.today), System.DateTime.Now.ToString("yyyy-MM-dd"));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        // Each value is URL-encoded; a field missing from reJo casts to null, and
                        // the cookie value is then null.
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.OrganCode), HttpUtility.UrlEncode((string)reJo["OrganCode"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.Organ), HttpUtility.UrlEncode((string)reJo["OrganName"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.Organ1), HttpUtility.UrlEncode((string)reJo["OrganName1"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.Organ2), HttpUtility.UrlEncode((string)reJo["OrganName2"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.Area), HttpUtility.UrlEncode((string)reJo["Area"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.userid), HttpUtility.UrlEncode(RP.RequestForm["userid"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        // username comes from the posted form, not from the validation result like
                        // the organ and depart values.
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.username), HttpUtility.UrlEncode(RP.RequestForm["username"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.DepartId), HttpUtility.UrlEncode((string)reJo["DepartID"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.DepartName), HttpUtility.UrlEncode((string)reJo["DepartName"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);
                        tmpCookie = new HttpCookie(Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.CaseAliasWord), HttpUtility.UrlEncode((string)reJo["CaseAliasWord"]));
                        HttpContext.Current.Response.Cookies.Add(tmpCookie);

                        Session["first"] = "login"; //登记是登陆系统，有利于在第一次登陆时加载欢迎界面和提示新DI信息
                        // Success returns {success: true}; a failed validation returns the full
                        // JObject from ValidateUser, with whatever error fields it holds.
                        return JsonGetObject.JsonBoolValue(true);
                    }
                    else
                        return reJo.ToString();
        }
        /// <summary>
        /// 通过用户ID读取该用户个人签名的路径地址
        /// </summary>
        /// <param name="userkey"></param>
        /// <returns></returns>
        private string ReadUserSignImg(string userkey)
        {
            // Server.MapPath resolves the relative path against the current request's directory;
            // the method returns the relative URL when the .jpg exists and an empty string
            // otherwise.
            string filePath = Server.MapPath("Images/signImg/" + userkey + ".jpg");
            if (System.IO.File.Exists(filePath) == true)
            {
                return "Images/signImg/" + userkey + ".jpg";
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string UpdatePsd(RequestParams RP)
        {
            Login login = new Login();
            // RP.Cookies must contain the userid cookie set by UserLogin; if it is absent, .Value
            // throws NullReferenceException.
            return login.UpdatePsd(RP.Cookies[Enum.GetName(typeof(EnumCookiesName), EnumCookiesName.userid)].Value, RP.RequestForm["oldpsd"], RP.RequestForm["newpsd"]);
        }
        /// <summary>
        /// 创建账号
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetNewUserid(RequestParams RP)
        {
            Login login = new Login();
            // Forwards the posted userid to Login.GetNewUserid and returns its string.
            return login.GetNewUserid(RP.RequestForm["userid"]);
        }
    }
}
