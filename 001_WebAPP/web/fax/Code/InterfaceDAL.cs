// InterfaceDAL: data of the partner/charge pages under InterfaceWeb (missing from the first commit).
// Answers are JSON as the pages' grids read them: {page:1,total:N,rows:[...]}.
using System;
using System.Collections.Generic;
using System.Data;
using Fax.SQLServerDAL;
using Newtonsoft.Json;

namespace InterfaceDAL
{
    public class LoginInfo
    {
        public int SeqNo { get; set; }
        public int CompID { get; set; }
        public string UserName { get; set; }
    }

    public class ExtensionInfo
    {
        public string Extension { get; set; }
        public int SeqNo { get; set; }
    }

    public class ClientProductList
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
    }

    public class ClientUserDb
    {
        /// <summary>The user signed in with that session, or null.</summary>
        public static LoginInfo GetLoginUserInfoBySession(string sessionID, string sessionKey)
        {
            Renravex.User.UserBaseEntity u = Renravex.Authentication.Web.UserAuthentication.GetUserBySession(sessionID, sessionKey);
            return u == null ? null : DbHelperSQL.First<LoginInfo>("SELECT SeqNo, CompID, UserAccount AS UserName FROM IB_SerUser WHERE SeqNo=@p0", u.UserSeqNo);
        }
    }

    public static class GetProductsList
    {
        /// <summary>
        /// Lists the products that are linked to the client through IB_ClientProduct. The list is
        /// empty when nothing is linked, and a product linked twice appears twice.
        /// </summary>
        public static IList<ClientProductList> GetClientProductList(int seqNo)
        {
            List<ClientProductList> list = new List<ClientProductList>();
            foreach (DataRow r in DbHelperSQL.Table("SELECT p.ProductID, p.ProductName FROM IB_ClientProduct c JOIN IB_Product p ON p.ProductID=c.ProductID WHERE c.SeqNo=@p0", seqNo).Rows)
                list.Add(DbHelperSQL.ToModel<ClientProductList>(r));
            return list;
        }
    }

    public static class IClientCostDB
    {
        /// <summary>
        /// Wraps a whole result in the grid shape. page is always 1 and total is the row count, so
        /// all rows go out in one answer. The outer keys are written unquoted, as a JavaScript
        /// object literal, and Json.NET writes the DataTable as an array of one object per row.
        /// </summary>
        static string Grid(DataTable t)
        {
            return "{page:1,total:" + t.Rows.Count + ",rows:" + JsonConvert.SerializeObject(t) + "}";
        }

        /// <summary>
        /// Stored amounts are kept in units of 1/10000 yuan, and this divides them down for
        /// display. For example, an Amount of 123400 is shown as 12.34.
        /// </summary>
        const string AccountCols = "SELECT a.ID, a.SeqNo, a.AccountType, a.Amount/10000 AS Amount, a.FreezeAmount/10000 AS FreezeAmount FROM IB_Account a";

        public static string GetAccountBySeqNoAndProductId(string seqNo, string productId)
        {
            // Both ids come in as text and Convert.ToInt32 converts them, so null becomes 0 and
            // non-numeric text throws. The join keeps only the accounts whose DeviceType matches
            // the product's.
            return Grid(DbHelperSQL.Table(AccountCols + " JOIN IB_Product p ON p.DeviceType=a.DeviceType WHERE a.SeqNo=@p0 AND p.ProductID=@p1", Convert.ToInt32(seqNo), Convert.ToInt32(productId)));
        }

        public static string GetFaxCompAccount(int seqNo, int deviceType, int accountType, int state)
        {
            return Grid(DbHelperSQL.Table(AccountCols + " WHERE a.SeqNo=@p0 AND a.DeviceType=@p1 AND a.AccountType=@p2", seqNo, deviceType, accountType));
        }

        /// <summary>The company's extensions when the given one belongs to it, else null.</summary>
        public static IList<ExtensionInfo> CheckRelation_FaxCompany_Extension(int compID, string extension)
        {
            // Reads the extensions of the company (UserType 4 rows) in Extension order, then tests
            // membership in memory with an exact, case-sensitive string compare.
            DataTable t = DbHelperSQL.Table("SELECT Extension, SeqNo FROM IB_SerUser WHERE CompID=@p0 AND UserType=4 ORDER BY Extension", compID);
            List<ExtensionInfo> list = new List<ExtensionInfo>();
            foreach (DataRow r in t.Rows) list.Add(DbHelperSQL.ToModel<ExtensionInfo>(r));
            return list.Exists(e => e.Extension == extension) ? list : null;
        }

        /// <summary>Moves fee (1/10000 yuan) from the company's account accountOut to the extension's fax account; code 1 done, -1 refused (err says why).</summary>
        public static void ClientAccountRecharge(int subSeqNo, int compSeqNo, int accountOut, long fee, ref int code, ref string err)
        {
            // code starts at -1, so every early return reports a refusal and only a full run
            // reaches code 1.
            code = -1;
            if (fee <= 0) { err = "fee"; return; }
            // The extension must be an IB_SerUser row of that company. Otherwise nothing is
            // changed.
            if (DbHelperSQL.Count("SELECT COUNT(*) FROM IB_SerUser WHERE SeqNo=@p0 AND CompID=@p1", subSeqNo, compSeqNo) == 0) { err = "not an extension of the company"; return; }
            // The debit runs first and changes a row only when the account ID belongs to the
            // company and holds at least fee, so a refusal leaves every balance as it was. With
            // Amount 50000 and fee 30000 one row changes and 20000 remains. With fee 60000 no row
            // changes and err is "balance".
            if (DbHelperSQL.Execute("UPDATE IB_Account SET Amount=Amount-@p2 WHERE ID=@p0 AND SeqNo=@p1 AND Amount>=@p2", accountOut, compSeqNo, fee) != 1) { err = "balance"; return; }
            // Credits the extension's account with DeviceType 50 and AccountType 1. The number of
            // rows this changes is not checked.
            DbHelperSQL.Execute("UPDATE IB_Account SET Amount=Amount+@p1 WHERE SeqNo=@p0 AND DeviceType=50 AND AccountType=1", subSeqNo, fee);
            // Runs after the credit, so the Balance column of the stock entry is the extension's
            // new amount.
            DbHelperSQL.Execute("INSERT INTO IB_UserStockList (SeqNo,DeviceType,StockType,Amount,Balance,Remark,CrDate) SELECT SeqNo,50,1,@p1,Amount,@p2,NOW() FROM IB_Account WHERE SeqNo=@p0 AND DeviceType=50 AND AccountType=1",
                subSeqNo, fee, "recharge by company " + compSeqNo);
            code = 1;
        }

        /// <summary>Balance in yuan of an account; code -1 when there is none.</summary>
        public static decimal GetClientAccountBalance(int seqNo, int deviceType, int accountType, int state, ref int code, ref string err)
        {
            // Scalar gives null when no account matches the SeqNo, DeviceType and AccountType.
            // That case returns 0 with code -1.
            object v = DbHelperSQL.Scalar("SELECT Amount FROM IB_Account WHERE SeqNo=@p0 AND DeviceType=@p1 AND AccountType=@p2", seqNo, deviceType, accountType);
            if (v == null) { code = -1; err = "no account"; return 0; }
            code = 1;
            // The stored integer is changed to yuan by Global.ChangeRateFromDb.
            return Global.ChangeRateFromDb(Convert.ToInt64(v));
        }
    }
}
