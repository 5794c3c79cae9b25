// Fax.BLL, sending: fax rows, group jobs and the sent lists (missing from the first commit).
// Fax_Send_Bill.Sts: 111 waiting, 112 sending, 1 sent, 2 failed, 3 could not be sent.
// The list filters 0 all, 1 sent, 2 failed, 3 sending (111/112), 4 could not be sent.
using System;
using System.Collections.Generic;
using System.Data;
using Fax.Model;
using Fax.SQLServerDAL;

namespace Fax.BLL
{
    public class Fax_Send_BillBl
    {
        /// <summary>
        /// Column list for queued fax rows, shared by AddFax_Send_Bill; Insert takes its values
        /// from the model passed with it.
        /// </summary>
        internal const string Columns = "BatchNo,IAppCode,SeqNo,CompID,AreaID,NodeID,CallerNum,FaxNum,Receiver,ReceiverCompany,Sender,SenderCompany,Subject,CoverPage,CoverPageFlag,"
            + "HasHeader,Header,Footer,FaxFile,UserFile,FileType,Priority,ResendTimes,ResendDelay,SendTime,SubmitTime,Sts,AuditingFlag,MobileList,EmailList,LocalCSID,RemoteCSID,RefID,TranServerName";

        /// <summary>Next number of a kind (1 single, 2 group, 6 voice, 7 content, 13 forward): kind, time and a running number.</summary>
        public string GetCommonCodeByClsID(string clsID)
        {
            // The counter is raised before it is read, so each call takes a new value. For
            // example, clsID "2" with CurValue 123457 gives "02", then the 12-digit local time,
            // then "3457": only the last four digits of the counter are used, and D4 pads 57 to
            // "0057". A two-digit clsID such as "13" is kept as it is.
            DbHelperSQL.Execute("UPDATE Sys_Common_Code SET CurValue=CurValue+1 WHERE ClsID=@p0", clsID);
            long n = Convert.ToInt64(DbHelperSQL.Scalar("SELECT CurValue FROM Sys_Common_Code WHERE ClsID=@p0", clsID));
            return clsID.PadLeft(2, '0') + DateTime.Now.ToString("yyMMddHHmmss") + (n % 10000).ToString("D4");
        }

        /// <summary>Queues one fax row per destination (the fax server picks rows with Sts 111).</summary>
        public bool AddFax_Send_Bill(IList<Fax_Send_BillInf> list)
        {
            // Returns false only for an empty list; the result does not depend on what the inserts
            // return.
            foreach (Fax_Send_BillInf f in list) DbHelperSQL.Insert("Fax_Send_Bill", Columns, f);
            return list.Count > 0;
        }

        /// <summary>Queues faxes for the fax server to render only; it fills FaxTifUri. A fax without a batch number gets one here.</summary>
        public void AddFaxPreview(IList<Fax_Send_BillInf> list)
        {
            foreach (Fax_Send_BillInf f in list)
            {
                // The batch number is written onto the caller's object, so the caller can read
                // f.BatchNo afterwards and poll GetFaxTifUri with it.
                if (string.IsNullOrEmpty(f.BatchNo)) f.BatchNo = GetCommonCodeByClsID("1");
                DbHelperSQL.Insert("Fax_Send_Preview", "BatchNo,SeqNo,FaxFile,UserFile,FileType,Header,Footer,CoverPage,CoverPageFlag,HasHeader,SubmitTime", f);
            }
        }

        /// <summary>The rendered TIFF of a preview, "" while not yet there.</summary>
        public string GetFaxTifUri(string batchNo)
        {
            // A missing row gives "" through the ?? fallback, and a NULL FaxTifUri (DBNull) also
            // converts to "".
            return Convert.ToString(DbHelperSQL.Scalar("SELECT FaxTifUri FROM Fax_Send_Preview WHERE BatchNo=@p0", batchNo) ?? "");
        }

        /// <summary>The sender settings of a user (Sender, SenderCompany, ResendTimes).</summary>
        public DataTable GetFaxUserAllInfo(string appCode, int seqNo)
        {
            // The query filters by seqNo only.
            return DbHelperSQL.Table("SELECT Sender, SenderCompany, ResendTimes FROM Fax_UserInfo WHERE SeqNo=@p0", seqNo);
        }

