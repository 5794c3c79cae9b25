/*
 * Exposes the signed-in user's and company's details as static read-only properties backed by the
 * current request's session state, so every access needs a live HttpContext with session enabled.
 * Some getters read a session key directly; others first refresh that key from a request cookie of
 * the same name and then return the session value. Because those getters write to the session,
 * reading them has a side effect that later reads of the same key will see.
 */
using System;
using System.Web;

namespace Config
{
    /// <summary>
    /// User details keyed by fixed session names, where cookie-backed getters let a request cookie
    /// override what the session holds.
    /// </summary>
    public class Usr
    {
        #region User Parameters

        /// <summary>
        /// Session-only, so a cookie can never change this value; it holds whatever other code
        /// stored in the session.
        /// </summary>
        public static string Sys_Id
        {
            get
            {
                return HttpContext.Current.Session["USR_SYS_ID"].AsString();
            }
        }
        public static string Name
        {
            get
            {
                // The cookie wins when present: a USR_NAME cookie of "Ann" overwrites the session
                // entry, and with no cookie the session value is written back unchanged. The other
                // cookie-backed getters repeat this pattern.
                HttpContext.Current.Session["USR_NAME"] = HttpContext.Current.Request.Cookies["USR_NAME"]?.Value ?? HttpContext.Current.Session["USR_NAME"];
                return HttpContext.Current.Session["USR_NAME"].AsString();
            }
        }
        public static string Log_Name
        {
            get
            {
                HttpContext.Current.Session["USR_LOG_NAME"] = HttpContext.Current.Request.Cookies["USR_LOG_NAME"]?.Value ?? HttpContext.Current.Session["USR_LOG_NAME"];
                return HttpContext.Current.Session["USR_LOG_NAME"].AsString();
            }
        }
        public static string Img
        {
            get
            {
                HttpContext.Current.Session["USR_IMG"] = HttpContext.Current.Request.Cookies["USR_IMG"]?.Value ?? HttpContext.Current.Session["USR_IMG"];
                return HttpContext.Current.Session["USR_IMG"].AsString();
            }
        }
        public static string Type_Sys_Id
        {
            get
            {
                return HttpContext.Current.Session["USR_TYP_SYS_ID"].AsString();
            }
        }
        public static string Type
        {
            get
            {
                return HttpContext.Current.Session["USR_TYPE"].AsString();
            }
        }

        public static string LOGIN_TYPE
        {
            get
            {
                HttpContext.Current.Session["LOGIN_TYPE"] = HttpContext.Current.Request.Cookies["LOGIN_TYPE"]?.Value ?? HttpContext.Current.Session["LOGIN_TYPE"];
                return HttpContext.Current.Session["LOGIN_TYPE"].AsString();
            }
        }
        /// <summary>
        /// Read only from the session, so a cookie named isAuthedicate has no effect here.
        /// </summary>
        public static bool isAuthedicate
        {
            get
            {
                return HttpContext.Current.Session["isAuthedicate"].AsBoolean();
            }
        }
        public static string DefaultPage
        {
            get
            {
                HttpContext.Current.Session["DefaultPage"] = HttpContext.Current.Request.Cookies["DefaultPage"]?.Value ?? HttpContext.Current.Session["DefaultPage"];
                return HttpContext.Current.Session["DefaultPage"].AsString();
            }
        }

        #endregion
    }
    /// <summary>
    /// Company details follow the same session and cookie rules as Usr.
    /// </summary>
    public class Company
    {
        #region Variables
        /// <summary>
        /// This key lacks the CMPNY_ prefix used by the other company getters, so code storing the
        /// value must use Company_SysId.
        /// </summary>
        public static string Sys_Id
        {
            get
            {
                return HttpContext.Current.Session["Company_SysId"].AsString();
            }
        }
        public static string Name
        {
            get
            {
                HttpContext.Current.Session["CMPNY_NAME"] = HttpContext.Current.Request.Cookies["CMPNY_NAME"]?.Value ?? HttpContext.Current.Session["CMPNY_NAME"];
                return HttpContext.Current.Session["CMPNY_NAME"].AsString();
            }
        }
        public static string Logo
        {
            get
            {
                HttpContext.Current.Session["CMPNY_LOGO"] = HttpContext.Current.Request.Cookies["CMPNY_LOGO"]?.Value ?? HttpContext.Current.Session["CMPNY_LOGO"];
                return HttpContext.Current.Session["CMPNY_LOGO"].AsString();
            }
        }
        #endregion
    }
}
