// Stand-in for the outside address-book service the fax site asks (AppSettings["RequestUrl"]): a POST of
// JSON {sessionId, sessionKey, start, pageSize, seachType, seachContent[, sendGroupId]} whose content type
// names the query (application/yt-addrCode-getSGroup / getSGroupDetail / getContactors); it answers
// {code:"1000", totalRow, results:[...]} from the signed-in user's send groups and contacts, code "1001"
// when the session is unknown.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using Fax.SQLServerDAL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AddressBookService
{
    public class AddressBookHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            JObject q = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
            Renravex.User.UserBaseEntity user = Renravex.Authentication.Web.UserAuthentication.GetUserBySession((string)q["sessionId"], (string)q["sessionKey"]);
            context.Response.ContentType = "application/json";
            if (user == null) { context.Response.Write("{\"code\":\"1001\"}"); return; }
            int seq = user.UserSeqNo;
            int pageSize = Math.Max(1, (int?)q["pageSize"] ?? 10), start = Math.Max(1, (int?)q["start"] ?? 1);
            string search = (string)q["seachContent"] ?? "";
            int type = (int?)q["seachType"] ?? 0;
            string where = " WHERE c.SeqNo=@p0" + (search == "" || type == 0 ? "" : type == 2 ? " AND c.PhoneNo LIKE @p1" : type == 3 ? " AND c.Company LIKE @p1" : " AND c.ContactorName LIKE @p1");
            List<object> results = new List<object>();
            int total;
            if (context.Request.ContentType.StartsWith("application/yt-addrCode-getSGroup") && !context.Request.ContentType.Contains("Detail"))
            {
                DataTable t = DbHelperSQL.Table("SELECT g.SendGroupID, g.GroupName, (SELECT COUNT(*) FROM Fax_Contactor c WHERE c.SendGroupID=g.SendGroupID) AS N FROM Fax_SendGroup g WHERE g.SeqNo=@p0 ORDER BY g.SendGroupID", seq);
                foreach (DataRow r in t.Rows) results.Add(new { sendGroupId = r["SendGroupID"], groupName = r["GroupName"], meberCount = r["N"] });
                total = t.Rows.Count;
            }
            else
            {
                if (context.Request.ContentType.Contains("Detail")) where += " AND c.SendGroupID=@p2";
                DataSet ds = DbHelperSQL.Page("SELECT c.ContactorName, c.PhoneNo, c.Company", "FROM Fax_Contactor c" + where, "c.ContactorID", pageSize, (start - 1) / pageSize + 1, out total,
                    seq, "%" + search + "%", (int?)q["sendGroupId"] ?? 0);
                foreach (DataRow r in ds.Tables[0].Rows) results.Add(new { name = r["ContactorName"], phoneNo = r["PhoneNo"], company = r["Company"], property = "3" });
            }
            context.Response.Write(JsonConvert.SerializeObject(new { code = "1000", totalRow = total, results = results }));
        }
    }
}