        public void GetSingleSend_TotalRows(string appCode, int seqNo, int sts, int isDelete, out int total)
        {
            // JobBatchNo IS NULL keeps single faxes and leaves out the numbers of group jobs. For
            // example, sts 3 adds Sts IN (111,112), and sts 0 adds no state condition.
            total = DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Send_Bill WHERE SeqNo=@p0 AND IsDelete=@p1 AND JobBatchNo IS NULL" + SendBox_Sing_GroupBl.StsFilter(sts), seqNo, isDelete);
        }
    }

    public class Fax_Send_Job_BillBl
    {
        const string Columns = "BatchNo,IAppCode,SeqNo,CompID,AddID,isAddrText,addrTextPath,CallerNum,Subject,CoverPage,HasHeader,Header,Footer,FaxFile,UserFile,"
            + "ResendTimes,ResendDelay,SendTime,SubmitTime,Sts,AuditingFlag,MobileList,EmailList,LocalCSID,RemoteCSID,RefID,TranServerName";

        public bool AddFax_Send_Job_Bill(IList<Fax_Send_Job_BillInf> list)
        {
            foreach (Fax_Send_Job_BillInf j in list) DbHelperSQL.Insert("Fax_Send_Job_Bill", Columns, j);
            return list.Count > 0;
        }

        /// <summary>Group jobs of a user in a list state (3: waiting or sending).</summary>
        public void GetMutilSend_TotalRows(string appCode, int seqNo, int sts, int isDelete, out int total)
        {
            // Any sts other than 3 counts every job of the user. For example, sts 1 counts all
            // jobs and not only sent ones, because only list state 3 has a condition here.
            total = DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Send_Job_Bill WHERE SeqNo=@p0 AND IsDelete=@p1 AND (@p2<>3 OR Sts IN (111,112))", seqNo, isDelete, sts);
        }

        /// <summary>1 when the batch has failed numbers that may be sent again (their count in subNum), else 0.</summary>
        public int Get_DoReSend_Condition(int seqNo, string batchNo, out int subNum)
        {
            // Failed (2) and could-not-be-sent (3) numbers of the batch are counted.
            subNum = DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Send_Bill WHERE SeqNo=@p0 AND JobBatchNo=@p1 AND Sts IN (2,3)", seqNo, batchNo);
            return subNum > 0 ? 1 : 0;
        }
    }

    public class SendBox_Sing_GroupBl
    {
        const string SingleCols = "SELECT s.SysID, s.BatchNo, s.FaxNum, s.Receiver, s.ReceiverCompany, s.Subject, s.Pages, s.Sts, s.Fee, s.SubmitTime, s.SendTime, s.FinishTime, s.FaxFile, s.UserFile, s.TifFile, s.CallerNum, u.Extension, u.UserAccount";
        /// <summary>
        /// The subqueries give per-job numbers: every number of the batch, the sent ones (Sts 1),
        /// the failed ones (Sts 2 or 3), and one TIFF path taken with MAX.
        /// </summary>
        const string JobCols = "SELECT j.BatchNo, j.Subject, j.SubmitTime, j.SendTime, j.Sts, j.AuditingFlag, j.doflag, j.FaxFile, j.UserFile, IFNULL(g.GroupName,'') AS GroupName, u.Extension, u.UserAccount,"
            + " (SELECT COUNT(*) FROM Fax_Send_Bill b WHERE b.JobBatchNo=j.BatchNo) AS JobFaxCount, (SELECT COUNT(*) FROM Fax_Send_Bill b WHERE b.JobBatchNo=j.BatchNo AND b.Sts=1) AS SuccessCount,"
            + " (SELECT COUNT(*) FROM Fax_Send_Bill b WHERE b.JobBatchNo=j.BatchNo AND b.Sts IN (2,3)) AS FailCount,"
            + " (SELECT MAX(b.TifFile) FROM Fax_Send_Bill b WHERE b.JobBatchNo=j.BatchNo) AS TifFile";

