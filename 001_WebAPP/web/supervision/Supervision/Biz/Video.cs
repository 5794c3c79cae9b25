// Trial/interview records and the video platform calls of the case-supervision system (lost with
// Supervision.Biz.Video): T_TRIALRECORD and its transcript entries T_TRIALRECORD_BL; the platform
// is reached through the HK_ClientService client with the HkUser/HkPassword/HkPlatformFile settings.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using Newtonsoft.Json.Linq;
using Supervision.Biz.Common;
using Supervision.Biz.HK_ClientService;
using Supervision.Common.Web;
using Supervision.DataAccess;

namespace Supervision.Biz.Video
{
    /// <summary>
    /// The numeric values are what trialrecordstate holds: the list queries test for 3 (Ended) and
    /// QuxiaoStatus for 1 and 2 (Running, Paused), so renumbering these would change which records
    /// those queries pick.
    /// </summary>
    public enum TrialRecordState { NotStarted = 0, Running = 1, Paused = 2, Ended = 3 }

    /// <summary>
    /// Calls to the video platform: every method makes its own ClientService, and the session id
    /// from HK_0001_userLogin is passed back into the later calls.
    /// </summary>
    public class HkInterFace_Biz
    {
        /// <summary>
        /// A new client is built on each call from a file under the site root, named by the
        /// HkPlatformFile setting; no client is kept between calls.
        /// </summary>
        private static ClientService Client() { return new ClientService(System.Web.Hosting.HostingEnvironment.MapPath("~/" + PublicMethod.AppSetting("HkPlatformFile"))); }

        /// <summary>
        /// Signs in with the account in the HkUser and HkPassword settings, whatever organcode is
        /// given.
        /// </summary>
        public LoginResult HK_0001_userLogin(string organcode) { return Client().userLogin(PublicMethod.AppSetting("HkUser"), PublicMethod.AppSetting("HkPassword")); }
        public CommonResult HK_0002_userOnlineHeartbeat(string sessionId, string organcode) { return Client().userOnlineHeartbeat(sessionId); }
        public RegionInfoDTO[] HK_0004_getRegionInfoByCtrlId(string organcode, string sessionId, int controlUnitId) { return Client().getRegionInfoByCtrlId(sessionId, controlUnitId); }
        public RegionInfoDTO HK_0005_getRegionInfoByRegionName(string organcode, string sessionId, int controlUnitId, string name)
        {
            // Region names are matched exactly (ordinal ==); if no region has the name, First
            // throws InvalidOperationException rather than returning null.
            return Client().getRegionInfoByCtrlId(sessionId, controlUnitId).First(r => r.name == name);
        }
        public List<CameraInfoWithPrivilege> HK_0006_getAllCameraInfoByRegion(string organcode, string sessionId, int controlUnitId, int regionId)
        {
            return Client().getAllCameraInfoByRegion(sessionId, controlUnitId, regionId).ToList();
        }
        public CameraInfoWithPrivilege HK_0011_GetCameraByCameraId(string organcode, string sessionId, int controlUnitId, int cameraId)
        {
            ClientService c = Client();
            // SelectMany is lazy, so regions are queried only until the camera turns up: with
            // regions A, B, C and the camera in B, cameras are fetched for A and B only. A missing
            // camera id throws InvalidOperationException after every region has been read.
            return c.getRegionInfoByCtrlId(sessionId, controlUnitId).SelectMany(r => c.getAllCameraInfoByRegion(sessionId, controlUnitId, r.regionId)).First(x => x.cameraId == cameraId);
        }
        private static string CameraXml(CameraInfoWithPrivilege c)
        {
            // Only the name goes through SecurityElement.Escape, so a name such as "A&B" is
            // written as "A&amp;B"; id, ip, port and channel are inserted as they are.
            return "<Camera id=\"" + c.cameraId + "\" name=\"" + SecurityElement.Escape(c.name) + "\" ip=\"" + c.ip + "\" port=\"" + c.port + "\" channel=\"" + c.channel + "\"/>";
        }
        /// <summary>The parameters of the preview control for one camera.</summary>
        public string HK_0010_GetXmlParamentByCamera(string organcode, string sessionId, int controlUnitId, CameraInfoWithPrivilege camera)
        {
            return "<Preview sessionId=\"" + sessionId + "\" controlUnitId=\"" + controlUnitId + "\">" + CameraXml(camera) + "</Preview>";
        }
        /// <summary>The parameters of the playback control for one camera in one window.</summary>
        public string HK_0013_GetXmlParamentByCamera(string organcode, long windowid, string sessionId, int controlUnitId, int ipType, int cameraId)
        {
            // The camera is found again by id through HK_0011_GetCameraByCameraId, which scans
            // regions on the platform before any XML is built.
            return "<PlayBack windowId=\"" + windowid + "\" sessionId=\"" + sessionId + "\" ipType=\"" + ipType + "\">" + CameraXml(HK_0011_GetCameraByCameraId(organcode, sessionId, controlUnitId, cameraId)) + "</PlayBack>";
        }
    }

