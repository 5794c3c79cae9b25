// The case-supervision layer's web core (lost with the Supervision assemblies): the request
// parameters handed to every RPC method, the page base, settings, Excel export and tree JSON.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

/// <summary>Base of the RPC pages: the signed-in user's name read from the login cookie.</summary>
public class PageBase : System.Web.UI.Page
{
    public string lgUserName
    {
        get
        {
            HttpCookie c = HttpContext.Current == null ? null : HttpContext.Current.Request.Cookies["username"];
            return c == null ? "" : HttpUtility.UrlDecode(c.Value);
        }
    }
}

namespace Supervision.Common
{
    public enum EnumCookiesName { UnitID, DeptID, UserCode, skin, today, OrganCode, Organ, Organ1, Organ2, Area, userid, username, DepartId, DepartName, CaseAliasWord, LongTime }
}

namespace Supervision.Common.GarveVikSecurity
{
    /// <summary>DES text encryption with the system key.</summary>
    public class Encrypt_DES
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("SupvKey1");
        public string Encrypt(string text)
        {
            using (var des = new System.Security.Cryptography.DESCryptoServiceProvider { Key = Key, IV = Key })
            {
                byte[] b = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(b, 0, b.Length));
            }
        }
        public string Decrypt(string text)
        {
            using (var des = new System.Security.Cryptography.DESCryptoServiceProvider { Key = Key, IV = Key })
            {
                byte[] b = Convert.FromBase64String(text ?? "");
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(b, 0, b.Length));
            }
        }
    }
}

namespace Supervision.Common.Web
{
    /// <summary>What RequestServicePage hands to each RPC method.</summary>
    public class RequestParams
    {
        public NameValueCollection RequestForm;
        public NameValueCollection QueryString;
        public NameValueCollection ServerVariables;
        public HttpCookieCollection Cookies;
        public HttpFileCollection Files;

        /// <summary>A form field, else a query field.</summary>
        public string this[string name] { get { return (RequestForm == null ? null : RequestForm[name]) ?? (QueryString == null ? null : QueryString[name]); } }

        public string Cookie(Supervision.Common.EnumCookiesName name)
        {
            HttpCookie c = Cookies == null ? null : Cookies[name.ToString()];
            return c == null ? null : HttpUtility.UrlDecode(c.Value);
        }
    }

    public static class PublicMethod
    {
        public static string AppSetting(string key) { return ConfigurationManager.AppSettings[key]; }
    }

    public static class ExportExcel
    {
        /// <summary>An HTML table that Excel opens: title, the headers, then the dataIndexs columns of the first table.</summary>
        public static string ExportExcelByDataGrid(DataSet ds, string headers, string dataIndexs, string title)
        {
            string[] heads = (headers ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] cols = (dataIndexs ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var sb = new StringBuilder("<table border='1'>");
            sb.Append("<tr><td colspan='" + Math.Max(1, cols.Length) + "' align='center'><b>" + HttpUtility.HtmlEncode(title) + "</b></td></tr><tr>");
            foreach (string h in heads) sb.Append("<th>" + HttpUtility.HtmlEncode(h) + "</th>");
            sb.Append("</tr>");
            if (ds.Tables.Count > 0)
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    sb.Append("<tr>");
                    foreach (string c in cols)
                        sb.Append("<td>" + HttpUtility.HtmlEncode(r.Table.Columns.Contains(c) ? Convert.ToString(r[c]) : "") + "</td>");
                    sb.Append("</tr>");
                }
            return sb.Append("</table>").ToString();
        }
    }

    public static class JsonTree
    {
        /// <summary>ExtJS tree nodes from a table; empty column names leave that part out (no parent: flat, no leaf column: all leaves).</summary>
        public static string JsonTreeWithoutChild(DataTable dt, string id, string text, string parent, string leaf, string qtip)
        {
            var arr = new JArray();
            foreach (DataRow r in dt.Rows)
            {
                var o = new JObject { ["id"] = Convert.ToString(r[id]), ["text"] = Convert.ToString(r[text]) };
                if (parent != "") o["parentId"] = Convert.ToString(r[parent]);
                o["leaf"] = leaf == "" || Convert.ToString(r[leaf]) == "1" || Convert.ToString(r[leaf]).ToLower() == "true";
                if (qtip != "") o["qtip"] = Convert.ToString(r[qtip]);
                arr.Add(o);
            }
            return arr.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
