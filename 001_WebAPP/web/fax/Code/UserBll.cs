// Fax.BLL, sign-in, menus, home page and extensions (missing from the first commit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Fax.Model;
using Fax.SQLServerDAL;

namespace Fax.BLL
{
    public class User_LoginBl
    {
        /// <summary>
        /// The aliases give the casing of the Fax_LoginInf properties. A user with CompID 0 is
        /// itself the company, so the company row is looked up by its own SeqNo.
        /// </summary>
        const string LoginSql = "SELECT u.SeqNo AS Seqno, u.CompID, u.UserType, u.UserAccount AS Useraccount, u.UserPassword AS Userpassword,"
            + " u.LineNum AS Linenum, u.Extension, u.AreaCode AS Areacode, u.BeginDate AS Begindate, u.EndDate AS Enddate, u.IAppCode AS Iappcode,"
            + " u.ServicePath AS Servicepath, u.ParentServiceID AS Parentserviceid, c.CompanyNo AS Companyno, c.CompanyName, u.Theme"
            + " FROM IB_SerUser u LEFT JOIN IB_Company c ON c.CompID = CASE WHEN u.CompID = 0 THEN u.SeqNo ELSE u.CompID END WHERE u.SeqNo=@p0";

        public Fax_LoginInf GetLogin_InfoBySeqNo(int seqNo)
        {
            // null when no user has that SeqNo. Company fields that the left join leaves null
            // become "".
            Fax_LoginInf inf = DbHelperSQL.First<Fax_LoginInf>(LoginSql, seqNo);
            if (inf != null && inf.CompanyName == null) inf.CompanyName = "";
            if (inf != null && inf.Companyno == null) inf.Companyno = "";
            return inf;
        }

        /// <summary>Accounts of a user for a device type (accountType 0: all): the list, and the sums of amount and frozen/credit amount (1/10000 yuan).</summary>
        public IList<IB_AccountInfo> Get_IB_Account_Model(int seqNo, int deviceType, int accountType, int state, out long amount, out long freezeAmount)
        {
            amount = 0;
            freezeAmount = 0;
            IList<IB_AccountInfo> list = new List<IB_AccountInfo>();
            // accountType 0 makes @p2=0 true, so all account types of the device are matched.
            foreach (DataRow r in DbHelperSQL.Table("SELECT * FROM IB_Account WHERE SeqNo=@p0 AND DeviceType=@p1 AND (@p2=0 OR AccountType=@p2)",
                seqNo, deviceType, accountType).Rows)
            {
                IB_AccountInfo a = DbHelperSQL.ToModel<IB_AccountInfo>(r);
                amount += a.Amount;
                freezeAmount += a.FreezeAmount;
                list.Add(a);
            }
            // null rather than an empty list when the user has no matching account; the extension
            // method relies on this to return -1.
            return list.Count == 0 ? null : list;
        }

        /// <summary>Standard fee of a fee type (1/10000 yuan per page).</summary>
        public long GetStandardFee(int seqNo, int feeType)
        {
            // 0 when the fee type has no row.
            return Convert.ToInt64(DbHelperSQL.Scalar("SELECT Fee FROM Sys_Fee WHERE FeeType=@p0", feeType) ?? 0L);
        }
    }

    public static class User_LoginBlExtensions
    {
        /// <summary>The older call form: the sums by ref, 0 when the user has an account, else -1.</summary>
        public static int Get_IB_Account_Model(this User_LoginBl bl, int seqNo, int deviceType, int accountType, int state, ref long amount, ref long freezeAmount)
        {
            return bl.Get_IB_Account_Model(seqNo, deviceType, accountType, state, out amount, out freezeAmount) == null ? -1 : 0;
        }
    }

    public class User_GetMenu
    {
        /// <summary>The menu of a user type under the longest service path that starts the user's one.</summary>
        public Sys_Common_MenuInf GetTreeList(string servicePath, int userType)
        {
            // A row matches when its ServicePath is a prefix of the user's path, and the longest
            // one wins. For example, for "1-20-301" with menus under "1" and "1-20", the "1-20"
            // menu is chosen. A blank menu is returned, never null.
            return DbHelperSQL.First<Sys_Common_MenuInf>("SELECT MenuName, ExField1 FROM Sys_Common_Menu WHERE UserType=@p1 AND @p0 LIKE CONCAT(ServicePath,'%')"
                + " ORDER BY LENGTH(ServicePath) DESC LIMIT 1", servicePath, userType) ?? new Sys_Common_MenuInf { MenuName = "", ExField1 = "" };
        }

        public string GetLoginDemain(int domainType, string postfix)
        {
            // "" when no domain of that type exists.
            return Convert.ToString(DbHelperSQL.Scalar("SELECT Url FROM Sys_Login_Domain WHERE DomainType=@p0", domainType) ?? "");
        }
    }

