/*
 * Code-behind for the main page: Page_Load marks the session with first set to login, and the
 * remaining helpers expire cookies and register client scripts. GetUserPower reads
 * ConfigFile/Menu.xml and, for each menu row that names a script folder, hands that folder's .js
 * files to LoadDirectoryFiles. LoadDirectoryFiles then registers each file as an include through
 * RegisterIncludeClientScript.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using System.Reflection.Emit;
using System.IO;

using Supervision.Common;

namespace WebApp
{
    public partial class WebAppMain : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["first"] = "login";
        }

        protected void ExpiresCookies()
        {
            foreach (EnumCookiesName cookiesName in (EnumCookiesName[])Enum.GetValues(typeof(EnumCookiesName)))
            {
                // Every EnumCookiesName cookie except LongTime gets an expiry one day in the past,
                // which tells the browser to delete it. Reading Response.Cookies by name adds the
                // cookie to the response if it is not already there.
                if (cookiesName.ToString() != EnumCookiesName.LongTime.ToString())
                    HttpContext.Current.Response.Cookies[cookiesName.ToString()].Expires = DateTime.Now.AddDays(-1);
            }
        }


        private void GetUserPower()
        {
            String xmlpath = Server.MapPath("ConfigFile/Menu.xml");
            DataSet ds = new DataSet();
            // Without Menu.xml nothing is registered, and a listed folder that does not exist
            // makes Directory.GetFiles throw.
            if (File.Exists(xmlpath))
            {
                ds.ReadXml(xmlpath);
                DataRow[] drs = ds.Tables[0].Select("sJsFilePath <> ''");
                foreach (DataRow dr in drs)
                {
                    LoadDirectoryFiles("BusinessJs/" + dr["sJsFilePath"].ToString(), Directory.GetFiles(Server.MapPath("BusinessJs/" + dr["sJsFilePath"].ToString()), "*.js", SearchOption.TopDirectoryOnly));
                }
            }

        }

        private void LoadDirectoryFiles(string sDirectory, string[] jsFiles)
        {
            string fileName = string.Empty;
            foreach (string file in jsFiles)
            {
                if (file.LastIndexOf(".js") > 0)
                {
                    fileName = file.Substring(file.LastIndexOf("\\") + 1);
                    RegisterIncludeClientScript(fileName.Substring(0, fileName.Length - 3).ToLower(), sDirectory + "/" + fileName);
                }
            }
        }

        /// <summary>
        /// 从远程服务器导入Client脚本
        /// </summary>
        /// <page:param name="key">脚本的Key</page:param>
        /// <page:param name="url">JS的URL</page:param>
        private void RegisterIncludeClientScript(string key, string url)
        {
            if (key != string.Empty)
            {
                try
                {
                    // Keys leave out the folder, so a same-named script found in a later folder is
                    // skipped. Registration errors are swallowed.
                    if (!ClientScript.IsClientScriptIncludeRegistered(key))
                    {
                        ClientScript.RegisterClientScriptInclude(key, url);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 动态注册客户端脚本
        /// </summary>
        /// <page:param name="key">脚本的Key</page:param>
        /// <page:param name="script">脚本字符串</page:param>
        private void RegisterBlockClientScript(string key, string script)
        {
            ClientScriptManager cs = ClientScript;

            if (!cs.IsClientScriptBlockRegistered(key))
            {
                cs.RegisterClientScriptBlock(this.GetType(), key, script);
            }
        }

    }
}
