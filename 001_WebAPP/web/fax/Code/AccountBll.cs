// Fax.BLL, account settings, voice greetings, bills and the address book (missing from the first commit).
using System;
using System.Data;
using Fax.Model;
using Fax.SQLServerDAL;

namespace Fax.BLL
{
    public class UserParameter_SetBl
    {
        public IB_SerUserInf GetIBSerUserInfo(int seqNo)
        {
            // Unlike the getters below, this one has no fallback, so a missing SeqNo gives null
            // and callers must check for it.
            return DbHelperSQL.First<IB_SerUserInf>("SELECT SeqNo, UserAccount, UserName, UserPassword, LastModifyedTime FROM IB_SerUser WHERE SeqNo=@p0", seqNo);
        }

        public IB_SerUserInfoInf GetIBSerUserInfoInfo(int seqNo)
        {
            // The blank model carries only SeqNo; saving it later through an UPDATE finds no row
            // and changes nothing.
            return DbHelperSQL.First<IB_SerUserInfoInf>("SELECT * FROM IB_SerUserInfo WHERE SeqNo=@p0", seqNo) ?? new IB_SerUserInfoInf { SeqNo = seqNo };
        }

        public IB_CompanyInf GetIBCompanyInfo(int compID)
        {
            // Same fallback pattern, keyed on CompID.
            return DbHelperSQL.First<IB_CompanyInf>("SELECT * FROM IB_Company WHERE CompID=@p0", compID) ?? new IB_CompanyInf { CompID = compID };
        }

        public IB_CompanyInfoInf GetIBCompanyInfoInfo(int compID)
        {
            return DbHelperSQL.First<IB_CompanyInfoInf>("SELECT * FROM IB_CompanyInfo WHERE CompID=@p0", compID) ?? new IB_CompanyInfoInf { CompID = compID };
        }

        public Fax_UserInfoInf GetFaxUserInfoInfo(int seqNo)
        {
            // UpdateFaxUserInfoInfo and SaveSender later write to this same row by SeqNo.
            return DbHelperSQL.First<Fax_UserInfoInf>("SELECT * FROM Fax_UserInfo WHERE SeqNo=@p0", seqNo) ?? new Fax_UserInfoInf { SeqNo = seqNo };
        }

        /// <summary>0 when saved.</summary>
        public int UpdateFaxUserInfoInfo(Fax_UserInfoInf m)
        {
            // Only exactly one changed row counts as saved: zero rows (no Fax_UserInfo row for
            // SeqNo) or more than one row both return 1.
            return DbHelperSQL.Execute("UPDATE Fax_UserInfo SET Email=@p1, MsgValue=@p2, EmailValue=@p3 WHERE SeqNo=@p0", m.SeqNo, m.Email, m.MsgValue, m.EmailValue) == 1 ? 0 : 1;
        }

        int SaveSender(Fax_UserInfoInf f)
        {
            // Returns the raw row count; the two public callers map exactly 1 to 0 (saved) and
            // anything else to 1.
            return DbHelperSQL.Execute("UPDATE Fax_UserInfo SET Sender=@p1, SenderCompany=@p2 WHERE SeqNo=@p0", f.SeqNo, f.Sender, f.SenderCompany);
        }

        /// <summary>Saves a person's details, name and sender settings; 0 when saved.</summary>
        public int UpdateIBSerUser(IB_SerUserInfoInf info, IB_SerUserInf user, Fax_UserInfoInf fax)
        {
            // The count from this update is not checked, so the method's result depends only on
            // the sender update on the last line.
            DbHelperSQL.Execute("UPDATE IB_SerUserInfo SET IdentityCard=@p1, Mobile=@p2, HomePhone=@p3, JobPhone=@p4, Email=@p5, Fax=@p6, Address=@p7, PostCode=@p8 WHERE SeqNo=@p0",
                info.SeqNo, info.IdentityCard, info.Mobile, info.HomePhone, info.JobPhone, info.Email, info.Fax, info.Address, info.PostCode);
            // The name is written only when a user model with a non-null UserName is given. A user
            // model whose SeqNo is 0 falls back to info.SeqNo, so a model built with just the name
            // still updates the right row. The database sets LastModifyedTime itself.
            if (user != null && user.UserName != null)
                DbHelperSQL.Execute("UPDATE IB_SerUser SET UserName=@p1, LastModifyedTime=NOW() WHERE SeqNo=@p0", user.SeqNo == 0 ? info.SeqNo : user.SeqNo, user.UserName);
            // For example, info and name saved but no Fax_UserInfo row for fax.SeqNo: SaveSender
            // returns 0, so the method returns 1.
            return SaveSender(fax) == 1 ? 0 : 1;
        }

