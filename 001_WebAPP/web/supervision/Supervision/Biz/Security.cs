// Sign-in, rights, desktop and common-phrase logic of the case-supervision system (lost with
// Supervision.Biz.Security / .Desktop / .Common). Users, units, menus and rights live in the
// t_user, t_unit, t_depart, T_Menu and t_userright tables.
using System;
using System.Data;
using System.Web;
using Newtonsoft.Json.Linq;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.DataAccess;
using WebApp;

namespace Supervision.Biz.Common
{
    /// <summary>
    /// Handles sign-in, passwords, menu rights, desktop shortcuts, tasks, calendar notes and common
    /// phrases, each by SQL through DBFactory.Local with one connection per call. ValidateUser
    /// checks the MD5 of the password and any registered iKey serial, then writes the UnitID,
    /// DeptID and UserCode cookies. Calls such as ShortCut read those cookies back through
    /// RequestParams.Cookie. Results come back as DataSets, as JSON built with JObject or
    /// JsonDataSet, or as hand-written literal strings. The three empty DataSet subclasses act as
    /// distinct return types, for example DataSetCase in the case list methods.
    /// </summary>
    public class DataSetCase : DataSet { }
    public class DataSetClueReg : DataSet { }
    public class DataSetUnit : DataSet { }

    public static class SystemInfo
    {
        /// <summary>
        /// Returns the departments of one unit ordered by departid. ClueRegDone.GetVerifyDepart
        /// turns them into a tree.
        /// </summary>
        public static DataSet GetDeparts(string unitId)
        {
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local)
                db.LoadDataSet("select departid, name from t_depart where unitid=:u order by departid", ds, "t_depart", "u", unitId);
            return ds;
        }
    }

    public class CustomaryWords
    {
        public string GetWords()
        {
            var ds = new DataSet();
            // Every phrase is loaded in alphabetical order and converted to JSON through
            // JsonDataSet.
            using (DBFactory db = DBFactory.Local) db.LoadDataSet("select words from t_customarywords order by words", ds, "t_customarywords");
            var jds = new JsonDataSet();
            jds.JsonDataSetCopyDataSet(ds);
            return jds.ToString();
        }
        public void AddWord(string words)
        {
            // Checking the count first keeps phrases unique, so adding a phrase that is already
            // stored changes nothing.
            using (DBFactory db = DBFactory.Local)
                if (Convert.ToInt32(db.ExecuteScalar("select count(*) from t_customarywords where words=:w", "w", words)) == 0)
                    db.ExecuteNonQuery("insert into t_customarywords (words) values (:w)", "w", words);
        }
        public void DeleteWord(string words)
        {
            // Deletes by exact text, so a phrase that is not stored affects no rows.
            using (DBFactory db = DBFactory.Local) db.ExecuteNonQuery("delete from t_customarywords where words=:w", "w", words);
        }
    }
}