    /// <summary>
    /// Trial records and their transcript entries in the local database. Every query is limited to
    /// the caller's organcode, and the write methods return small JSON-like strings for the pages.
    /// </summary>
    public class TrialRecord_Biz
    {
        /// <summary>
        /// The order is the contract: Args pairs values with these fields by index, and both the
        /// insert and update column lists come from this array, so callers must pass the 16 values
        /// in exactly this order.
        /// </summary>
        private static readonly string[] Fields = { "trialrecordname", "trialrecordstate", "casecode", "bsperson", "zsperson", "sxperson", "roomaddress", "zsuserid", "camarainfo",
            "bspersonsex", "bspersonage", "bspersonclan", "bspersonentjob", "bspersonaddress", "bspersonlink", "trialrecordtype" };

        /// <summary>
        /// Each call opens a fresh DBFactory that is disposed after the fill; the table argument
        /// names the DataTable inside the returned DataSet.
        /// </summary>
        private static DataSet Load(string table, string sql, params object[] args)
        {
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local) db.LoadDataSet(sql, ds, table, args);
            return ds;
        }
        /// <summary>
        /// Returns the number of rows affected, which the callers turn into success when it is
        /// above zero.
        /// </summary>
        private static int Exec(string sql, params object[] args) { using (DBFactory db = DBFactory.Local) return db.ExecuteNonQuery(sql, args); }
        private static string Ok(bool ok) { return ok ? "{success:true}" : "{success:false}"; }
        /// <summary>
        /// Builds name/value pairs, such as "casecode", value, for each field. Only
        /// trialrecordstate is converted: "" or null gives 0 and "2" gives 2, while text that is
        /// not a number throws. A values array shorter than 16 throws IndexOutOfRangeException.
        /// </summary>
        private static object[] Args(string[] values) { return Fields.SelectMany((f, i) => new object[] { f, f == "trialrecordstate" ? (object)(string.IsNullOrEmpty(values[i]) ? 0 : Convert.ToInt32(values[i])) : values[i] }).ToArray(); }

        public DataSet GetCaseInfo(string organcode, string userid, string query)
        {
            // The query is wrapped in % on both sides and matched against name or code, so an
            // empty query lists every case of the organ's units.
            return Load("t_case", "select c.id, c.casecode, c.casename from t_case c join t_unit u on u.unitid=c.unitid where u.organcode=:o and (c.casename like :q or c.casecode like :q) order by c.id", "o", organcode, "q", "%" + query + "%");
        }

        public string Add_T_TRIALRECORD(string organcode, params string[] values)
        {
            using (DBFactory db = DBFactory.Local)
            {
                // The id and the insert use the same DBFactory, so both run on one connection.
                string id = BizEntity.NewId(db);
                db.ExecuteNonQuery("insert into T_TRIALRECORD (trialrecordid, organcode, trialrecordtime, " + string.Join(",", Fields) + ") values (:id, :o, :t, " + string.Join(",", Fields.Select(f => ":" + f)) + ")",
                    new object[] { "id", id, "o", organcode, "t", DateTime.Now }.Concat(Args(values)).ToArray());
                return "{success:true,trialrecordid:'" + id + "'}";
            }
        }

        public string Modi_T_TRIALRECORD(string organcode, string trialrecordid, string trialrecordname, string trialrecordstate, string trialrecordtime, params string[] rest)
        {
            // The name and state parameters are placed first, so rest must hold the other 14
            // fields in Fields order, starting from casecode.
            string[] values = new[] { trialrecordname, trialrecordstate }.Concat(rest).ToArray();
            // An empty trialrecordtime stamps the server's current time; any other value is passed
            // to the database as the string given.
            return Ok(Exec("update T_TRIALRECORD set trialrecordtime=:t, " + string.Join(",", Fields.Select(f => f + "=:" + f)) + " where trialrecordid=:id and organcode=:o",
                new object[] { "t", string.IsNullOrEmpty(trialrecordtime) ? (object)DateTime.Now : trialrecordtime, "id", trialrecordid, "o", organcode }.Concat(Args(values)).ToArray()) > 0);
        }