        /// <summary>
        /// The column name is left unqualified so the plain single-table counts can use it;
        /// SingleList qualifies it. Any value outside 1 to 4, including 0, adds no condition.
        /// </summary>
        internal static string StsFilter(int sts)
        {
            switch (sts)
            {
                case 1: return " AND Sts=1";
                case 2: return " AND Sts=2";
                case 3: return " AND Sts IN (111,112)";
                case 4: return " AND Sts=3";
                default: return "";
            }
        }

        /// <summary>WHERE of the sent lists: the owner (or, for the admin views, the company line), trash flag, time range and text filters.</summary>
        static string Where(string t, SingleGroupSendData d, List<object> a, bool admin)
        {
            // Each condition takes its @p index from a.Count just before its value is added, so
            // @pN always lines up with a[N]. In the admin views the owner is the company line on
            // the joined user row instead of the SeqNo.
            string w = admin ? " WHERE u.LineNum=@p0" : " WHERE " + t + ".SeqNo=@p0";
            a.Add(admin ? (object)d.Linenum : d.SeqNo);
            w += " AND " + t + ".IsDelete=@p" + a.Count; a.Add(d.IsDelete);
            // ClsID 1 keeps rows since midnight today, 2 the last 7 days, and 3 the last 30 days.
            // For example, ClsID 2 adds SubmitTime>=@p2 with today minus 7 days. Any other value
            // sets no range.
            if (d.ClsID >= 1 && d.ClsID <= 3) { w += " AND " + t + ".SubmitTime>=@p" + a.Count; a.Add(DateTime.Today.AddDays(d.ClsID == 1 ? 0 : d.ClsID == 2 ? -7 : -30)); }
            if (!string.IsNullOrEmpty(d.BeginTime)) { w += " AND " + t + ".SubmitTime>=@p" + a.Count; a.Add(Convert.ToDateTime(d.BeginTime)); }
            // One day is added and compared with "<", so every row of the end day itself is
            // included.
            if (!string.IsNullOrEmpty(d.EndTime)) { w += " AND " + t + ".SubmitTime<@p" + a.Count; a.Add(Convert.ToDateTime(d.EndTime).AddDays(1)); }
            foreach (var f in new[] { new[] { "FaxNum", d.FaxNum }, new[] { "Receiver", d.Receiver }, new[] { "ReceiverCompany", d.ReceiverCompany }, new[] { "Subject", d.Subject } })
                if (!string.IsNullOrEmpty(f[1]) && (t == "s" || f[0] == "Subject")) { w += " AND " + t + "." + f[0] + " LIKE @p" + a.Count; a.Add("%" + f[1] + "%"); }
            if (!string.IsNullOrEmpty(d.Extension)) { w += " AND u.Extension=@p" + a.Count; a.Add(d.Extension); }
            if (!string.IsNullOrEmpty(d.UserAccount)) { w += " AND u.UserAccount=@p" + a.Count; a.Add(d.UserAccount); }
            return w;
        }

        DataSet SingleList(SingleGroupSendData d, bool admin, out int total)
        {
            List<object> a = new List<object>();
            // Sts in the filter is rewritten to s.Sts, because IB_SerUser is joined in.
            string w = Where("s", d, a, admin) + " AND s.JobBatchNo IS NULL" + StsFilter(d.Sts).Replace(" Sts", " s.Sts");
            return DbHelperSQL.Page(SingleCols, "FROM Fax_Send_Bill s JOIN IB_SerUser u ON u.SeqNo=s.SeqNo" + w, "s.SysID DESC", d.PageSize, d.PageIndex, out total, a.ToArray());
        }

        DataSet GroupList(SingleGroupSendData d, bool admin, string extra, out int total)
        {
            List<object> a = new List<object>();
            // Every caller in this class passes "" as extra.
            string w = Where("j", d, a, admin) + extra;
            return DbHelperSQL.Page(JobCols, "FROM Fax_Send_Job_Bill j JOIN IB_SerUser u ON u.SeqNo=j.SeqNo LEFT JOIN Fax_SendGroup g ON g.SendGroupID=j.AddID" + w,
                "j.SysID DESC", d.PageSize, d.PageIndex, out total, a.ToArray());
        }