namespace Supervision.Biz.Security
{
    public class Login
    {
        /// <summary>
        /// Returns the user row with unit and department names, or null when no row matches. The
        /// inner join to t_unit hides users whose unit has no row, while the left join lets
        /// departname be null. A null userid is queried as "".
        /// </summary>
        private static DataRow User(DBFactory db, string userid)
        {
            DataTable dt = db.Query("select u.*, d.name departname, n.name organname, n.name1 organname1, n.name2 organname2, n.organcode, n.area, n.casealiasword" +
                " from t_user u join t_unit n on n.unitid=u.unitid left join t_depart d on d.departid=u.departid where u.userid=:u", "u", userid ?? "");
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        private static void SetCookie(EnumCookiesName name, object value)
        {
            // The value is URL-encoded so that spaces and non-ASCII text fit in the cookie header.
            // The cookie name is the enum member's name, such as "UnitID".
            HttpContext.Current.Response.Cookies.Add(new HttpCookie(name.ToString(), HttpUtility.UrlEncode(Convert.ToString(value))));
        }

        /// <summary>Checks user, password and (when the user has one) the iKey serial; on success also sets the UnitID, DeptID and UserCode cookies.</summary>
        public JObject ValidateUser(string userid, string psd, string ikeysn)
        {
            using (DBFactory db = DBFactory.Local)
            {
                DataRow u = User(db, userid);
                // An unknown user and a wrong password return the same message. The stored value
                // is compared with the MD5 of the input, with null taken as "".
                if (u == null || Convert.ToString(u["password"]) != WebApp.Common.CommonUtil.MD5(psd ?? ""))
                    return new JObject { ["success"] = false, ["msg"] = "用户名或密码错误" };
                // The serial is checked only when the user has a non-empty one on record. A user
                // without one passes with any ikeysn.
                if (Convert.ToString(u["ikeysn"]) != "" && Convert.ToString(u["ikeysn"]) != ikeysn)
                    return new JObject { ["success"] = false, ["msg"] = "iKey与用户不符" };
                // Cookies are written only inside an HTTP request. Outside one, the result is
                // still returned.
                if (HttpContext.Current != null)
                {
                    SetCookie(EnumCookiesName.UnitID, u["unitid"]);
                    SetCookie(EnumCookiesName.DeptID, u["departid"]);
                    SetCookie(EnumCookiesName.UserCode, u["usercode"]);
                }
                // The success object carries unit, department and display names but not the
                // password or the iKey serial.
                return new JObject
                {
                    ["success"] = true, ["OrganCode"] = Convert.ToString(u["organcode"]), ["OrganName"] = Convert.ToString(u["organname"]),
                    ["OrganName1"] = Convert.ToString(u["organname1"]), ["OrganName2"] = Convert.ToString(u["organname2"]), ["Area"] = Convert.ToString(u["area"]),
                    ["DepartID"] = Convert.ToString(u["departid"]), ["DepartName"] = Convert.ToString(u["departname"]), ["CaseAliasWord"] = Convert.ToString(u["casealiasword"]),
                    ["username"] = Convert.ToString(u["username"])
                };
            }
        }

        /// <summary>
        /// Looks up a user by iKey alone. It fails if the user is unknown, has no serial on record,
        /// or has a different serial. Unlike ValidateUser, it checks no password and sets no
        /// cookies.
        /// </summary>
        public string GetUserInfoByKeyInfo(string userid, string ikeysn)
        {
            using (DBFactory db = DBFactory.Local)
            {
                DataRow u = User(db, userid);
                if (u == null || Convert.ToString(u["ikeysn"]) == "" || Convert.ToString(u["ikeysn"]) != ikeysn)
                    return "{success:false,msg:'iKey未登记'}";
                return new JObject { ["success"] = true, ["userid"] = Convert.ToString(u["userid"]), ["username"] = Convert.ToString(u["username"]) }.ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        public string UpdatePsd(string userid, string oldpsd, string newpsd)
        {
            using (DBFactory db = DBFactory.Local)
            {
                // userid, old password and new password are checked in one statement. A wrong old
                // password matches no row, so nothing changes and the failure text is returned.
                // userid arrives URL-encoded and is decoded first.
                int n = db.ExecuteNonQuery("update t_user set password=:np where userid=:u and password=:op",
                    "np", WebApp.Common.CommonUtil.MD5(newpsd ?? ""), "u", HttpUtility.UrlDecode(userid), "op", WebApp.Common.CommonUtil.MD5(oldpsd ?? ""));
                return n > 0 ? "{success:true}" : "{success:false,msg:'原密码错误'}";
            }
        }

        /// <summary>The wanted account name, or the first free one made from it with a number.</summary>
        public string GetNewUserid(string userid)
        {
            using (DBFactory db = DBFactory.Local)
            {
                string id = userid;
                // Tries userid, then userid1, userid2 and so on until no row has that id. If "li"
                // and "li1" exist, the result is "li2". Each try is one query.
                for (int i = 1; Convert.ToInt32(db.ExecuteScalar("select count(*) from t_user where userid=:u", "u", id)) > 0; i++) id = userid + i;
                return new JObject { ["success"] = true, ["userid"] = id }.ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        /// <summary>The menus the user has rights to, table T_Menu.</summary>
        public DataSet GetUserSysMenu(string usercode)
        {
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local)
                db.LoadDataSet("select m.* from T_Menu m where m.sID in (select menuid from t_userright where usercode=:u) order by m.sID", ds, "T_Menu", "u", usercode);
            return ds;
        }
    }

    public class UserRight
    {
        public DataSet GetMenu()
        {
            var ds = new DataSet();
            // Returns every menu ordered by sID with no rights filter. GetUserSysMenu is the
            // per-user form.
            using (DBFactory db = DBFactory.Local) db.LoadDataSet("select * from T_Menu order by sID", ds, "T_Menu");
            return ds;
        }
    }

    public class SecrityInterface
    {
        /// <summary>Who is calling from where, now.</summary>
        public string GetAccessInfo()
        {
            // This needs a current HTTP request. A missing userid cookie gives "". time is the
            // server's local clock.
            HttpRequest r = HttpContext.Current.Request;
            HttpCookie u = r.Cookies["userid"];
            return new JObject { ["success"] = true, ["ip"] = r.UserHostAddress, ["userid"] = u == null ? "" : HttpUtility.UrlDecode(u.Value), ["time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["agent"] = r.UserAgent ?? "" }
                .ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}

namespace Supervision.Biz.Desktop
{
    internal static class Out
    {
        /// <summary>
        /// These helpers convert, load and execute for the desktop classes, and each opens and
        /// disposes its own connection.
        /// </summary>
        public static string Json(DataSet ds) { var j = new JsonDataSet(); j.JsonDataSetCopyDataSet(ds); return j.ToString(); }
        public static DataSet Load(string sql, string table, params object[] args)
        {
            var ds = new DataSet();
            using (DBFactory db = DBFactory.Local) db.LoadDataSet(sql, ds, table, args);
            return ds;
        }
        /// <summary>
        /// Returns the number of affected rows, which the callers turn into success flags.
        /// </summary>
        public static int Exec(string sql, params object[] args) { using (DBFactory db = DBFactory.Local) return db.ExecuteNonQuery(sql, args); }
    }

    public class ShortCut
    {
        public string GetShortCut(RequestParams RP)
        {
            // The user comes from the UserCode cookie. A shortcut whose menu id has no T_Menu row
            // drops out of the join.
            return Out.Json(Out.Load("select s.menuid, m.sName, m.sClassName from t_shortcut s join T_Menu m on m.sID=s.menuid where s.usercode=:u order by s.menuid", "t_shortcut", "u", RP.Cookie(EnumCookiesName.UserCode)));
        }
        /// <summary>Replaces the user's shortcuts with the comma-separated menu ids of "menuids".</summary>
        public string SaveShortCut(RequestParams RP)
        {
            string user = RP.Cookie(EnumCookiesName.UserCode);
            // Deleting, then inserting replaces the whole set. A missing or empty menuids leaves
            // the user with no shortcuts, and "3,,7" inserts menus 3 and 7 because the empty entry
            // is removed.
            Out.Exec("delete from t_shortcut where usercode=:u", "u", user);
            foreach (string m in (RP["menuids"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                Out.Exec("insert into t_shortcut (usercode, menuid) values (:u, :m)", "u", user, "m", m);
            return "{success:true}";
        }
    }

    public class Task
    {
        public string GetTaskLists(string usercode)
        {
            // Tasks come newest first by createtime.
            return Out.Json(Out.Load("select code, title, classname, bizid, createtime from t_task where usercode=:u order by createtime desc", "t_task", "u", usercode));
        }
        public void DeleteTask(string code) { Out.Exec("delete from t_task where code=:c", "c", code); }
    }

    public class CaseProgress
    {
        /// <summary>The cases of the user's unit and the step each is at.</summary>
        public string GetProgress(string usercode)
        {
            // The user's unitid is reached through t_user, so an unknown usercode gives no rows.
            return Out.Json(Out.Load("select c.id, c.title, c.flowstate from t_case c join t_user u on u.unitid=c.unitid where u.usercode=:u order by c.id", "t_case", "u", usercode));
        }
    }

    public class NoteCalendar
    {
        public string Add_Calendar(string organcode, string userid, string content, string notedate, string notetime, int isalert, int ispublic)
        {
            using (DBFactory db = DBFactory.Local)
            {
                // The new id is made by BizEntity.NewId on the same connection as the insert and
                // is returned in the result.
                string id = Supervision.Biz.Common.BizEntity.NewId(db);
                db.ExecuteNonQuery("insert into t_notecalendar (noteid, organcode, userid, content, notedate, notetime, isalert, ispublic) values (:id, :o, :u, :c, :d, :t, :a, :p)",
                    "id", id, "o", organcode, "u", userid, "c", content, "d", notedate, "t", notetime, "a", isalert, "p", ispublic);
                return "{success:true,noteid:'" + id + "'}";
            }
        }
        public string Edit_Calendar(string organcode, string userid, string content, string notedate, string notetime, int isalert, int ispublic, string noteid)
        {
            // The where clause also requires organcode and userid. A note of another user or unit
            // matches no row and returns success false.
            int n = Out.Exec("update t_notecalendar set content=:c, notedate=:d, notetime=:t, isalert=:a, ispublic=:p where noteid=:id and organcode=:o and userid=:u",
                "c", content, "d", notedate, "t", notetime, "a", isalert, "p", ispublic, "id", noteid, "o", organcode, "u", userid);
            return n > 0 ? "{success:true}" : "{success:false}";
        }
        /// <summary>The user's own notes of that day and the public ones of the unit.</summary>
        public DataSet Get_Calendar(string organcode, string notedate, string userid)
        {
            // notedate must match exactly, so only one day is returned.
            return Out.Load("select * from t_notecalendar where organcode=:o and notedate=:d and (userid=:u or ispublic=1) order by notetime", "t_notecalendar", "o", organcode, "d", notedate, "u", userid);
        }
        /// <summary>Puts the note off by three days.</summary>
        public string Update_Calendar(string organcode, string noteid)
        {
            // The database's DATE_ADD moves the stored date forward by three days, for example
            // from day 10 to day 13. Only a note of the given organcode is moved.
            int n = Out.Exec("update t_notecalendar set notedate=DATE_ADD(notedate, INTERVAL 3 DAY) where noteid=:id and organcode=:o", "id", noteid, "o", organcode);
            return n > 0 ? "{success:true}" : "{success:false}";
        }
    }
}
