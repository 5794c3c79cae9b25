// Fax.BLL, received faxes (missing from the first commit). Fax_Recv_Bill.ViewSts: 0 unread, 1 read;
// RecvType: 0 fax, 1 electronic envelope.
using System;
using System.Collections.Generic;
using System.Data;
using Fax.SQLServerDAL;

namespace Fax.BLL
{
    public class Fax_Recv_BillBl
    {
        /// <summary>
        /// The LEFT JOIN adds the owner's UserAccount and still keeps faxes that have no matching
        /// user row.
        /// </summary>
        const string Cols = "SELECT r.SysID, r.CallerNum, r.LineNum, r.Extension, r.Subject, r.Pages, r.FaxFile, r.RecvTime, r.ViewSts, u.UserAccount";

        /// <summary>WHERE of the inbox: owner (or company line for the admin view), trash flag, time span (checkTime 1 today, 2 week, 3 month), sender number, subject, read flag (-1 all).</summary>
        static string Where(bool admin, object owner, string fax, int checkTime, string begin, string end, string subject, int allot, int isDelete, List<object> a)
        {
            // owner always becomes @p0 and isDelete @p1. Each optional filter below names itself
            // @p{a.Count} before adding its value, so the names stay in step with the list. For
            // example, checkTime 2 with subject "x" gives @p2 = today minus 7 days and @p3 =
            // "%x%".
            a.Add(owner);
            a.Add(isDelete);
            string w = " FROM Fax_Recv_Bill r LEFT JOIN IB_SerUser u ON u.SeqNo=r.SeqNo WHERE " + (admin ? "r.LineNum=@p0" : "r.SeqNo=@p0") + " AND r.IsDelete=@p1";
            // Any checkTime outside 1 to 3 adds no time filter.
            if (checkTime >= 1 && checkTime <= 3) { w += " AND r.RecvTime>=@p" + a.Count; a.Add(DateTime.Today.AddDays(checkTime == 1 ? 0 : checkTime == 2 ? -7 : -30)); }
            // Convert.ToDateTime throws on text it cannot parse.
            if (!string.IsNullOrEmpty(begin)) { w += " AND r.RecvTime>=@p" + a.Count; a.Add(Convert.ToDateTime(begin)); }
            // Compares against the day after end, so every fax received on the end day is kept.
            if (!string.IsNullOrEmpty(end)) { w += " AND r.RecvTime<@p" + a.Count; a.Add(Convert.ToDateTime(end).AddDays(1)); }
            // The input is wrapped in %, and any % or _ the user types also acts as a wildcard.
            if (!string.IsNullOrEmpty(fax)) { w += " AND r.CallerNum LIKE @p" + a.Count; a.Add("%" + fax + "%"); }
            if (!string.IsNullOrEmpty(subject)) { w += " AND r.Subject LIKE @p" + a.Count; a.Add("%" + subject + "%"); }
            // An allot below zero keeps read and unread faxes alike.
            if (allot >= 0) { w += " AND r.ViewSts=@p" + a.Count; a.Add(allot); }
            return w;
        }

        public DataSet GetRecvFax(string appCode, int seqNo, string fax, int checkTime, string begin, string end, string subject, int allot, int isDelete,
            int pageSize, int pageIndex, int isTotal, ref int total)
        {
            List<object> a = new List<object>();
            string w = Where(false, seqNo, fax, checkTime, begin, end, subject, allot, isDelete, a);
            // DbHelperSQL.Page gets the columns, the FROM/WHERE part, the ordering (newest SysID
            // first) and the page values, and fills total.
            return DbHelperSQL.Page(Cols, w, "r.SysID DESC", pageSize, pageIndex, out total, a.ToArray());
        }

        public DataSet GetRecvFaxE(string appCode, int seqNo, string lineNum, string fax, int checkTime, string begin, string end, string extension, string account,
            string subject, int allot, int isDelete, int pageSize, int pageIndex, int isTotal, ref int total)
        {
            List<object> a = new List<object>();
            // Extra is appended after Where so that its placeholder numbers continue from the ones
            // Where used.
            string w = Where(true, lineNum, fax, checkTime, begin, end, subject, allot, isDelete, a) + Extra(extension, account, a);
            return DbHelperSQL.Page(Cols, w, "r.SysID DESC", pageSize, pageIndex, out total, a.ToArray());
        }

