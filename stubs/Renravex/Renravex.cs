// Stand-in for the single sign-on platform the fax site signs in through (Renravex.Authentication.Web,
// Renravex.User, com.renravex.user/security, Renravex.Comm, Renravex.Cache): only the members the
// pages call. Sessions live in this process; the browser holds the session id and key in cookies.
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Renravex.User
{
    public enum YtServiceType { Fax = 50 }

    [Serializable]
    public class UserBaseEntity
    {
        public int UserSeqNo { get; set; }
        public string UserName { get; set; }
        public string AppCode { get; set; }
    }
}

namespace Renravex.Authentication.Web
{
    using Renravex.User;

    public static class UserAuthentication
    {
        const string IdCookie = "YtSessionID", KeyCookie = "YtSessionKey";
        static readonly ConcurrentDictionary<string, UserBaseEntity> sessions = new ConcurrentDictionary<string, UserBaseEntity>();

        public static void CreateSession(UserBaseEntity user, string sessionID, string sessionKey, int minutes, string ip, string extra)
        {
            if (string.IsNullOrEmpty(user.AppCode)) user.AppCode = "renravex";
            if (string.IsNullOrEmpty(user.UserName)) user.UserName = user.UserSeqNo.ToString();
            sessions[sessionID + "|" + sessionKey] = user;
        }

        /// <summary>The signed-in user: from the SessionID/SessionKey of the hand-off URL, else from the cookies.</summary>
        public static UserBaseEntity GetUserBaseEntity()
        {
            HttpContext ctx = HttpContext.Current;
            string id = ctx.Request.QueryString["SessionID"], key = ctx.Request.QueryString["SessionKey"];
            if (id != null && key != null && sessions.ContainsKey(id + "|" + key))
            {
                ctx.Response.Cookies.Add(new HttpCookie(IdCookie, id) { Path = "/" });
                ctx.Response.Cookies.Add(new HttpCookie(KeyCookie, key) { Path = "/" });
            }
            else GetSessionKey(ref id, ref key);
            UserBaseEntity user = GetUserBySession(id, key);
            if (user != null && ctx.Session != null)
            {
                ctx.Session["sessionID"] = id;
                ctx.Session["sessionKey"] = key;
            }
            return user;
        }

        /// <summary>The user of a session id and key (the partner pages get them in their query string).</summary>
        public static UserBaseEntity GetUserBySession(string sessionID, string sessionKey)
        {
            UserBaseEntity user;
            return sessions.TryGetValue(sessionID + "|" + sessionKey, out user) ? user : null;
        }

        public static void GetSessionKey(ref string sessionID, ref string sessionKey)
        {
            HttpCookieCollection c = HttpContext.Current.Request.Cookies;
            sessionID = c[IdCookie] == null ? "" : c[IdCookie].Value;
            sessionKey = c[KeyCookie] == null ? "" : c[KeyCookie].Value;
        }

        public static string GetAuthenticationDomain()
        {
            return ConfigurationManager.AppSettings["AuthenticationDomain"];
        }

        public static void UserLogout(YtServiceType service, out bool loggedOut)
        {
            string id = "", key = "";
            GetSessionKey(ref id, ref key);
            UserBaseEntity gone;
            sessions.TryRemove(id + "|" + key, out gone);
            foreach (string name in new[] { IdCookie, KeyCookie })
                HttpContext.Current.Response.Cookies.Add(new HttpCookie(name, "") { Path = "/", Expires = DateTime.Now.AddDays(-1) });
            loggedOut = true;
        }
    }

    /// <summary>The platform's logout page (logout.aspx) that the site sends the browser to.</summary>
    public class LogoutHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            context.Response.Write("<html><body>Signed out. <a href=\"/Test.aspx\">Sign in</a></body></html>");
        }
    }
}

namespace com.renravex.user
{
    public class YtCookies
    {
        public string GetCookiesValue(string name)
        {
            HttpCookie c = HttpContext.Current.Request.Cookies[name];
            return c == null ? "" : c.Value;
        }

        public void SetCookies(string value, string name)
        {
            SetCookies(value, name, null);
        }