        public DataSet GetSingleSendList(SingleGroupSendData d, out string total)
        {
            int n;
            // Lists the user's own single faxes; the total count comes back as a string.
            DataSet ds = SingleList(d, false, out n);
            total = n.ToString();
            return ds;
        }

        public DataSet GetSingleSendListE(SingleGroupSendData d, ref string total)
        {
            int n;
            // The admin form: rows of every user on d.Linenum.
            DataSet ds = SingleList(d, true, out n);
            total = n.ToString();
            return ds;
        }

        public DataSet GetGroupSendList(SingleGroupSendData d, ref string total)
        {
            int n;
            DataSet ds = GroupList(d, false, "", out n);
            total = n.ToString();
            return ds;
        }

        public DataSet GetGroupSendListE(SingleGroupSendData d, ref string total)
        {
            int n;
            DataSet ds = GroupList(d, true, "", out n);
            total = n.ToString();
            return ds;
        }

        /// <summary>Group jobs of the company's extensions that need approval (doflag 0 waiting, 1 rejected, 2 approved).</summary>
        public DataSet GetGroupSendInnerList_Audit(SingleGroupSendData d, out string total)
        {
            int n;
            List<object> a = new List<object> { d.SeqNo, d.IsDelete };
            // Matches jobs whose CompID or SeqNo is d.SeqNo, so the jobs of the company's
            // extensions and the company's own jobs are included. Only jobs with AuditingFlag=1
            // are listed, whatever their doflag.
            DataSet ds = DbHelperSQL.Page(JobCols, "FROM Fax_Send_Job_Bill j JOIN IB_SerUser u ON u.SeqNo=j.SeqNo LEFT JOIN Fax_SendGroup g ON g.SendGroupID=j.AddID"
                + " WHERE (j.CompID=@p0 OR j.SeqNo=@p0) AND j.IsDelete=@p1 AND j.AuditingFlag=1", "j.SysID DESC", d.PageSize, d.PageIndex, out n, a.ToArray());
            total = n.ToString();
            return ds;
        }

        /// <summary>Approves (2) or rejects (1) a group job waiting for approval; true when the job is (now) in that state.</summary>
        public bool MultiSendInternal_Audit(string batchNo, int doflag)
        {
            // Only a job still waiting (doflag 0) is changed, so a decision already made stays as
            // it is.
            DbHelperSQL.Execute("UPDATE Fax_Send_Job_Bill SET doflag=@p1 WHERE BatchNo=@p0 AND doflag=0", batchNo, doflag);
            // Also true when the job was already in the requested state before this call. For
            // example, approving twice returns true both times.
            return DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Send_Job_Bill WHERE BatchNo=@p0 AND doflag=@p1", batchNo, doflag) == 1;
        }

        /// <summary>The numbers of a group batch.</summary>
        public DataTable GetSendGroup_Fax_Num_Detail(SingleGroupSendData d, out int total)
        {
            return DbHelperSQL.Page(SingleCols, "FROM Fax_Send_Bill s JOIN IB_SerUser u ON u.SeqNo=s.SeqNo WHERE s.SeqNo=@p0 AND s.JobBatchNo=@p1",
                "s.SysID", d.PageSize, d.PageIndex, out total, d.SeqNo, d.BatchNo).Tables[0];
        }

        public DataTable GetSendGroup_Fax_Num_Detail_E(SingleGroupSendData d, ref int total)
        {
            return DbHelperSQL.Page(SingleCols, "FROM Fax_Send_Bill s JOIN IB_SerUser u ON u.SeqNo=s.SeqNo WHERE u.LineNum=@p0 AND s.JobBatchNo=@p1",
                "s.SysID", d.PageSize, d.PageIndex, out total, d.Linenum, d.BatchNo).Tables[0];
        }

