/*
 * Records payments against purchase and sales entries and lists the entries that still have money
 * owed. Getpurchasedetails and GetSalesdetails work out each entry's balance as its total minus
 * the sum of matching non-deleted PAYMENTS rows, and keep only positive balances. PaymentDetails
 * writes one PAYMENTS row per submitted line. GetEditValues and Delete act on every PAYMENTS row
 * that shares a billno. All SQL runs through helpers inherited from PaymentEntryModels.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using WebApp.DAL;
using System.Data.SqlClient;
using WebApp.Models.Product;
using WebApp.Models.Sales;
using WebApp.Models.Master;
using WebApp.Models.Common;

namespace WebApp.BAL.Payment
{
    public class Bll_Payment : PaymentEntryModels
    {
        public DataTable GetBillno()
        {
            SqlCommand cmd = new SqlCommand();
            // GROUP BY billno returns each bill number once. The literal billno values 'sales' and
            // 'purchase' are left out, and no isdeleted condition is applied.
            cmd.CommandText = "  select billno from PAYMENTS where billno!='sales' and billno!='purchase' group by billno";
            return GetDataTable(cmd);
        }
        public DataTable Getpurchasedetails(string suppliersysid)
        {
            SqlCommand cmd = new SqlCommand();
            // Example: a purchase with total 1000 and non-deleted supplier payments of 300 and 200
            // gets balance 500 and is listed; once 1000 has been paid its balance is 0 and it
            // drops out. The subquery is repeated in WHERE because SQL Server cannot refer to the
            // balance alias there. Style 101 formats the date as mm/dd/yyyy.
            cmd.CommandText = "select sys_id,  \r\n           purchaseno,    \r\n          convert(varchar(10),entry_date,101)entrydate,\r\n          (total-(select ISNULL(sum(amount),0) from PAYMENTS where trans_id=PE.sys_id and type='supplier' and isdeleted=0))balance,\r\n          total\r\n           FROM PURCHASE_ENTRY PE\r\n           INNER JOIN MasterCustomer MC on MC.sysid=PE.supplier_sysid and type='supplier' and MC.isdeleted=0\r\n            WHERE PE.isdeleted=0 and supplier_sysid=@sysid and  (total-(select ISNULL(sum(amount),0) from PAYMENTS where trans_id=PE.sys_id and type='supplier' and isdeleted=0))>0";
            cmd.Parameters.AddWithValue("@sysid", suppliersysid);
            return GetDataTable(cmd);
        }
        public DataTable GetSalesdetails(string customersysid)
        {
            SqlCommand cmd = new SqlCommand();
            // This mirrors the purchase query for customers. It keys payments on SE.sysid with
            // type 'customer' and reads SALES_ENTRY columns such as invoiceno and entrydate.
            cmd.CommandText = "select SE.sysid,  \r\n                   invoiceno,    \r\n                  convert(varchar(10),entrydate,101)entrydate,\r\n                  (total-(select ISNULL(sum(amount),0) from PAYMENTS where trans_id=SE.sysid and type='customer' and isdeleted=0))balance,\r\n                  total\r\n                 FROM SALES_ENTRY SE       \r\n                   INNER JOIN MasterCustomer MC on MC.sysid=SE.customersysid and type='customer' and MC.isdeleted=0\r\n                    WHERE SE.isdeleted=0 and customersysid=@sysid and  (total-(select ISNULL(sum(amount),0) from PAYMENTS where trans_id=SE.sysid and type='customer' and isdeleted=0))>0";
            cmd.Parameters.AddWithValue("@sysid", customersysid);
            return GetDataTable(cmd);
        }
        /// <summary>
        /// When PaymentDetails is null, nothing is written and no transaction is begun, but a
        /// success message is still returned. A failure on any line is caught and returned as an
        /// error message instead of being thrown.
        /// </summary>
        public JsonMessage PaymentDetails(PaymentEntryModels Payment)
        {
            try
            {
                if (Payment.PaymentDetails != null)
                {
                    BeginTransaction();
                    foreach (PaymentModels list in Payment.PaymentDetails)
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Parameters.AddWithValue("@billno", list.billno);
                        cmd.Parameters.AddWithValue("@billdate", list.billdate);
                        cmd.Parameters.AddWithValue("@type", list.type);
                        cmd.Parameters.AddWithValue("@typeid", list.typeid);
                        cmd.Parameters.AddWithValue("@mode", list.mode);
                        // A null paidamount is sent as an empty string and a null amount as "0",
                        // so the database receives a value rather than a missing parameter.
                        cmd.Parameters.AddWithValue("@paidamount", list.paidamount == null ? "" : list.paidamount);
                        cmd.Parameters.AddWithValue("@trans_id", list.trans_id);
                        cmd.Parameters.AddWithValue("@trans_no", list.trans_no);
                        cmd.Parameters.AddWithValue("@trans_date", list.trans_date);
                        cmd.Parameters.AddWithValue("@companysysid", Config.Company.Sys_Id);
                        cmd.Parameters.AddWithValue("@amount", list.amount == null ? "0" : list.amount);
                        cmd.Parameters.AddWithValue("@createdby", Config.Usr.Sys_Id);
                        cmd.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);
                        cmd.Parameters.AddWithValue("@trans_total", list.trans_total);
                        cmd.Parameters.AddWithValue("@balance", list.balance);

                        // A line with a null or empty sysid becomes a new PAYMENTS row. Any other
                        // line overwrites the row with that sysid and stamps updatedby and
                        // updated_date instead of the creator columns.
                        if (list.sysid == "" || list.sysid == null)
                        {
                            cmd.CommandText = "insert into payments(billno,billdate,type,typeid,mode,paidamount,trans_id,trans_no,trans_date,amount,createdby,created_date,companysysid,trans_total,balance)\r\n                            values(@billno,@billdate,@type,@typeid,@mode,@paidamount,@trans_id,@trans_no,@trans_date,@amount,@createdby,@created_date,@companysysid,@trans_total,@balance)";
                            
                            ExecuteNonQuery(cmd);
                        }
                        else
                        {
                            cmd.CommandText = "update payments set billno=@billno,billdate=@billdate,\r\n                           type=@type,typeid=@typeid,mode=@mode,paidamount=@paidamount,\r\n                           trans_id=@trans_id,trans_no=@trans_no,trans_date=@trans_date,amount=@amount,updatedby=@updatedby,updated_date=@updated_date,companysysid=@companysysid,trans_total=@trans_total,balance=@balance where sysid=@sysid";
                            cmd.Parameters.AddWithValue("@updatedby", Config.Usr.Sys_Id);
                            cmd.Parameters.AddWithValue("@updated_date", Config.DatatypeEx.GetDbDateTime);
                            cmd.Parameters.AddWithValue("@sysid", list.sysid);
                            ExecuteNonQuery(cmd);
                        }
                    }
                }
                // The message depends on the inherited sysid member, which this method does not
                // assign.
                if (sysid == null || sysid == "")
                    return Config.NotificationMessage.AddedMessage();
                else
                    return Config.NotificationMessage.UpdatedMessage();
            }
            catch (Exception ex)
            {
                return Config.NotificationMessage.ErrorMessage(ex.Message);
            }
        }

        public DataTable GetEditValues(string billno)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Returns every PAYMENTS row for the bill, with dates in mm/dd/yyyy. There is no
                // isdeleted condition, so rows flagged by Delete are returned too.
                cmd.CommandText = "select sysid,billno,convert(varchar(10),billdate,101)billdate,type,typeid,mode,description,paidamount,trans_id,trans_no,convert(varchar(10),trans_date,101)trans_date,amount,balance,trans_total                      \r\n from PAYMENTS where billno=@billno";
                cmd.Parameters.AddWithValue("@billno", billno);
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public JsonMessage Delete(string billno)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();

                // This is a soft delete of every row with the bill number. Flagged rows then fall
                // out of the isdeleted=0 sums in the two balance queries, which raises those
                // entries' balances again. Errors are rethrown here, unlike in PaymentDetails.
                cmd.CommandText = "update PAYMENTS Set isdeleted=1 where billno=@billno";
                cmd.Parameters.AddWithValue("@billno", billno);
                ExecuteNonQuery(cmd);
                return Config.NotificationMessage.DeletedMessage();
            }
            catch (Exception) { throw; }
        }
    }
}