        public bool Del_T_TRIALRECORD(string organcode, string trialrecordid)
        {
            // The transcript entries are deleted first. The result reports only the record row, so
            // an id with no record gives false even when entries were removed.
            Exec("delete from T_TRIALRECORD_BL where trialrecordid=:id and organcode=:o", "id", trialrecordid, "o", organcode);
            return Exec("delete from T_TRIALRECORD where trialrecordid=:id and organcode=:o", "id", trialrecordid, "o", organcode) > 0;
        }

        private static DataSet List(string organcode, string userid, string stateCondition)
        {
            // An empty userid is bound as null, so ":u is null" is true and records of every host
            // are listed; otherwise only the records whose zsuserid matches. Newest records come
            // first.
            return Load("T_TRIALRECORD", "select * from T_TRIALRECORD where organcode=:o and (:u is null or zsuserid=:u)" + stateCondition + " order by trialrecordtime desc", "o", organcode, "u", string.IsNullOrEmpty(userid) ? null : userid);
        }
        /// <summary>
        /// State 3 is Ended, so this lists records not started, running or paused.
        /// </summary>
        public DataSet GetTrialRecordList(string organcode, string userid) { return List(organcode, userid, " and trialrecordstate<>3"); }
        public DataSet GetEndTrialRecordList(string organcode, string userid) { return List(organcode, userid, " and trialrecordstate=3"); }
        public DataSet GetTrialRecordListAll(string organcode, string userid) { return List(organcode, userid, ""); }

        public bool Change_TRIALRECORD_State(string organcode, string trialrecordid, TrialRecordState state)
        {
            return Exec("update T_TRIALRECORD set trialrecordstate=:s where trialrecordid=:id and organcode=:o", "s", (int)state, "id", trialrecordid, "o", organcode) > 0;
        }

        /// <summary>Transcript entries written after lasttime (all when empty).</summary>
        public DataSet GetTrialRecord_BL_List(string organcode, string trialrecordid, string lasttime)
        {
            // The comparison is strict, so an entry stamped exactly at lasttime is not returned
            // again. With no lasttime the floor "1900-01-01" is used and every entry comes back in
            // time order, with blid breaking ties.
            return Load("T_TRIALRECORD_BL", "select * from T_TRIALRECORD_BL where organcode=:o and trialrecordid=:id and bltime>:t order by bltime, blid",
                "o", organcode, "id", trialrecordid, "t", string.IsNullOrEmpty(lasttime) ? "1900-01-01" : lasttime);
        }

        public string Add_T_TRIALRECORD_BL(string organcode, string trialrecordid, string bltype, string blcontent, bool isimp, string reflection, string clerk, string mainchief)
        {
            using (DBFactory db = DBFactory.Local)
            {
                string id = BizEntity.NewId(db);
                // isimp is stored as 1 or 0, and bltime is the server's time when the entry is
                // written.
                db.ExecuteNonQuery("insert into T_TRIALRECORD_BL (blid, organcode, trialrecordid, bltype, blcontent, isimp, reflection, clerk, mainchief, bltime) values (:b, :o, :id, :ty, :c, :imp, :r, :cl, :m, :t)",
                    "b", id, "o", organcode, "id", trialrecordid, "ty", bltype, "c", blcontent, "imp", isimp ? 1 : 0, "r", reflection, "cl", clerk, "m", mainchief, "t", DateTime.Now);
                return "{success:true,blid:'" + id + "'}";
            }
        }

        public string Modi_T_TRIALRECORD_BL(string organcode, string blid, string trialrecordid, string bltype, string blcontent, bool isimp, string reflection, string clerk, string mainchief)
        {
            // All three of blid, trialrecordid and organcode must match. bltime is not changed
            // here; Change_T_TRIALRECORD_BL_Dt sets it.
            return Ok(Exec("update T_TRIALRECORD_BL set bltype=:ty, blcontent=:c, isimp=:imp, reflection=:r, clerk=:cl, mainchief=:m where blid=:b and trialrecordid=:id and organcode=:o",
                "ty", bltype, "c", blcontent, "imp", isimp ? 1 : 0, "r", reflection, "cl", clerk, "m", mainchief, "b", blid, "id", trialrecordid, "o", organcode) > 0);
        }

        public string Change_T_TRIALRECORD_BL_IsImp(string organcode, string blid, bool isimp)
        {
            return Ok(Exec("update T_TRIALRECORD_BL set isimp=:imp where blid=:b and organcode=:o", "imp", isimp ? 1 : 0, "b", blid, "o", organcode) > 0);
        }

        public string Change_T_TRIALRECORD_BL_Dt(string organcode, string blid, string dt)
        {
            return Ok(Exec("update T_TRIALRECORD_BL set bltime=:t where blid=:b and organcode=:o", "t", dt, "b", blid, "o", organcode) > 0);
        }