        static string Extra(string extension, string account, List<object> a)
        {
            string w = "";
            // Extension and account are exact matches, not LIKE.
            if (!string.IsNullOrEmpty(extension)) { w += " AND r.Extension=@p" + a.Count; a.Add(extension); }
            if (!string.IsNullOrEmpty(account)) { w += " AND u.UserAccount=@p" + a.Count; a.Add(account); }
            return w;
        }

        public DataSet GetRecv_Fax_Num_Excel(string appCode, int seqNo, string fax, int checkTime, string begin, string end, string subject, int allot, int isDelete)
        {
            List<object> a = new List<object>();
            // Same filters as GetRecvFax but with no paging, so every matching row is returned for
            // the export.
            return DbHelperSQL.Query(Cols + Where(false, seqNo, fax, checkTime, begin, end, subject, allot, isDelete, a) + " ORDER BY r.SysID DESC", a.ToArray());
        }

        public DataSet GetRecv_Fax_Num_Excel_E(string appCode, int seqNo, string lineNum, string fax, int checkTime, string begin, string end, string extension,
            string account, string subject, int allot, int isDelete)
        {
            List<object> a = new List<object>();
            string w = Where(true, lineNum, fax, checkTime, begin, end, subject, allot, isDelete, a) + Extra(extension, account, a);
            return DbHelperSQL.Query(Cols + w + " ORDER BY r.SysID DESC", a.ToArray());
        }

        /// <summary>type 1 moves inbox faxes to the trash, 2 deletes inbox faxes for good, 3 deletes trash faxes for good; delType 2 = the listed SysIDs, else all. rows = rows changed.</summary>
        public void DelRecvFax(string appCode, int seqNo, int type, int delType, string ids, ref int rows)
        {
            // seqNo is @p0, so only the user's own faxes are touched.
            List<object> a = new List<object> { seqNo };
            // Only type 3 targets trash rows. Every other type targets inbox rows.
            string w = " WHERE SeqNo=@p0 AND IsDelete=" + (type == 3 ? "1" : "0");
            // The ids text goes through DbHelperSQL.SplitQuoted and is bound as @p1 inside IN.
            if (delType == 2) { w += " AND SysID IN (@p1)"; a.Add(DbHelperSQL.SplitQuoted(ids)); }
            // Only type 1 is a soft move. Any other type deletes rows, so for example a type 0
            // acts like type 2.
            rows = DbHelperSQL.Execute(type != 1 ? "DELETE FROM Fax_Recv_Bill" + w : "UPDATE Fax_Recv_Bill SET IsDelete=1" + w, a.ToArray());
        }

        public void GetRecvFax_TotalRows(string appCode, int seqNo, int viewSts, int recvType, out int total)
        {
            // Counts only the faxes not in the trash, for one read state and one receive type.
            total = DbHelperSQL.Count("SELECT COUNT(*) FROM Fax_Recv_Bill WHERE SeqNo=@p0 AND ViewSts=@p1 AND RecvType=@p2 AND IsDelete=0", seqNo, viewSts, recvType);
        }

        /// <summary>faxType 1 received, 2 sent single, 3 sent group.</summary>
        static string Table(int faxType)
        {
            // Any faxType other than 1 or 3 picks Fax_Send_Bill. The table name is concatenated
            // into the SQL but can only be one of these three.
            return faxType == 1 ? "Fax_Recv_Bill" : faxType == 3 ? "Fax_Send_Job_Bill" : "Fax_Send_Bill";
        }

        public DataTable GetSubject(int faxType, string appCode, int seqNo, string sysID)
        {
            // SeqNo is part of the WHERE, so another user's SysID returns no row.
            return DbHelperSQL.Table("SELECT Subject FROM " + Table(faxType) + " WHERE SeqNo=@p0 AND SysID=@p1", seqNo, sysID);
        }

        public void UpdateFaxSubject(int faxType, string appCode, int seqNo, string sysID, string subject)
        {
            DbHelperSQL.Execute("UPDATE " + Table(faxType) + " SET Subject=@p2 WHERE SeqNo=@p0 AND SysID=@p1", seqNo, sysID, subject);
        }

        public void UpdateFaxViewSts(string appCode, int seqNo, string sysID, out int rows)
        {
            // rows is 0 when the SysID is not the user's. Trash rows are updated as well.
            rows = DbHelperSQL.Execute("UPDATE Fax_Recv_Bill SET ViewSts=1 WHERE SeqNo=@p0 AND SysID=@p1", seqNo, sysID);
        }
    }
}