        /// <summary>Sets a cookie; a domain the current host is not under is dropped (the browser would refuse it).</summary>
        public void SetCookies(string value, string name, string domain)
        {
            HttpCookie c = new HttpCookie(name, value) { Path = "/" };
            string host = HttpContext.Current.Request.Url.Host;
            if (!string.IsNullOrEmpty(domain) && host.EndsWith("." + domain.TrimStart('.'))) c.Domain = domain;
            HttpContext.Current.Response.Cookies.Add(c);
        }
    }
}

namespace com.renravex.security
{
    /// <summary>Application key: the sign-in fields, signed with the site's "key" setting.</summary>
    public static class AppKey
    {
        public static string GetKey(string appCode, string type, string seqNo, string f4, string f5, string f6, string f7)
        {
            string body = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join("\n", appCode, type, seqNo, f4, f5, f6, f7)));
            return body + "." + Renravex.Comm.InterfaceValidate.Validate.Sign(body);
        }

        /// <summary>Reads a key back: field 3 is the user's sequence number. A key with a wrong signature yields empty fields.</summary>
        public static void CheckKey(string key, ref string s1, ref string s2, ref string s3, ref string s4, ref string s5,
            ref string s6, ref string s7, ref string s8, ref string s9)
        {
            string[] f = new string[9];
            int dot = key.LastIndexOf('.');
            if (dot > 0 && Renravex.Comm.InterfaceValidate.Validate.Sign(key.Substring(0, dot)) == key.Substring(dot + 1))
                Encoding.UTF8.GetString(Convert.FromBase64String(key.Substring(0, dot))).Split('\n').CopyTo(f, 0);
            s1 = f[0] ?? ""; s2 = f[1] ?? ""; s3 = f[2] ?? ""; s4 = f[3] ?? ""; s5 = f[4] ?? "";
            s6 = f[5] ?? ""; s7 = f[6] ?? ""; s8 = f[7] ?? ""; s9 = f[8] ?? "";
        }
    }
}

namespace Renravex.Comm.InterfaceValidate
{
    /// <summary>Signed parameters of the partner pages: i_wert (session id), k_asdz (session key), p_jklrw (product), s_qwesd (signature).</summary>
    public static class Validate
    {
        internal static string Sign(string text)
        {
            using (HMACSHA1 h = new HMACSHA1(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["key"] ?? "")))
                return BitConverter.ToString(h.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
        }

        /// <summary>The site's own key encoding (InterfaceWeb_Globals), so values keyed in the browser through it read back here.</summary>
        public static string SetKey(string text)
        {
            return InterfaceWeb.InterfaceWeb_Globals.SetKey(text);
        }

        public static string SetKey(string sessionID, string sessionKey, string key)
        {
            return Sign(sessionID + "|" + sessionKey + "|" + key);
        }

        public static string GetKey(string text)
        {
            return InterfaceWeb.InterfaceWeb_Globals.GetKey(text);
        }

        public static string GetParam(string sessionID, string sessionKey, int productID, string extra)
        {
            return GetParam(sessionID, sessionKey, productID.ToString(), extra);
        }

        public static string GetParam(string sessionID, string sessionKey, string productID, string extra)
        {
            return "i_wert=" + HttpUtility.UrlEncode(sessionID) + "&k_asdz=" + HttpUtility.UrlEncode(sessionKey)
                + "&p_jklrw=" + HttpUtility.UrlEncode(SetKey(productID)) + extra
                + "&s_qwesd=" + Sign(sessionID + "|" + sessionKey + "|" + productID);
        }
    }
}

namespace Renravex.Comm.SysUtility
{
    public static class SysLog
    {
        static readonly log4net.ILog log = log4net.LogManager.GetLogger("FileError");

        public static void Error(string message) { log.Error(message); }
    }
}

namespace Renravex.Cache
{
    /// <summary>Cache client: keeps the server list it is started with; this site stores nothing in it.</summary>
    public static class ytCache
    {
        public static string[] Servers { get; private set; }

        public static void Init(string[] servers) { Servers = servers; }

        public static void Close() { Servers = null; }
    }
}