        static DataTable Export(string sql, string name, params object[] args)
        {
            DataSet ds = DbHelperSQL.Query(sql, args);
            DataTable t = ds.Tables[0];
            // A DataTable can belong to only one DataSet, so it is taken out of the query's set
            // before it is renamed and handed on.
            ds.Tables.Remove(t);
            t.TableName = name;
            return t;
        }

        const string ExportCols = "SELECT s.BatchNo, s.FaxNum, s.Receiver, s.ReceiverCompany, s.Subject, s.Pages, s.Sts, s.Fee, s.SubmitTime, s.FinishTime FROM Fax_Send_Bill s JOIN IB_SerUser u ON u.SeqNo=s.SeqNo";

        public DataTable GetSendGroup_Fax_Num_Excel(SingleGroupSendData d)
        {
            // The table is named after the batch number.
            return Export(ExportCols + " WHERE s.SeqNo=@p0 AND s.JobBatchNo=@p1 ORDER BY s.SysID", d.BatchNo, d.SeqNo, d.BatchNo);
        }

        public DataTable GetSendGroup_Fax_Num_Excel_E(SingleGroupSendData d)
        {
            return Export(ExportCols + " WHERE u.LineNum=@p0 AND s.JobBatchNo=@p1 ORDER BY s.SysID", d.BatchNo, d.Linenum, d.BatchNo);
        }

        /// <summary>Sent single faxes for export: the batches listed ('A','B'), or the whole filtered list when none is given.</summary>
        public DataSet GetSendSingle_Fax_Num_Excel(SingleGroupSendData d, string batchNos)
        {
            string[] list = DbHelperSQL.SplitQuoted(batchNos);
            // The array of batch numbers is passed as one parameter for the IN list.
            if (list.Length > 0)
                return DbHelperSQL.Query(ExportCols + " WHERE s.SeqNo=@p0 AND s.BatchNo IN (@p1) ORDER BY s.SysID DESC", d.SeqNo, list);
            // Page 1 with a page size of int.MaxValue returns the whole filtered list in one page.
            // This changes the caller's d.
            d.PageIndex = 1;
            d.PageSize = int.MaxValue;
            int n;
            return SingleList(d, false, out n);
        }

        public DataSet GetSendSingle_Fax_Num_Excel_E(SingleGroupSendData d)
        {
            d.PageIndex = 1;
            d.PageSize = int.MaxValue;
            int n;
            return SingleList(d, true, out n);
        }

        public void GetSingleSend_TotalRows(int seqNo, int isDelete, out int total)
        {
            total = DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Send_Bill WHERE SeqNo=@p0 AND IsDelete=@p1 AND JobBatchNo IS NULL", seqNo, isDelete);
        }

        /// <summary>Condition of a bulk action: 0 all, 1 sent, 2 failed, 3 the listed batches.</summary>
        static string Pick(int rllType, string list, List<object> a)
        {
            // The array goes in as the last parameter, and its index is a.Count-1. Any rllType
            // other than 1, 2 or 3 adds no condition, so every row of the list is affected.
            if (rllType == 3) { a.Add(DbHelperSQL.SplitQuoted(list)); return " AND BatchNo IN (@p" + (a.Count - 1) + ")"; }
            return rllType == 1 ? " AND Sts=1" : rllType == 2 ? " AND Sts IN (2,3)" : "";
        }

        /// <summary>deleteType 1 moves to the trash, 2 deletes for good.</summary>
        public void DeleteSingle(string appCode, int seqNo, int deleteType, int rllType, string batchNos, int isDelete)
        {
            List<object> a = new List<object> { seqNo, isDelete };
            // isDelete picks the list being acted on (the normal list or the trash); group-job
            // numbers are never touched here.
            string w = " WHERE SeqNo=@p0 AND IsDelete=@p1 AND JobBatchNo IS NULL" + Pick(rllType, batchNos, a);
            // Only deleteType 2 deletes; any other value sets IsDelete=1.
            DbHelperSQL.Execute(deleteType == 2 ? "DELETE FROM Fax_Send_Bill" + w : "UPDATE Fax_Send_Bill SET IsDelete=1" + w, a.ToArray());
        }