    public class Fax_HomeBll
    {
        public DataSet get_Notice(int serviceID, int top)
        {
            // Notices with ServiceID 0 go to every service, shown with the service's own notices,
            // newest first, at most top rows.
            return DbHelperSQL.Query("SELECT Title, Content, Foot FROM Sys_Notice WHERE ServiceID IN (0,@p0) ORDER BY CrDate DESC LIMIT @p1", serviceID, top);
        }
    }

    /// <summary>The session helpers the left menu reaches through Fax.BLL.</summary>
    public static class SessionInfo
    {
        /// <summary>
        /// Forwards to the global SessionInfo, whose name this class repeats inside Fax.BLL.
        /// </summary>
        public static string getAppCode() { return global::SessionInfo.getAppCode(); }

        public static int getSeqNo() { return global::SessionInfo.getSeqNo(); }
    }

    public class ExtensionUser
    {
        public Fax_ParameterInf get_Fax_Parameter_Model(int seqNo)
        {
            // Never null: a user without parameters gets a new object with only SeqNo set.
            return DbHelperSQL.First<Fax_ParameterInf>("SELECT * FROM Fax_Parameter WHERE SeqNo=@p0", seqNo) ?? new Fax_ParameterInf { SeqNo = seqNo };
        }

        /// <summary>Extensions of a fax line (state 1: open ones).</summary>
        public DataSet GetExtensionList(string lineNum, int pageSize, int pageIndex, int state, out int total)
        {
            // UserType 4 is the type Fax_Extension_Register gives extensions, and the account
            // joined is the one it creates (device 50, type 1). Amount shows 0 when the account is
            // missing.
            return DbHelperSQL.Page("SELECT u.SeqNo, u.Extension, u.UserAccount, u.UserName, u.BeginDate, u.EndDate, IFNULL(a.Amount,0) AS Amount",
                "FROM IB_SerUser u LEFT JOIN IB_Account a ON a.SeqNo=u.SeqNo AND a.DeviceType=50 AND a.AccountType=1 WHERE u.UserType=4 AND u.LineNum=@p0 AND u.State=@p1",
                "u.Extension", pageSize, pageIndex, out total, lineNum, state);
        }

        /// <summary>One extension of the company, columns in the order the edit page reads them.</summary>
        public DataSet GetExtensionModel(int seqNo, int compID)
        {
            return DbHelperSQL.Query("SELECT u.Extension, u.UserAccount, u.UserName, u.UserPassword, i.IdentityCard, i.Address, i.PostCode, i.Mobile,"
                + " i.HomePhone, i.JobPhone, i.Sex, i.Fax, i.Email, i.Remark FROM IB_SerUser u LEFT JOIN IB_SerUserInfo i ON i.SeqNo=u.SeqNo WHERE u.SeqNo=@p0 AND u.CompID=@p1", seqNo, compID);
        }

        /// <summary>Opens an extension under the operator's company: user, details, fax number and account. retCode 1 = done.</summary>
        public void Fax_Extension_Register(Hashtable p, out int retCode, out string err)
        {
            retCode = 0;
            err = "";
            try
            {
                int compID = Convert.ToInt32(p["CompID"]);
                // The company is itself a user row, looked up by SeqNo; its line, area, end date,
                // app code and paths are copied to the new extension.
                DataTable comp = DbHelperSQL.Table("SELECT * FROM IB_SerUser WHERE SeqNo=@p0", compID);
                if (comp.Rows.Count == 0) { err = "no company " + compID; return; }
                DataRow c = comp.Rows[0];
                // The account must be new everywhere, and the extension must be new on the
                // company's line.
                if (Get_IB_SerUser_Exists((string)p["UserAccount"]) > 0 || Get_Fax_UserFaxNumber_Exists(c["LineNum"].ToString(), (string)p["Extension"]) > 0)
                { err = "account or extension exists"; return; }
                // ServicePath becomes the company's path, "-", compID, "-", extension. For
                // example, "1-5" with company 20 and extension "301" gives "1-5-20-301". State 1
                // makes the extension open.
                DbHelperSQL.Execute("INSERT INTO IB_SerUser (CompID,UserType,UserAccount,UserName,UserPassword,LineNum,Extension,AreaCode,BeginDate,EndDate,IAppCode,ServicePath,ParentServiceID,Theme,State,LastModifyedTime)"
                    + " VALUES (@p0,4,@p1,@p2,@p3,@p4,@p5,@p6,NOW(),@p7,@p8,@p9,@p10,0,1,NOW())",
                    compID, p["UserAccount"], p["LinkMan"], p["UserPassword"], c["LineNum"], p["Extension"], c["AreaCode"], c["EndDate"], c["IAppCode"], c["ServicePath"] + "-" + compID + "-" + p["Extension"], c["ParentServiceID"]);
                // Reads back the new SeqNo by account, which the check above has made unique.
                int seq = Convert.ToInt32(DbHelperSQL.Scalar("SELECT SeqNo FROM IB_SerUser WHERE UserAccount=@p0", p["UserAccount"]));
                DbHelperSQL.Execute("INSERT INTO IB_SerUserInfo (SeqNo,Sex,IdentityCard,Email,PostCode,HomePhone,Mobile,JobPhone,Address,Fax,Remark) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
                    seq, p["Sex"], p["IdCardNo"], p["Email"], p["PostCode"], p["HomePhone"], p["Mobile"], p["JobPhone"], p["Address"], p["Fax"], p["Remark"]);
                DbHelperSQL.Execute("INSERT INTO Fax_UserFaxNumber (LineNum,Extension,SeqNo) VALUES (@p0,@p1,@p2)", c["LineNum"], p["Extension"], seq);
                DbHelperSQL.Execute("INSERT INTO Fax_UserInfo (SeqNo,Email,Sender,SenderCompany,MsgValue,EmailValue,ResendTimes) VALUES (@p0,@p1,@p2,'','','',0)", seq, p["Email"], p["LinkMan"]);
                // Opens the account that the extension list and the fee sums read, with a zero
                // balance.
                DbHelperSQL.Execute("INSERT INTO IB_Account (SeqNo,DeviceType,AccountType,Amount,FreezeAmount) VALUES (@p0,50,1,0,0)", seq);
                retCode = 1;
            }
            catch (Exception e)
            {
                // retCode stays 0 and the exception message is returned in err. Rows inserted
                // before the failure remain.
                err = e.Message;
            }
        }

