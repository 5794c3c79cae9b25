/*
 * HTTP handler that returns the seal list for the "seqno" query value as UTF-8 JSON in the form of
 * a SealList object. Any failure, such as a missing or non-numeric seqno making int.Parse throw,
 * is logged through BasePage.log. In that case the client gets a short error message instead of
 * JSON.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Collections.Generic;
using Fax.Model;
using Fax.BLL;
using Fax.SQLServerDAL;
using Newtonsoft.Json;

namespace WebAPP
{
    public class SealDataHandler : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                int _seqNo = int.Parse(context.Request.QueryString["seqno"]);
                Fax_UserSealListDb db = new Fax_UserSealListDb();
                List<Seal> lstSeal = db.GetSealListBySeqNo(_seqNo);
                SealList _SealList = new SealList();
                _SealList.Seals = lstSeal;
                context.Response.ContentType = "text/plain";
                context.Response.ContentEncoding = System.Text.Encoding.UTF8;
                // Wrapping the list in SealList gives the JSON a "Seals" property rather than a
                // bare array.
                context.Response.Write(JavaScriptConvert.SerializeObject(_SealList));
            }
            catch (Exception ex)
            {
                context.Response.ContentType = "text/plain";
                BasePage.log.Error(ex.ToString());
                context.Response.Write("程序异常");
            }
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