        /// <summary>Saves a company's details and sender settings; 0 when saved.</summary>
        public int UpdateIBCompany(IB_CompanyInfoInf info, IB_CompanyInf comp, Fax_UserInfoInf fax)
        {
            // As in UpdateIBSerUser, this row count is ignored and only the sender update decides
            // the result.
            DbHelperSQL.Execute("UPDATE IB_CompanyInfo SET LicenseID=@p1, Phone=@p2, Fax=@p3, Url=@p4, Address=@p5, PostCode=@p6 WHERE CompID=@p0",
                info.CompID, info.LicenseID, info.Phone, info.Fax, info.Url, info.Address, info.PostCode);
            // comp.CompID is used as given, with no fallback to info.CompID.
            if (comp != null && comp.CompanyName != null)
                DbHelperSQL.Execute("UPDATE IB_Company SET CompanyName=@p1 WHERE CompID=@p0", comp.CompID, comp.CompanyName);
            return SaveSender(fax) == 1 ? 0 : 1;
        }

        /// <summary>Sets a new password (MD5); 0 when saved.</summary>
        public int UpdateIBSerUserInfo(IB_SerUserInf m)
        {
            // The password is stored exactly as passed, so the caller must hash it first.
            // LastModifyedTime comes from the model, and DateTime.MinValue is written as NULL by
            // DbHelperSQL.
            return DbHelperSQL.Execute("UPDATE IB_SerUser SET UserPassword=@p1, LastModifyedTime=@p2 WHERE SeqNo=@p0", m.SeqNo, m.UserPassword, m.LastModifyedTime) == 1 ? 0 : 1;
        }

        /// <summary>number 1 when another user has the e-mail address, else 0.</summary>
        public void FaxUserInfoEmailRepeat(Fax_UserInfoInf m, out int number)
        {
            // SeqNo<>@p1 excludes the user's own row, so keeping one's own address is not a
            // repeat. A null Email is sent as NULL, and Email=NULL matches no row, so the result
            // is 0.
            number = DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_UserInfo WHERE Email=@p0 AND SeqNo<>@p1", m.Email, m.SeqNo) > 0 ? 1 : 0;
        }

        // Reminder lists (SMS numbers, e-mail addresses): at most MaxCount items each; status 1 = done, 0 = refused.
        const int MaxCount = 5;

        /// <summary>
        /// The table name is concatenated, and it is only ever one of the two constant list tables
        /// passed by the public wrappers. count is the number of items the user has now; max is
        /// always MaxCount, for the page to show how many are left.
        /// </summary>
        DataSet RemindList(string table, int seqNo, ref int count, ref int max)
        {
            DataSet ds = DbHelperSQL.Query("SELECT RemindItem FROM " + table + " WHERE SeqNo=@p0 ORDER BY ID", seqNo);
            count = ds.Tables[0].Rows.Count;
            max = MaxCount;
            return ds;
        }

        void RemindAdd(string table, int seqNo, string item, ref int status)
        {
            // n counts every item of the user, and it is compared with MaxCount on the next lines.
            int n = DbHelperSQL.Count("SELECT COUNT(*) FROM " + table + " WHERE SeqNo=@p0", seqNo);
            bool exists = DbHelperSQL.Count("SELECT COUNT(*) FROM " + table + " WHERE SeqNo=@p0 AND RemindItem=@p1", seqNo, item) > 0;
            // Full list or duplicate item gives 0 without inserting. For example, with 5 items
            // already saved, a new number is refused even if it is unique. Otherwise status is the
            // insert's row count, 1.
            status = n >= MaxCount || exists ? 0 : DbHelperSQL.Execute("INSERT INTO " + table + " (SeqNo, RemindItem) VALUES (@p0,@p1)", seqNo, item);
        }