        /// <summary>1 when saved; an extension of another company is left as it is.</summary>
        public int Update_Extension_View(Extension_ViewInf m, int compID)
        {
            // The CompID condition keeps another company's extension from being changed.
            int n = DbHelperSQL.Execute("UPDATE IB_SerUser SET UserName=@p1, UserPassword=@p2, LastModifyedTime=NOW() WHERE SeqNo=@p0 AND CompID=@p3", m.SeqNo, m.UserName, m.UserPassword, compID);
            // Details are saved only when the user row was changed, so both tables change together
            // or neither does.
            if (n == 1) DbHelperSQL.Execute("UPDATE IB_SerUserInfo SET IdentityCard=@p1,Address=@p2,PostCode=@p3,Mobile=@p4,HomePhone=@p5,JobPhone=@p6,Sex=@p7,Fax=@p8,Email=@p9,Remark=@p10 WHERE SeqNo=@p0",
                m.SeqNo, m.IdentityCard, m.Address, m.PostCode, m.Mobile, m.HomePhone, m.JobPhone, m.Sex, m.Fax, m.Email, m.Remark);
            return n;
        }

        public int Get_Fax_UserFaxNumber_Exists(string lineNum, string extension)
        {
            return DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_UserFaxNumber WHERE LineNum=@p0 AND Extension=@p1", lineNum, extension);
        }

        public int Get_IB_SerUser_Exists(string userAccount)
        {
            return DbHelperSQL.Count("SELECT COUNT(*) FROM IB_SerUser WHERE UserAccount=@p0", userAccount);
        }

        public string Get_UserAccountBySeqNo(int seqNo)
        {
            return Convert.ToString(DbHelperSQL.Scalar("SELECT UserAccount FROM IB_SerUser WHERE SeqNo=@p0", seqNo));
        }

        /// <summary>Ledger rows of a user in a month (getType 1: recharges and fees).</summary>
        public DataSet GetIB_UserStockList(int seqNo, int month, int year, int pageSize, int pageIndex, int getType, ref int total)
        {
            // Rows are picked by the calendar year and month of CrDate.
            return DbHelperSQL.Page("SELECT ID, SeqNo, StockType, Amount, Balance, Remark, CrDate", "FROM IB_UserStockList WHERE SeqNo=@p0 AND YEAR(CrDate)=@p1 AND MONTH(CrDate)=@p2",
                "CrDate DESC", pageSize, pageIndex, out total, seqNo, year, month);
        }

        /// <summary>Recharges of a user between two times.</summary>
        public DataSet GetClientCostRechargeList(int seqNo, string deviceType, string begin, string end, int pageSize, int pageIndex, int type, out int total)
        {
            // deviceType arrives as text and is converted to a number; BETWEEN includes both end
            // times.
            return DbHelperSQL.Page("SELECT ID, SeqNo, StockType, Amount, Balance, Remark, CrDate", "FROM IB_UserStockList WHERE SeqNo=@p0 AND DeviceType=@p1 AND StockType=@p2 AND CrDate BETWEEN @p3 AND @p4",
                "CrDate DESC", pageSize, pageIndex, out total, seqNo, Convert.ToInt32(deviceType), type, Convert.ToDateTime(begin), Convert.ToDateTime(end));
        }
    }
}