        /// <summary>Queues the chosen faxes again (st: the trash flag of the list); success = rows queued, fail = chosen rows still in the fax server.</summary>
        public void ReSendFax(string appCode, int seqNo, int st, int rllType, string batchNos, string start, out int success, out int fail)
        {
            List<object> a = new List<object> { seqNo, st };
            string w = " WHERE SeqNo=@p0 AND IsDelete=@p1 AND JobBatchNo IS NULL" + Pick(rllType, batchNos, a);
            // Counted before the update. The update sets Sts to 111, so counting afterwards would
            // also take in the rows just queued.
            fail = DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Send_Bill" + w + " AND Sts IN (111,112)", a.ToArray());
            // Rows already waiting or sending are left unchanged. Queued rows leave the trash
            // (IsDelete=0) and get new submit and send times.
            success = DbHelperSQL.Execute("UPDATE Fax_Send_Bill SET Sts=111, IsDelete=0, SubmitTime=NOW(), SendTime=NOW()" + w + " AND Sts NOT IN (111,112)", a.ToArray());
        }

        /// <summary>Admin view resend of rows by SysID (a comma list) on the company line.</summary>
        public void ReSendFaxE(string appCode, int seqNo, string lineNum, int isDelete, int batchType, string ids, ref int success, ref int fail)
        {
            // ids is split into an array for the IN list, and rows are limited to users on that
            // line.
            object[] a = { lineNum, DbHelperSQL.SplitQuoted(ids) };
            string w = " WHERE SysID IN (@p1) AND SeqNo IN (SELECT SeqNo FROM IB_SerUser WHERE LineNum=@p0)";
            fail = DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Send_Bill" + w + " AND Sts IN (111,112)", a);
            success = DbHelperSQL.Execute("UPDATE Fax_Send_Bill SET Sts=111, SubmitTime=NOW(), SendTime=NOW()" + w + " AND Sts NOT IN (111,112)", a);
        }

        /// <summary>Queues again the numbers of a group batch in a list state (stype as the list filters); ret 0 = done, total = numbers queued.</summary>
        public void Batch_ReSendFax_Single(string appCode, string batchNo, int seqNo, int stype, int isDelete, string ip, ref int ret, ref int total)
        {
            List<object> a = new List<object> { seqNo, batchNo };
            // stype 1 requeues sent numbers, 0 all numbers, and any other value the failed ones
            // (2, 3). Numbers still waiting or sending are skipped.
            string w = " WHERE SeqNo=@p0 AND JobBatchNo=@p1 AND Sts NOT IN (111,112)" + (stype == 1 ? " AND Sts=1" : stype == 0 ? "" : " AND Sts IN (2,3)");
            total = DbHelperSQL.Execute("UPDATE Fax_Send_Bill SET Sts=111, SubmitTime=NOW(), SendTime=NOW()" + w, a.ToArray());
            // ret is always 0.
            ret = 0;
        }

        /// <summary>isdo 1 moves the listed group batches to the trash, 2 deletes them and their numbers; ret = batches changed.</summary>
        public void DeleteGroup(string appCode, int seqNo, int isdo, int stype, string batchNos, ref int ret, int isDelete)
        {
            object[] a = { seqNo, isDelete, DbHelperSQL.SplitQuoted(batchNos) };
            string w = " WHERE SeqNo=@p0 AND IsDelete=@p1 AND BatchNo IN (@p2)";
            if (isdo == 2)
            {
                // The numbers are deleted first, because the subquery finds their batches through
                // Fax_Send_Job_Bill rows that the next statement removes.
                DbHelperSQL.Execute("DELETE FROM Fax_Send_Bill WHERE SeqNo=@p0 AND JobBatchNo IN (SELECT BatchNo FROM Fax_Send_Job_Bill" + w + ")", a);
                ret = DbHelperSQL.Execute("DELETE FROM Fax_Send_Job_Bill" + w, a);
            }
            else ret = DbHelperSQL.Execute("UPDATE Fax_Send_Job_Bill SET IsDelete=1" + w, a);
        }
    }
}