        void RemindDelete(string table, int seqNo, string item, ref int status)
        {
            // Removes every row of the user with that item text; status 1 when at least one was
            // removed, 0 when none matched.
            status = DbHelperSQL.Execute("DELETE FROM " + table + " WHERE SeqNo=@p0 AND RemindItem=@p1", seqNo, item) > 0 ? 1 : 0;
        }

        /// <summary>
        /// The six wrappers differ only in the table they pass, Fax_UserSmsList or
        /// Fax_UserEmailList, so both lists share the same limit and status rules.
        /// </summary>
        public DataSet FaxUserSmsList_GetList(int seqNo, ref int count, ref int max) { return RemindList("Fax_UserSmsList", seqNo, ref count, ref max); }

        public void FaxUserSmsList_Add(int seqNo, string item, ref int status) { RemindAdd("Fax_UserSmsList", seqNo, item, ref status); }

        public void FaxUserSmsList_Delete(int seqNo, string item, ref int status) { RemindDelete("Fax_UserSmsList", seqNo, item, ref status); }

        public DataSet FaxUserEmailList_GetList(int seqNo, ref int count, ref int max) { return RemindList("Fax_UserEmailList", seqNo, ref count, ref max); }

        public void FaxUserEmailList_Add(int seqNo, string item, ref int status) { RemindAdd("Fax_UserEmailList", seqNo, item, ref status); }

        public void FaxUserEmailList_Delete(int seqNo, string item, ref int status) { RemindDelete("Fax_UserEmailList", seqNo, item, ref status); }

        /// <summary>Refused caller numbers of a user (ID first).</summary>
        public DataSet GetFaxUserRejectNumListDbList(int seqNo)
        {
            // Ordered by ID, so entries appear in the order they were added when IDs rise with
            // each insert.
            return DbHelperSQL.Query("SELECT ID, LineNum, CallerNum, Extension FROM Fax_UserRejectNum_List WHERE SeqNo=@p0 ORDER BY ID", seqNo);
        }

        public Fax_UserRejectNum_ListInf FaxUserRejectNumExist(int id)
        {
            // An unknown id gives a model whose CallerNum is "", so callers can test for an empty
            // string instead of null.
            return DbHelperSQL.First<Fax_UserRejectNum_ListInf>("SELECT * FROM Fax_UserRejectNum_List WHERE ID=@p0", id) ?? new Fax_UserRejectNum_ListInf { CallerNum = "" };
        }

        /// <summary>1 when added.</summary>
        public int AddFaxUserRejectNumListDbNum(Fax_UserRejectNum_ListInf m)
        {
            // The four column names must be properties of the model with the same names; Insert
            // reads them by reflection in this order.
            return DbHelperSQL.Insert("Fax_UserRejectNum_List", "SeqNo,LineNum,Extension,CallerNum", m);
        }

        public bool DeleteFaxUserRejectNumListDbNum(int id)
        {
            // True only when exactly one row was deleted.
            return DbHelperSQL.Execute("DELETE FROM Fax_UserRejectNum_List WHERE ID=@p0", id) == 1;
        }
    }

    /// <summary>
    /// Exists because an instance overload may not differ only by ref versus out. A call with ref
    /// skips the out method and lands here.
    /// </summary>
    public static class UserParameter_SetBlExtensions
    {
        /// <summary>The account page's call form (status by ref).</summary>
        public static void FaxUserInfoEmailRepeat(this UserParameter_SetBl bl, Fax_UserInfoInf m, ref int status)
        {
            // Whatever status held before is overwritten.
            bl.FaxUserInfoEmailRepeat(m, out status);
        }
    }

