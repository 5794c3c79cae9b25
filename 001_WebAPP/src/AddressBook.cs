/*
 * Queries a remote HTTP endpoint for fax contacts or contact groups and turns its JSON reply into
 * a DataTable. GetAddressInfo maps the request content type to a numeric mode kept in the instance
 * field type, GetContactors builds a JSON body for that mode and POSTs it to the URL in the
 * RequestUrl app setting, and CreateDataTable reads the reply with the same mode to pick columns
 * and filters. Because GetContactors reads type rather than a parameter, it must run after
 * GetAddressInfo has set it. Rows are filtered after the server pages them, so a page can hold
 * fewer rows than pageSize.
 */
using System.Net;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using System.Data;
using System.Configuration;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using log4net;

public class AddressBook
{
    /// <summary>
    /// Logger fetched by the name FileDefault.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger("FileDefault");
    /// <summary>
    /// Written by GetAddressInfo and read by GetContactors; it is never reset, so an unmatched
    /// content type leaves the value from the previous call, or 0 on a new instance.
    /// </summary>
    int type = 0;//1、表示传真账户账户下所有传真联系人列表 2、表示传真账户账户下所有传真联系人组列表  3、传真账户账户下所有传真联系人
    public AddressBook()
	{
       
	}


    /// <summary>
    /// 联系人组和联系人信息查询
    /// </summary>
    /// <param name="contentType">application/yt-addrCode-getContactors    查询群组联系人
    ///                              application/yt-addrCode-getSGroup    查询联系人组
    ///                              application/yt-addrCode-getSGroupDetail  查询联系群组下的联系人</param>
    /// <param name="start">起始值 默认0（*可以是其他值）</param>
    /// <param name="pageSize">每页显示记录（默认10）</param>
    /// <param name="searchType">查询方式 0无条件 1姓名查询 2电话查询 3公司查询</param>
    /// <param name="groupID">联系人组ID</param>
    /// <param name="searchContent">查询内容</param>
    /// <param name="totalRows">满足条件的总记录数</param>
    /// <param name="sessionID">session</param>
    /// <param name="sessionKey">sessionKey</param>
    /// <returns></returns>
    public DataTable GetAddressInfo(string contentType, int start, int pageSize, string searchType, string searchContent, int groupID, out int totalRows, string sessionID, string sessionKey)
    {
        DataTable dt = new DataTable();
        // Only these three exact strings change type; the same contentType is also sent as the
        // HTTP Content-Type header.
        switch (contentType)
        {
            case "application/yt-addrCode-getContactors":
                type = 1;
                break;
            case "application/yt-addrCode-getSGroup":
                type = 2;
                break;
            case "application/yt-addrCode-getSGroupDetail":
                type = 3;
                break;
        }
        // Relies on type having just been set above, since GetContactors switches on the field,
        // not on contentType.
        string Json = GetContactors(contentType, start, pageSize, searchType, searchContent, groupID, sessionID, sessionKey);

        // The mode is passed explicitly here, so parsing matches the request body that was built.
        dt = CreateDataTable(type, Json, out totalRows);
        return dt;
    }
    /// <summary>
    /// 获取联系人或群组
    /// </summary>
    /// <param name="contentType">application/yt-addrCode-getContactors</param>
    /// <param name="sessionID">A_sessionID</param>
    /// <param name="sessionKey">A_sessionKey</param>
    /// <param name="start">起始值 默认0（*可以是其他值）</param>
    /// <param name="pageSize">每页显示记录（默认10）</param>
    /// <param name="searchType">查询方式 0无条件 1姓名查询 2电话查询 3公司查询</param>
    /// <param name="searchContent">查询内容</param>
    /// <returns></returns>
    private string GetContactors(string contentType, int start, int pageSize, string searchType, string searchContent, int groupID, string sessionID, string sessionKey)
    {
        string strJson = "";
        // Each mode sends paging and search fields; mode 2 adds serFlagList 5 and mode 3 adds
        // sendGroupId, so for getSGroupDetail with groupID 7 the body ends with "sendGroupId":"7".
        // With type 0 the body stays empty.
        switch (type)
        {
            case 1:
                strJson = "{\"sessionId\":\"" + sessionID + "\",\"sessionKey\":\"" + sessionKey + "\",\"start\":\"" +
                               start.ToString() + "\",\"pageSize\":\"" + pageSize.ToString() + "\",\"seachType\":\""
                               + searchType.ToString() + "\",\"seachContent\":\"" + searchContent + "\"}";
                break;
            case 2:
                strJson = "{\"sessionId\":\"" + sessionID + "\",\"sessionKey\":\"" + sessionKey +
                              "\",\"start\":\"" + start + "\",\"pageSize\":\""
                              + pageSize.ToString() + "\",\"seachType\":\"" + searchType.ToString() +
                              "\",\"seachContent\":\"" + searchContent + "\",\"serFlagList\":\"5\"}";

                break;
            case 3:
                strJson = "{\"sessionId\":\"" + sessionID + "\",\"sessionKey\":\"" + sessionKey + "\",\"start\":\"" +
                               start + "\",\"pageSize\":\"" + pageSize.ToString() + "\",\"seachType\":\""
                               + searchType.ToString() + "\",\"seachContent\":\"" + searchContent + "\",\"sendGroupId\":\"" + groupID + "\"}";
                break;
        }


        // The endpoint comes from configuration, and every mode posts to that one URL.
        string API_Url = System.Configuration.ConfigurationManager.AppSettings["RequestUrl"];
        System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");
        byte[] bytes = encoding.GetBytes(strJson);
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(API_Url);
        request.Method = "POST";
        request.ContentType = contentType;
        request.ContentLength = bytes.Length;
        Stream newStream = request.GetRequestStream();
        newStream.Write(bytes, 0, bytes.Length);
        newStream.Close();
        // Blocks until the server answers; the whole body is read as UTF-8 and returned as raw
        // JSON.
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.GetEncoding("utf-8"));
        string result = sr.ReadToEnd();
        response.Close();
        return result;
    }

    private DataTable CreateDataTable(int type, string json, out int totalRows)
    {
        DataTable dt = new DataTable();
        JavaScriptObject jsonObj = JavaScriptConvert.DeserializeObject(json) as JavaScriptObject;
        // Rows are built only when the reply parses to an object whose code field is 1000;
        // otherwise an empty table with no columns comes back.
        if (jsonObj != null && jsonObj["code"].ToString() == "1000")
        {
            JavaScriptArray arr = jsonObj["results"] as JavaScriptArray;
            switch (type)
            {
                case 2:
                    dt.Columns.Add("GroupID", typeof(int));
                    dt.Columns.Add("GroupName", typeof(string));
                    dt.Columns.Add("MemberCount", typeof(int));

                    for (int i = 0; i < arr.Count; i++)
                    {
                        JavaScriptObject c = arr[i] as JavaScriptObject;
                        // Groups whose meberCount is 0 are skipped, so a group with meberCount "0"
                        // produces no row.
                        if (int.Parse(c["meberCount"].ToString()) > 0)
                        {
                            DataRow row = dt.NewRow();
                            row["GroupID"] = c["sendGroupId"];
                            row["GroupName"] = c["groupName"].ToString();
                            row["MemberCount"] = c["meberCount"];
                            dt.Rows.Add(row);
                        }
                    }
                    // Group listings report no total, so callers get 0 regardless of how many rows
                    // were added.
                    totalRows = 0;
                    break;
                case 1:
                case 3:
                    dt.Columns.Add("Name", typeof(string));
                    dt.Columns.Add("Fax", typeof(string));
                    dt.Columns.Add("Company", typeof(string));

                    for (int i = 0; i < arr.Count; i++)
                    {
                        JavaScriptObject c = arr[i] as JavaScriptObject;
                        // Only entries whose property is "3" become rows, with phoneNo placed in
                        // the Fax column.
                        if (c["property"].ToString() == "3")
                        {
                            DataRow row = dt.NewRow();
                            row["Name"] = c["name"];
                            row["Fax"] = c["phoneNo"];
                            row["Company"] = c["company"];
                            dt.Rows.Add(row);
                        }
                    }
                    // totalRows comes from the server's totalRow, counted before the property
                    // filter, so it can exceed the rows in this table; for example, totalRow 25
                    // with 10 entries, 4 of them property 3, gives 4 rows and totalRows 25.
                    totalRows = int.Parse(jsonObj["totalRow"].ToString());
                    break;
                default:
                    totalRows = 0;
                    break;
            }
        }
        else
        {
            // The out value must be assigned on every path, so a failed or unparsed reply reports
            // 0.
            totalRows = 0;
        }

        return dt;
    }
}