        public bool Del_T_TRIALRECORD_BL(string organcode, string blid)
        {
            return Exec("delete from T_TRIALRECORD_BL where blid=:b and organcode=:o", "b", blid, "o", organcode) > 0;
        }

        public DataSet SearchTrialRecordBl(string organcode, string casecode, string keyword)
        {
            // Entries are found through their record's casecode. The keyword gets % on both sides,
            // so an empty keyword matches every entry of the case whose content is not null.
            return Load("T_TRIALRECORD_BL", "select b.*, t.trialrecordname from T_TRIALRECORD_BL b join T_TRIALRECORD t on t.trialrecordid=b.trialrecordid where b.organcode=:o and t.casecode=:c and b.blcontent like :k order by b.bltime",
                "o", organcode, "c", casecode, "k", "%" + keyword + "%");
        }

        /// <summary>
        /// A null lasttime gives the full transcript.
        /// </summary>
        public DataSet GetTrialRecord_Bl(string organcode, string trialrecordid) { return GetTrialRecord_BL_List(organcode, trialrecordid, null); }

        public DataSet GetTrialRecord_BaseInfo(string organcode, string trialrecordid)
        {
            return Load("T_TRIALRECORD", "select * from T_TRIALRECORD where trialrecordid=:id and organcode=:o", "id", trialrecordid, "o", organcode);
        }

        /// <summary>The room (platform region) of the record an entry belongs to.</summary>
        public string GetCameraBy_Bl(string organcode, string blid)
        {
            // ExecuteScalar gives null when no row matches, and Convert.ToString turns that, or a
            // DBNull value, into "".
            using (DBFactory db = DBFactory.Local)
                return Convert.ToString(db.ExecuteScalar("select t.roomaddress from T_TRIALRECORD t join T_TRIALRECORD_BL b on b.trialrecordid=t.trialrecordid where b.blid=:b and b.organcode=:o", "b", blid, "o", organcode));
        }

        public string GetImportContent(string organcode, long trialrecordid)
        {
            DataTable dt = Load("T_TRIALRECORD", "select importtext, importrtf from T_TRIALRECORD where trialrecordid=:id and organcode=:o", "id", trialrecordid, "o", organcode).Tables[0];
            // Column 0 is importtext and column 1 is importrtf; null values become "". JObject
            // escapes the content for JSON.
            return dt.Rows.Count == 0 ? "{success:false}" : new JObject { ["success"] = true, ["textcontent"] = Convert.ToString(dt.Rows[0][0]), ["rtfcontent"] = Convert.ToString(dt.Rows[0][1]) }.ToString(Newtonsoft.Json.Formatting.None);
        }

        public string Add_BLImport(string organcode, long trialrecordid, string textcontent, string rtfcontent)
        {
            // The "importtext is null" condition lets this succeed only for the first import;
            // after that it returns {success:false} and Mdi_BLImport must be used to overwrite.
            return Ok(Exec("update T_TRIALRECORD set importtext=:t, importrtf=:r where trialrecordid=:id and organcode=:o and importtext is null", "t", textcontent, "r", rtfcontent, "id", trialrecordid, "o", organcode) > 0);
        }

        public string Mdi_BLImport(string organcode, long trialrecordid, string textcontent, string rtfcontent)
        {
            return Ok(Exec("update T_TRIALRECORD set importtext=:t, importrtf=:r where trialrecordid=:id and organcode=:o", "t", textcontent, "r", rtfcontent, "id", trialrecordid, "o", organcode) > 0);
        }

        /// <summary>The video page for the record: the talking page for its host, the viewing page for others.</summary>
        public string GetVideoUrl(string isemcee, string organcode, string username, string trialrecordid)
        {
            // Only "1" or "true", matched case-sensitively, selects the talking page. Organcode
            // and trialrecordid are URL-escaped, with null treated as "".
            return (isemcee == "1" || isemcee == "true" ? "BusinessJs/VideoControl/TalkingVideo.html" : "BusinessJs/VideoControl/ViewVideo.html")
                + "?organcode=" + Uri.EscapeDataString(organcode ?? "") + "&user=" + username + "&trialrecordid=" + Uri.EscapeDataString(trialrecordid ?? "");
        }

        /// <summary>Cancels a started record: it goes back to not started.</summary>
        public string QuxiaoStatus(string trialrecordid)
        {
            // Only records in state 1 or 2 are reset. One that was never started, one already
            // ended, or an unknown id gives {success:false}.
            return Ok(Exec("update T_TRIALRECORD set trialrecordstate=0 where trialrecordid=:id and trialrecordstate in (1,2)", "id", trialrecordid) > 0);
        }
    }
}