    /// <summary>Voice greetings: Fax_Voice_List (VoiceType 1 uploaded, 2 spoken text; VoiceState 1 for callers, 2 confirmation), the chosen ones in Fax_Voice_Set, text-to-speech requests in Fax_TTS_Request.</summary>
    public class Fax_VoiceFileBl
    {
        /// <summary>
        /// The limit counts only voices not soft-deleted (IsDelete=0), so deleting one frees a
        /// slot.
        /// </summary>
        const int MaxVoices = 10;

        /// <summary>1 saved, 2 a voice of that name exists, 3 too many voices.</summary>
        public int Add_FaxVoiceFile_Submit(Fax_Voice_ListInf m)
        {
            // The name check runs before the limit check, so a duplicate name returns 2 even when
            // the user already has 10 voices.
            if (DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Voice_List WHERE SeqNo=@p0 AND FileName=@p1 AND IsDelete=0", m.SeqNo, m.FileName) > 0) return 2;
            if (DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Voice_List WHERE SeqNo=@p0 AND IsDelete=0", m.SeqNo) >= MaxVoices) return 3;
            // Insert returns the row count, 1 on success, which is the documented "saved" code.
            return DbHelperSQL.Insert("Fax_Voice_List", "VoiceNo,SeqNo,FileName,SrcFileName,SrcFilePath,SrcServerName,VoiceType,VoiceState,IsDelete,CrDate,DelDate", m);
        }

        /// <summary>One request row per voice server node.</summary>
        public bool Add_SaveTTSQuest(string nodeCodes, int voiceType, string text, string fileName)
        {
            int n = 0;
            // nodeCodes is a comma list; blank entries are skipped and each node name is trimmed.
            // For example, "A, ,B" inserts two rows.
            foreach (string node in nodeCodes.Split(','))
                if (node.Trim() != "")
                    n += DbHelperSQL.Execute("INSERT INTO Fax_TTS_Request (NodeCode, VoiceType, VoiceText, FileName, Sts, CrDate) VALUES (@p0,@p1,@p2,@p3,0,NOW())", node.Trim(), voiceType, text, fileName);
            // True when at least one node received a request; an all-blank list gives false.
            return n > 0;
        }

        public int Delete_FaxUserVoiceFile(string voiceNo)
        {
            // A soft delete. Because it matches only IsDelete=0, deleting the same voice again
            // returns 0, and the freed name can be reused by Add_FaxVoiceFile_Submit.
            return DbHelperSQL.Execute("UPDATE Fax_Voice_List SET IsDelete=1, DelDate=NOW() WHERE VoiceNo=@p0 AND IsDelete=0", voiceNo);
        }

        public DataSet GetSendServerList()
        {
            return DbHelperSQL.Query("SELECT ServerIP, NodeCode FROM Sys_Server_Tran_List ORDER BY NodeCode");
        }

        /// <summary>type 0 and 2 (send): all of the user's voices; 1 (receive): those marked for playing to callers (VoiceState 1).</summary>
        public DataSet Get_FaxUserVoiceFile_List(int seqNo, int type, int userType, string lineNum)
        {
            // (@p1<>1 OR VoiceState=1) applies the VoiceState filter only when type is 1. Deleted
            // voices are always left out, and the oldest come first.
            return DbHelperSQL.Query("SELECT VoiceNo, SeqNo, FileName, SrcFileName, VoiceType, VoiceState, CrDate FROM Fax_Voice_List WHERE SeqNo=@p0 AND IsDelete=0 AND (@p1<>1 OR VoiceState=1) ORDER BY CrDate", seqNo, type);
        }

        public DataSet Get_FaxUserVoiceFile_Set(int seqNo)
        {
            // Returns the user's Fax_Voice_Set row or rows as stored, with no fallback when none
            // exists.
            return DbHelperSQL.Query("SELECT RecState, RecVoiceNo, SendState, SendVoiceNo FROM Fax_Voice_Set WHERE SeqNo=@p0", seqNo);
        }
    }

    /// <summary>Bills: fees of sent faxes in yuan (stored in 1/10000 yuan) by year and month; a company's admin sees the whole line.</summary>
    public class Fax_MoreServiceBll
    {
        const string Owner = "s.SeqNo IN (SELECT SeqNo FROM IB_SerUser WHERE (@p0<>'' AND LineNum=@p0) OR (@p0='' AND SeqNo=@p1))";

        DataSet Sum(int seqNo, string lineNum, int year)
        {
            // A bill without JobBatchNo counts as a single send, one with it as a group send. Fees
            // are divided by 10000 to give yuan, and IFNULL turns a year with no bills into 0.
            // Unlike the monthly lists, these sums do not filter on Sts.
            return DbHelperSQL.Query("SELECT IFNULL(SUM(CASE WHEN s.JobBatchNo IS NULL THEN s.Fee ELSE 0 END),0)/10000 AS Single_OriAmount,"
                + " IFNULL(SUM(CASE WHEN s.JobBatchNo IS NULL THEN 0 ELSE s.Fee END),0)/10000 AS Group_OriAmount FROM Fax_Send_Bill s WHERE " + Owner + " AND YEAR(s.FinishTime)=@p2",
                lineNum, seqNo, year);
        }

        /// <summary>
        /// The overload without a line passes "", which limits the sum to the user's own bills.
        /// </summary>
        public DataSet Get_SendFax_SumMoney(int seqNo, int year) { return Sum(seqNo, "", year); }

        public DataSet Get_SendFax_SumMoney(int seqNo, string lineNum, int year) { return Sum(seqNo, lineNum, year); }

        /// <summary>
        /// Shared column list for the paged and exported bills; Fee is returned in yuan, and the
        /// join adds the sender's account and extension.
        /// </summary>
        const string BillCols = "SELECT s.BatchNo, s.JobBatchNo, s.FaxNum, s.Receiver, s.Subject, s.Pages, s.Fee/10000 AS Fee, s.FinishTime, u.UserAccount, u.Extension";

        string MonthWhere(bool group)
        {
            // group picks JobBatchNo NOT NULL (group sends) or NULL (single sends). Only Sts=1
            // bills count. @p2 and @p3 are the year and month.
            return "FROM Fax_Send_Bill s JOIN IB_SerUser u ON u.SeqNo=s.SeqNo WHERE " + Owner + " AND s.Sts=1 AND s.JobBatchNo IS " + (group ? "NOT NULL" : "NULL")
                + " AND YEAR(s.FinishTime)=@p2 AND MONTH(s.FinishTime)=@p3";
        }

        DataSet Bills(bool group, int seqNo, string lineNum, int yyyyMM, int pageSize, int pageIndex, ref int total)
        {
            // yyyyMM is split by integer arithmetic: /100 gives the year and %100 the month, so a
            // value ending in 07 gives month 7. Page then adds its own LIMIT and OFFSET as @p4 and
            // @p5.
            return DbHelperSQL.Page(BillCols, MonthWhere(group), "s.FinishTime DESC", pageSize, pageIndex, out total, lineNum, seqNo, yyyyMM / 100, yyyyMM % 100);
        }

        DataSet Export(bool group, int seqNo, string lineNum, int yyyyMM)
        {
            // Same filter and order as Bills, but with every row of the month and no paging.
            return DbHelperSQL.Query(BillCols + " " + MonthWhere(group) + " ORDER BY s.FinishTime DESC", lineNum, seqNo, yyyyMM / 100, yyyyMM % 100);
        }

        /// <summary>
        /// Each bill kind has an overload without lineNum, which passes "" and so shows only the
        /// user's own bills.
        /// </summary>
        public DataSet Get_SingleSendFaxBills(int seqNo, int yyyyMM, int pageSize, int pageIndex, int isTotal, ref int total) { return Bills(false, seqNo, "", yyyyMM, pageSize, pageIndex, ref total); }

        public DataSet Get_SingleSendFaxBills(int seqNo, string lineNum, int yyyyMM, int pageSize, int pageIndex, int isTotal, ref int total) { return Bills(false, seqNo, lineNum, yyyyMM, pageSize, pageIndex, ref total); }

        public DataSet Get_GroupSendFaxBills(int seqNo, int yyyyMM, int pageSize, int pageIndex, int isTotal, ref int total) { return Bills(true, seqNo, "", yyyyMM, pageSize, pageIndex, ref total); }

        public DataSet Get_GroupSendFaxBills(int seqNo, string lineNum, int yyyyMM, int pageSize, int pageIndex, int isTotal, ref int total) { return Bills(true, seqNo, lineNum, yyyyMM, pageSize, pageIndex, ref total); }

        public DataSet Get_SingleSendFaxBill_Export(int seqNo, int yyyyMM) { return Export(false, seqNo, "", yyyyMM); }

        public DataSet Get_SingleSendFaxBill_Export(int seqNo, string lineNum, int yyyyMM) { return Export(false, seqNo, lineNum, yyyyMM); }

        public DataSet Get_GroupSendFaxBill_Export(int seqNo, int yyyyMM) { return Export(true, seqNo, "", yyyyMM); }

        public DataSet Get_GroupSendFaxBill_Export(int seqNo, string lineNum, int yyyyMM) { return Export(true, seqNo, lineNum, yyyyMM); }
    }

    public class Fax_AddressBooksBl
    {
        public DataSet GetSendGroupList(int seqNo, int compID)
        {
            // Delegates to the data class below, which owns the group SQL.
            return Fax_SingleSend_Addr.GetSendGroupList(seqNo, compID);
        }
    }
}

namespace Fax.SQLServerDAL
{
    /// <summary>Address book: send groups (Fax_SendGroup) and their contacts (Fax_Contactor) of a user or of the company.</summary>
    public static class Fax_SingleSend_Addr
    {
        /// <summary>
        /// compID 0 disables the company branch, so only the user's own rows match; a non-zero
        /// compID also includes every row of that company.
        /// </summary>
        const string Owner = "(SeqNo=@p0 OR (@p1<>0 AND CompID=@p1))";

