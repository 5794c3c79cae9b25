/*
 * Stores expense entries and their detail lines in SQL Server, lists the non-deleted expense heads
 * and loads an entry back for editing. add writes or updates the Expenseentry header and returns
 * its key. adddetails takes an entry key, such as the one add returns, and writes ExpenseDetails
 * rows against it. Company and user ids come from Config, and every command runs through helpers
 * inherited from ExpenseModels. adddetails also writes the inherited sysid member, and that member
 * picks the message it returns.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using WebApp.DAL;
using System.Data.SqlClient;
using WebApp.Models.Common;
using WebApp.Models.Product;
using WebApp.Models.Master;
using WebApp.Models.Sales;

namespace WebApp.BAL.Master
{
    public class Bll_Expense : ExpenseModels
    {

        /// <summary>
        /// Returns only rows with isdeleted=0, with expansename renamed to name so callers read the
        /// columns as name and sysid.
        /// </summary>
        public DataTable getexpense()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "SELECT expansename name,sysid from MasterExpanse where isdeleted=0";
            return GetDataTable(cmd);
        }
        /// <summary>
        /// Only a null Stock.sysid counts as new and gets an insert. Any other value, including an
        /// empty string, takes the update path and is used as the WHERE key. Both paths bind the
        /// same six header parameters first.
        /// </summary>
        public object add( ExpenseModels Stock)
        {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.AddWithValue("@entry_date", Stock.entrydate);
                cmd.Parameters.AddWithValue("@description", Stock.description == null ? "" : Stock.description);
                cmd.Parameters.AddWithValue("@company_sysid", Config.Company.Sys_Id);
                cmd.Parameters.AddWithValue("@created_by", Config.Usr.Sys_Id);
                cmd.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);
                cmd.Parameters.AddWithValue("@total", Stock.totalamount);
                if (Stock.sysid == null)
                {
                    // The trailing SELECT SCOPE_IDENTITY() makes ExecuteScalar return the identity
                    // of the row just inserted, so a new row with key 42 returns the string "42".
                    cmd.CommandText = "Insert Into Expenseentry(entrydate,description,total,companysysid,createdby,createddate) values\r\n                                      (@entry_date,@description,@total,@company_sysid,@created_by,@created_date);select SCOPE_IDENTITY()";
                    return ExecuteScalar(cmd).ToString();
                }
                else
                {
                    // The created_by and created_date parameters stay bound, but this UPDATE does
                    // not reference them, so the original creator columns are left unchanged.
                    cmd.Parameters.AddWithValue("@sys_id", Stock.sysid);
                    cmd.Parameters.AddWithValue("@modified_by", Config.Usr.Sys_Id);
                    cmd.Parameters.AddWithValue("@modified_date", Config.DatatypeEx.GetDbDateTime);
                    cmd.CommandText = "update Expenseentry SET entrydate=@entry_date,total=@total,\r\n                                   description=@description,companysysid=@company_sysid,updatedby=@modified_by,updateddate=@modified_date where sysid=@sys_id";
                    ExecuteNonQuery(cmd);
                    // The caller's key is returned as given, so both branches hand back something
                    // usable as entry_sysid for adddetails.
                    return Stock.sysid;
                }            
        }
        /// <summary>
        /// Walks every line in Stock.expenselist after BeginTransaction. A line whose isdeleted
        /// text is "Delete" is inserted or updated, and any other line that has a key is flagged
        /// isdeleted=1. An exception is not rethrown; it comes back as an error JsonMessage
        /// carrying ex.Message.
        /// </summary>
        public JsonMessage adddetails(ExpenseModels Stock,string entry_sysid)
        {
            try
            {

                BeginTransaction();
                foreach (expenselist list in Stock.expenselist)
                {
                    SqlCommand cmd = new SqlCommand();

                    // The comparison uses the ToString text and is exact and case-sensitive, so
                    // "delete" or "DELETE" goes to the else branch.
                    if (list.isdeleted.ToString() == "Delete")
                    {
                        cmd.Parameters.AddWithValue("@expensesysid", list.expensesysid);
                        cmd.Parameters.AddWithValue("@description", list.description==null ? "" : list.description);
                        cmd.Parameters.AddWithValue("@paymode", list.paymode);
                        cmd.Parameters.AddWithValue("@refrense", list.refrense==null ? "" : list.refrense);
                        cmd.Parameters.AddWithValue("@amount", list.amount);
                        cmd.Parameters.AddWithValue("@entry_sysid", entry_sysid);
                               if (list.sysid == "" || list.sysid == null)
                                {
                                    cmd.CommandText = "INSERT INTO ExpenseDetails(entrysysid,expenseid,expensedesc,paymode,refrense,amount) \r\n                        values (@entry_sysid,@expensesysid,@description,@paymode,@refrense,@amount);";
                                }
                               else
                                {
                                    // This writes the inherited sysid member, not a local. The
                                    // last updated line's key is what the check after the loop
                                    // sees.
                                    sysid = list.sysid;
                                    cmd.Parameters.AddWithValue("@sys_id", list.sysid);
                                    cmd.CommandText = "update ExpenseDetails SET entrysysid=@entry_sysid,expenseid=@expensesysid,\r\n                                    expensedesc=@description,paymode=@paymode,refrense=@refrense,amount=@amount                                             \r\n                                                    where sysid=@sys_id";
                                }
                        ExecuteNonQuery(cmd);
                    }
                    else
                    {
                        // A line with no key has no stored row, so there is nothing to flag and
                        // the line is skipped.
                        if (list.sysid != "" && list.sysid != null)
                        {
                            cmd.CommandText = "update ExpenseDetails SET isdeleted=1 where sysid=@sys_id";
                            cmd.Parameters.AddWithValue("@sys_id", list.sysid);
                            ExecuteNonQuery(cmd);
                        }
                    }

                }
                // Chooses the updated message when sysid is non-empty, for example after any line
                // above took the update path. An all-new batch leaves it unset and gets the added
                // message.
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
        public DataSet GetEditValues(ExpenseModels stock)
        {
            SqlCommand cmd = new SqlCommand();
            // Runs the stored procedure edit_expense for the entry key and the current company,
            // and returns every result set it produces as one DataSet.
            cmd.CommandText = "edit_expense";
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Sys_Id", stock.sysid);
            cmd.Parameters.AddWithValue("@Companysysid", Config.Company.Sys_Id);
            return GetDataSet(cmd);
        }
    }
}
