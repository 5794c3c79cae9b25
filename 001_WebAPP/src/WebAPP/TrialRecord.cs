/*
 * Serves the trial-record screens through public handlers that each take RequestParams, read named
 * form fields and return a string, the shape RequestServicePage hands to PageInvokeMethod. One
 * group manages question-template .txt files under the site's InquirePlate folder and builds each
 * file path with GetModelFilePath, which uses IsInModelRoot to keep paths inside that folder. The
 * other group forwards form values to TrialRecord_Biz and returns its strings as-is, DataSets
 * copied into a JsonDataSet, or booleans wrapped by JsonGetObject.JsonBoolValue.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.IO;
using Supervision.Biz.Video;
using Supervision.Common;
using System.Data;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Biz;

namespace WebApp
{
    public class TrialRecord : PageBase
    {
        #region 文本文件相关方法

        #region BySidePanelEdit
        /// <summary>
        /// Builds the side-panel question list from a template read as UTF-8. It keeps only lines
        /// that start with the question marker, with either an ASCII or a full-width colon, and
        /// drops the two-character marker. For example, 问:姓名 yields &lt;div
        /// onclick='fnClickAns()'&gt;姓名&lt;/div&gt; with the text HTML-encoded. No matching lines
        /// gives an empty string, and a missing or out-of-root file throws to the caller.
        /// </summary>
        public string GetModelFileContent(RequestParams RP)
        {
            string trTypeName = RP.RequestForm["trTypeName"];
            string trModelName = RP.RequestForm["trModelName"];

            string trModelFilePath = GetModelFilePath(trTypeName, trModelName);
            string[] lines = File.ReadAllLines(trModelFilePath, System.Text.Encoding.UTF8);

            string content = string.Empty;
            string onlyContent = string.Empty;
            foreach (string line in lines)
            {
                // Lines shorter than two characters cannot hold the marker, and this check also
                // keeps Substring(0, 2) from throwing.
                if (line.Length > 1)
                {
                    if (line.Substring(0, 2) == "问:" || line.Substring(0, 2) == "问：")
                    {
                        onlyContent = "<div onclick='fnClickAns()'>" + HttpUtility.HtmlEncode(line.Substring(2, line.Length - 2)) + "</div>";
                        content = content + onlyContent;
                    }
                }

            }
            return content;
        }
        #endregion

        #region BySidePanel
        /// <summary>
        /// Returns the whole template unfiltered, so the editor gets every line, not only the
        /// question lines.
        /// </summary>
        public string GetModelFileContentForChange(RequestParams RP)
        {
            string trTypeName = RP.RequestForm["trTypeName"];
            string trModelName = RP.RequestForm["trModelName"];
            string trModelFilePath = GetModelFilePath(trTypeName, trModelName);
            string content = File.ReadAllText(trModelFilePath);
            return content;
        }

        /// <summary>
        /// Replaces a template with the posted sContent. The path is resolved outside the try, so a
        /// name that leaves InquirePlate throws instead of returning false. Inside the try,
        /// deletefile swallows its own errors, so only a failing write turns the result into false.
        /// </summary>
        public string SaveNewModelFile(RequestParams RP)
        {
            bool flag = true;
            string content = RP.RequestForm["sContent"];
            string trTypeName = RP.RequestForm["trTypeName"];
            string trModelName = RP.RequestForm["trModelName"];
            string trModelFilePath = GetModelFilePath(trTypeName, trModelName);
            try
            {
                deletefile(trModelFilePath);
                File.WriteAllText(trModelFilePath, content);
            }
            catch
            {
                flag = false;
            }

            return JsonGetObject.JsonBoolValue(flag);
        }

        /// <summary>
        /// Renames a template within its type folder by moving it to the name in newname. Both
        /// paths are resolved inside the try, so an out-of-root name, a missing source or an
        /// existing target all come back as false.
        /// </summary>
        public string RenameModelFile(RequestParams RP)
        {
            string trTypeName = RP.RequestForm["trTypeName"];
            string trModelName = RP.RequestForm["trModelName"];
            string newName = RP.RequestForm["newname"];

            bool flag = true;
            try
            {
                string sourcePath = GetModelFilePath(trTypeName, trModelName);
                string destPath = GetModelFilePath(trTypeName, newName);
                System.IO.File.Move(sourcePath, destPath);
            }
            catch
            {
                flag = false;
            }

            return JsonGetObject.JsonBoolValue(flag);
        }

        #endregion



        #region ByTreePanel

        /// <summary>
        /// The path is resolved before any try, so an out-of-root name throws. A file absent from
        /// an existing folder still reports true, because File.Delete does not fail in that case.
        /// </summary>
        public string DeleteModelFile(RequestParams RP)
        {
            string trTypeName = RP.RequestForm["trTypeName"];
            string trModelName = RP.RequestForm["trModelName"];

            string trModelFilePath = GetModelFilePath(trTypeName, trModelName);
            bool flag = deletefile(trModelFilePath);

            return JsonGetObject.JsonBoolValue(flag);
        }

        /// <summary>
        /// Lists every folder beneath InquirePlate, at any depth, as a template type. Each name is
        /// the full path with the root prefix replaced away and backslashes turned into slashes, so
        /// a nested folder A\B is reported as A/B. Any I/O error is swallowed, and the table comes
        /// back with whatever rows were added before it.
        /// </summary>
        public string GetTrialRecordTypes(RequestParams RP)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add("TrialRecordType");
            ds.Tables["TrialRecordType"].Columns.Add("typename", typeof(string));
            string path = Server.MapPath("InquirePlate/");

            try
            {
                string[] dirs = Directory.GetDirectories(path, "*", SearchOption.AllDirectories);
                foreach (string dir in dirs)
                {
                    DataRow dr = ds.Tables["TrialRecordType"].NewRow();
                    DirectoryInfo di = new DirectoryInfo(dir);
                    string typeName = di.FullName.Replace(path, "");
                    if (typeName.StartsWith("\\"))
                    {
                        typeName.Remove(0, 1);
                    }
                    if (typeName.EndsWith("\\"))
                    {
                        typeName.Remove(typeName.Length - 1, 1);
                    }
                    dr["typename"] = typeName.Replace("\\", "/");


                    ds.Tables["TrialRecordType"].Rows.Add(dr);
                }
            }
            catch
            {

            }


            return JSONHelper.DataSetToJSON(ds);
        }

        /// <summary>
        /// Lists template names for one type from every .txt file under that folder and its
        /// subfolders. A missing typename leaves the path at the root itself, which IsInModelRoot
        /// accepts, so every template is listed. A folder outside InquirePlate yields no rows, and
        /// so does a missing folder, whose error the catch absorbs.
        /// </summary>
        public string GetAllModelNames(RequestParams RP)
        {
            string typename = RP.RequestForm["typename"];
            DataSet ds = new DataSet();
            ds.Tables.Add("ModelNames");
            ds.Tables["ModelNames"].Columns.Add("ModelName", typeof(string));
            string path = Server.MapPath("InquirePlate/" + typename);

            try
            {
                string[] dirs = IsInModelRoot(path) ? Directory.GetFiles(path, "*.txt", SearchOption.AllDirectories) : new string[0];
                foreach (string dir in dirs)
                {
                    DataRow dr = ds.Tables["ModelNames"].NewRow();
                    FileInfo fi = new FileInfo(dir);

                    // Cuts the four-character .txt extension, so Q1.txt becomes Q1. The name
                    // carries no subfolder part, so equal file names in different subfolders give
                    // identical rows.
                    dr["ModelName"] = fi.Name.Remove(fi.Name.Length - 4, 4);
                    ds.Tables["ModelNames"].Rows.Add(dr);
                }
            }
            catch
            {

            }

            return JSONHelper.DataSetToJSON(ds);
        }

        /// <summary>
        /// Reports whether File.Delete completed and turns any exception into false.
        /// </summary>
        private bool deletefile(string path)
        {
            bool result = false;
            try
            {
                System.IO.File.Delete(path);
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Checks that a path resolves to the InquirePlate folder or somewhere beneath it.
        /// GetFullPath collapses .. segments on both sides, and trailing separators are trimmed so
        /// the root matches with or without one. The prefix test appends a separator, so with root
        /// C:\site\InquirePlate, C:\site\InquirePlateOld\x.txt fails and
        /// C:\site\InquirePlate\A\x.txt passes. Case is ignored.
        /// </summary>
        private bool IsInModelRoot(string path)
        {
            string root = Path.GetFullPath(Server.MapPath("InquirePlate/")).TrimEnd(Path.DirectorySeparatorChar);
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
            return full.Equals(root, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Maps a type and model name to an absolute .txt path and throws
        /// UnauthorizedAccessException when the result lies outside InquirePlate. Collapsing //
        /// lets an empty type name map straight to the root, so type '' with model Q1 gives
        /// InquirePlate/Q1.txt.
        /// </summary>
        private string GetModelFilePath(string typeName, string modelName)
        {
            string path = Path.GetFullPath(Server.MapPath(("InquirePlate/" + typeName + "/" + modelName + ".txt").Replace("//", "/")));
            if (!IsInModelRoot(path))
            {
                throw new UnauthorizedAccessException();
            }
            return path;
        }

        #endregion

        #endregion

        #region 庭审模块中不用与文本文件的方法
        /// <summary>
        /// One TrialRecord_Biz per page object is shared by the handlers below. The import,
        /// video-URL and status handlers create their own instead.
        /// </summary>
        TrialRecord_Biz trialRecord_Biz = new TrialRecord_Biz();

        /// <summary>
        /// Forwards organcode, userid and query and returns the resulting DataSet serialized
        /// through JsonDataSet. The list and detail getters below follow the same pattern.
        /// </summary>
        public string GetCaseInfo(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string userid = RP.RequestForm["userid"];
            string query = RP.RequestForm["query"];

            DataSet ds = trialRecord_Biz.GetCaseInfo(organcode, userid, query);

            JsonDataSet json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);
            return json.ToString();
        }

        /// <summary>
        /// Forwards seventeen posted fields in the order the business method expects and returns
        /// its string unchanged. A field absent from the form arrives as null.
        /// </summary>
        public string Add_T_TRIALRECORD(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string trialrecordname = RP.RequestForm["trialrecordname"];
            string trialrecordstate = RP.RequestForm["trialrecordstate"];
            string casecode = RP.RequestForm["casecode"];
            string bsperson = RP.RequestForm["bsperson"];
            string zsperson = RP.RequestForm["zsperson"];
            string sxperson = RP.RequestForm["sxperson"];
            string roomaddress = RP.RequestForm["roomaddress"];
            string zsuserid = RP.RequestForm["zsuserid"];
            string camarainfo = RP.RequestForm["camarainfo"];
            string bspersonsex = RP.RequestForm["bspersonsex"];
            string bspersonage = RP.RequestForm["bspersonage"];
            string bspersonclan = RP.RequestForm["bspersonclan"];
            string bspersonentjob = RP.RequestForm["bspersonentjob"];
            string bspersonaddress = RP.RequestForm["bspersonaddress"];
            string bspersonlink = RP.RequestForm["bspersonlink"];
            string trialrecordtype = RP.RequestForm["trialrecordtype"];

            return trialRecord_Biz.Add_T_TRIALRECORD(organcode, trialrecordname, trialrecordstate, casecode, bsperson, zsperson, sxperson, roomaddress, zsuserid
            , camarainfo, bspersonsex, bspersonage, bspersonclan, bspersonentjob, bspersonaddress, bspersonlink, trialrecordtype);
        }

        /// <summary>
        /// Takes the same fields as Add_T_TRIALRECORD plus trialrecordid, which names the record,
        /// and trialrecordtime, both placed where the business method expects them.
        /// </summary>
        public string Modi_T_TRIALRECORD(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string trialrecordid = RP.RequestForm["trialrecordid"];
            string trialrecordname = RP.RequestForm["trialrecordname"];
            string trialrecordstate = RP.RequestForm["trialrecordstate"];
            string trialrecordtime = RP.RequestForm["trialrecordtime"];
            string casecode = RP.RequestForm["casecode"];
            string bsperson = RP.RequestForm["bsperson"];
            string zsperson = RP.RequestForm["zsperson"];
            string sxperson = RP.RequestForm["sxperson"];
            string roomaddress = RP.RequestForm["roomaddress"];
            string zsuserid = RP.RequestForm["zsuserid"];
            string camarainfo = RP.RequestForm["camarainfo"];
            string bspersonsex = RP.RequestForm["bspersonsex"];
            string bspersonage = RP.RequestForm["bspersonage"];
            string bspersonclan = RP.RequestForm["bspersonclan"];
            string bspersonentjob = RP.RequestForm["bspersonentjob"];
            string bspersonaddress = RP.RequestForm["bspersonaddress"];
            string bspersonlink = RP.RequestForm["bspersonlink"];
            string trialrecordtype = RP.RequestForm["trialrecordtype"];

            return trialRecord_Biz.Modi_T_TRIALRECORD(organcode, trialrecordid, trialrecordname, trialrecordstate, trialrecordtime, casecode, bsperson, zsperson, sxperson
                , roomaddress, zsuserid, camarainfo, bspersonsex, bspersonage, bspersonclan, bspersonentjob, bspersonaddress, bspersonlink, trialrecordtype);
        }

        /// <summary>
        /// Wraps the business layer's boolean in the shared JSON boolean reply.
        /// </summary>
        public string Del_T_TRIALRECORD(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string trialrecordid = RP.RequestForm["trialrecordid"];
            bool isOK = false;

            isOK = trialRecord_Biz.Del_T_TRIALRECORD(organcode, trialrecordid);

            return JsonGetObject.JsonBoolValue(isOK);
        }

        public string GetTrialRecordList(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string userid = RP.RequestForm["userid"];

            DataSet ds = trialRecord_Biz.GetTrialRecordList(organcode, userid);

            JsonDataSet json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);
            return json.ToString();
        }

        public string GetEndTrialRecordList(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string userid = RP.RequestForm["userid"];

            DataSet ds = trialRecord_Biz.GetEndTrialRecordList(organcode, userid);

            JsonDataSet json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);

            return json.ToString();
        }

        public string GetTrialRecordListAll(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string userid = RP.RequestForm["userid"];

            DataSet ds = trialRecord_Biz.GetTrialRecordListAll(organcode, userid);

            JsonDataSet json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);

            return json.ToString();
        }

        /// <summary>
        /// Enum.Parse accepts a TrialRecordState member name, matched case-sensitively, or its
        /// numeric value as text. A missing, empty or unknown name throws before the business layer
        /// is called.
        /// </summary>
        public string Change_TRIALRECORD_State(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string trialrecordid = RP.RequestForm["trialrecordid"];
            string trialrecordstate = RP.RequestForm["trialrecordstate"];
            TrialRecordState trState = (TrialRecordState)Enum.Parse(typeof(TrialRecordState), trialrecordstate);
            bool isOK = false;

            isOK = trialRecord_Biz.Change_TRIALRECORD_State(organcode, trialrecordid, trState);

            return JsonGetObject.JsonBoolValue(isOK);
        }

        public string GetTrialRecord_BL_List(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string trialrecordid = RP.RequestForm["trialrecordid"];
            string lasttime = RP.RequestForm["lasttime"];

            DataSet ds = trialRecord_Biz.GetTrialRecord_BL_List(organcode, trialrecordid, lasttime);

            JsonDataSet json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);
            return json.ToString();
        }

        /// <summary>
        /// isimp becomes true only for the exact string 1. Values such as 0, true, an empty value
        /// or a missing field all give false.
        /// </summary>
        public string Add_T_TRIALRECORD_BL(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string trialrecordid = RP.RequestForm["trialrecordid"];
            string bltype = RP.RequestForm["bltype"];
            string blcontent = RP.RequestForm["blcontent"];
            string isimp = RP.RequestForm["isimp"];
            string reflection = RP.RequestForm["reflection"];
            string clerk = RP.RequestForm["clerk"];
            string mainchief = RP.RequestForm["mainchief"];

            return trialRecord_Biz.Add_T_TRIALRECORD_BL(organcode, trialrecordid, bltype, blcontent, isimp == "1" ? true : false, reflection, clerk, mainchief);
        }

        /// <summary>
        /// Takes the same fields as Add_T_TRIALRECORD_BL plus blid for the entry being changed, and
        /// maps isimp the same way.
        /// </summary>
        public string Modi_T_TRIALRECORD_BL(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string blid = RP.RequestForm["blid"];
            string trialrecordid = RP.RequestForm["trialrecordid"];
            string bltype = RP.RequestForm["bltype"];
            string blcontent = RP.RequestForm["blcontent"];
            string isimp = RP.RequestForm["isimp"];
            string reflection = RP.RequestForm["reflection"];
            string clerk = RP.RequestForm["clerk"];
            string mainchief = RP.RequestForm["mainchief"];

            return trialRecord_Biz.Modi_T_TRIALRECORD_BL(organcode, blid, trialrecordid, bltype, blcontent, isimp == "1" ? true : false
                , reflection, clerk, mainchief);
        }

        public string Change_T_TRIALRECORD_BL_IsImp(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string blid = RP.RequestForm["blid"];
            string isimp = RP.RequestForm["isimp"];

            return trialRecord_Biz.Change_T_TRIALRECORD_BL_IsImp(organcode, blid, isimp == "1" ? true : false);
        }

        /// <summary>
        /// dt is passed on as the posted string, with no parsing here.
        /// </summary>
        public string Change_T_TRIALRECORD_BL_Dt(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string blid = RP.RequestForm["blid"];
            string dt = RP.RequestForm["dt"];

            return trialRecord_Biz.Change_T_TRIALRECORD_BL_Dt(organcode, blid, dt);
        }

        public string Del_T_TRIALRECORD_BL(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string blid = RP.RequestForm["blid"];
            bool isOK = false;

            isOK = trialRecord_Biz.Del_T_TRIALRECORD_BL(organcode, blid);

            return JsonGetObject.JsonBoolValue(isOK);
        }

        /// <summary>
        /// Unlike the other handlers, it reads trialrecordid and dt from the query string, not the
        /// posted form.
        /// </summary>
        public string Del_T_TRIALRECORD_BL_ByTime(RequestParams RP)
        {
            string blid = RP.QueryString["trialrecordid"];
            string blTime = RP.QueryString["dt"];
            bool isOK = false;

            isOK = trialRecord_Biz.Del_T_TRIALRECORD_BL(blid, blTime);

            return JsonGetObject.JsonBoolValue(isOK);
        }

        /// <summary>
        /// casecode is passed before keyword, the reverse of the order they are read.
        /// </summary>
        public string SearchTrialRecordBl(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string keyword = RP.RequestForm["keyword"];
            string casecode = RP.RequestForm["casecode"];

            DataSet ds = trialRecord_Biz.SearchTrialRecordBl(organcode, casecode, keyword);

            JsonDataSet json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);
            return json.ToString();
        }

        public string GetTrialRecord_Bl(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string trialrecordid = RP.RequestForm["trialrecordid"];

            DataSet ds = trialRecord_Biz.GetTrialRecord_Bl(organcode, trialrecordid);

            JsonDataSet json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);
            return json.ToString();
        }

        public string GetTrialRecord_BaseInfo(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string trialrecordid = RP.RequestForm["trialrecordid"];

            DataSet ds = trialRecord_Biz.GetTrialRecord_BaseInfo(organcode, trialrecordid);

            JsonDataSet json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);
            return json.ToString();
        }

        /// <summary>
        /// Returns the raw HTML of one of two video pages: TalkingVideo.html when getRecord is
        /// true, ViewVideo.html otherwise. Convert.ToBoolean treats a missing value as false and
        /// throws on text other than true or false. An absent file yields an empty string.
        /// </summary>
        public string GetTrialVideoPage(RequestParams RP)
        {
            bool getRecord = Convert.ToBoolean(RP.RequestForm["getRecord"]);
            string path = string.Empty;
            if (getRecord)
                path = Server.MapPath("BusinessJs/VideoControl/TalkingVideo.html");
            else
                path = Server.MapPath("BusinessJs/VideoControl/ViewVideo.html");

            if (!File.Exists(path))
                return string.Empty;

            FileInfo fil = new FileInfo(path);
            if (fil.Exists)
            {
                // Reads the file into a byte array sized from its length and decodes it as UTF-8.
                FileStream fr = fil.Open(FileMode.Open, FileAccess.Read);
                byte[] bytes = new byte[fr.Length];
                fr.Read(bytes, 0, (int)fr.Length);
                fr.Close();
                return System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds the camera table for a transcript entry. The business layer returns a region
        /// name. When that name is non-empty, the handler logs in to the video service for the
        /// organization, looks up the region by name and adds one row per camera. An empty name or
        /// a failed login leaves the table empty, but the reply still carries its cameraname and
        /// cameraid columns.
        /// </summary>
        public string GetCameraBy_Bl(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            string blid = RP.RequestForm["blid"];
            DataSet ds = new DataSet();
            ds.Tables.Add(new DataTable("camera"));
            ds.Tables["camera"].Columns.Add("cameraname", typeof(string));
            ds.Tables["camera"].Columns.Add("cameraid", typeof(int));
            string param = trialRecord_Biz.GetCameraBy_Bl(organcode, blid);
            if (!string.IsNullOrEmpty(param))//如果不为空
            {
                HkInterFace_Biz hk_0001 = new HkInterFace_Biz();
                Supervision.Biz.HK_ClientService.LoginResult o_result = hk_0001.HK_0001_userLogin(organcode);
                if (o_result.result)
                {
                    // The camera query uses the region's own controlUnitId and regionId, not the
                    // controlUnitId from the login.
                    Supervision.Biz.HK_ClientService.RegionInfoDTO regiondto = hk_0001.HK_0005_getRegionInfoByRegionName(organcode, o_result.sessionId, o_result.controlUnitId, param);
                    //获取的数据为虚拟视频室下的所有摄像机
                    List<Supervision.Biz.HK_ClientService.CameraInfoWithPrivilege> resultObj = hk_0001.HK_0006_getAllCameraInfoByRegion(organcode, o_result.sessionId, regiondto.controlUnitId, regiondto.regionId);
                    foreach (Supervision.Biz.HK_ClientService.CameraInfoWithPrivilege temp in resultObj)
                    {
                        DataRow dr = ds.Tables["camera"].NewRow();
                        dr["cameraname"] = temp.name;
                        dr["cameraid"] = temp.cameraId;
                        ds.Tables["camera"].Rows.Add(dr);
                    }

                }
            }
            JsonDataSet json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);
            return json.ToString();
        }

        /// <summary>
        /// Convert.ToInt64 turns a missing trialrecordid into 0 and throws on non-numeric text.
        /// </summary>
        public string GetImportContent(RequestParams RP)
        {
            return new TrialRecord_Biz().GetImportContent(RP.RequestForm["organcode"], Convert.ToInt64(RP.RequestForm["trialrecordid"]));
        }

        /// <summary>
        /// Stores the posted plain-text and RTF forms of the import content together, converting
        /// trialrecordid as GetImportContent does.
        /// </summary>
        public string Add_BLImport(RequestParams RP)
        {
            return new TrialRecord_Biz().Add_BLImport(RP.RequestForm["organcode"], Convert.ToInt64(RP.RequestForm["trialrecordid"]), RP.RequestForm["textcontent"], RP.RequestForm["rtfcontent"]);
        }

        /// <summary>
        /// Takes the same arguments as Add_BLImport but sends them to the modify call.
        /// </summary>
        public string Mdi_BLImport(RequestParams RP)
        {
            return new TrialRecord_Biz().Mdi_BLImport(RP.RequestForm["organcode"], Convert.ToInt64(RP.RequestForm["trialrecordid"]), RP.RequestForm["textcontent"], RP.RequestForm["rtfcontent"]);
        }

        /// <summary>
        /// Sends the user name from PageBase's lgUserName, URL-encoded, along with isemcee,
        /// organcode and trialrecordid.
        /// </summary>
        public string GetVidioUrl(RequestParams RP)
        {
            return new TrialRecord_Biz().GetVideoUrl(RP.RequestForm["isemcee"], RP.RequestForm["organcode"], Server.UrlEncode(this.lgUserName), RP.RequestForm["trialrecordid"]);
        }

        /// <summary>
        /// Passes trialrecordid through as text and returns the business layer's string unchanged.
        /// </summary>
        public string QuxiaoStatus(RequestParams RP)
        {
            return new TrialRecord_Biz().QuxiaoStatus(RP.RequestForm["trialrecordid"]);
        }

        #endregion

    }
}