        public static DataSet GetSendGroupList(int seqNo, int compID)
        {
            // JobFaxCount counts all contacts of each group, with no owner filter in the subquery.
            return DbHelperSQL.Query("SELECT SendGroupID, GroupName, (SELECT COUNT(*) FROM Fax_Contactor c WHERE c.SendGroupID=g.SendGroupID) AS JobFaxCount"
                + " FROM Fax_SendGroup g WHERE " + Owner + " ORDER BY SendGroupID", seqNo, compID);
        }

        /// <summary>searchType 1: by name, 2: by fax number, 3: by company.</summary>
        static string Search(int searchType)
        {
            // Any searchType other than 2 or 3, not just 1, searches by contact name.
            return searchType == 2 ? " AND PhoneNo LIKE @p2" : searchType == 3 ? " AND Company LIKE @p2" : " AND ContactorName LIKE @p2";
        }

        public static DataSet GetMemberBySendGroupID(int seqNo, int compID, int groupID, int searchType, string text)
        {
            // The text is wrapped in % for a contains match, so an empty text matches every
            // non-null value. Here @p2 is the pattern and @p3 the group, in that order.
            return DbHelperSQL.Query("SELECT ContactorID, ContactorName, Company, PhoneNo, SendGroupID FROM Fax_Contactor WHERE " + Owner + Search(searchType)
                + " AND SendGroupID=@p3 ORDER BY ContactorID", seqNo, compID, "%" + text + "%", groupID);
        }

        public static DataSet GetContractorList(int seqNo, int compID, int searchType, string text, int pageIndex, int pageSize, ref int count)
        {
            // Page counts the matching contacts into count and returns the requested page, ordered
            // by ContactorID.
            return DbHelperSQL.Page("SELECT ContactorID, ContactorName, Company, PhoneNo, SendGroupID", "FROM Fax_Contactor WHERE " + Owner + Search(searchType),
                "ContactorID", pageSize, pageIndex, out count, seqNo, compID, "%" + text + "%");
        }
    }
}
