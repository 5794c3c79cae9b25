/*
 * Saves purchase entries and their detail lines, soft-deletes them, and loads them for editing or
 * for a paged list. Detail rows point at their entry through purchase_id, and Delete marks an
 * entry and all its details in one batch. Deletion sets isdeleted=1 instead of removing rows.
 * Reads go through stored procedures.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using WebApp.Database;
using WebApp.Models;
using System.Data;

namespace WebApp.BAL
{
    public class Bll_Purchase : CustomerModels
    {
        /// <summary>
        /// A null SysId inserts a new entry and returns its id from SCOPE_IDENTITY as a string.
        /// Otherwise it updates and returns SysId unchanged.
        /// </summary>
        public object add(CustomerModels customer)
        {
            // There is no try block here, so a failing statement propagates straight to the
            // caller.
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.AddWithValue("@name", customer.Name);
            cmd.Parameters.AddWithValue("@mobile", customer.Mobile);
            cmd.Parameters.AddWithValue("@address", customer.Address);
            if (customer.SysId == null)
            {
                cmd.CommandText = "Insert Into PURCHASE_ENTRY(name,mobile,address) values(@name,@mobile,@address);select SCOPE_IDENTITY()";
                // The batch runs the insert and then SCOPE_IDENTITY in the same scope. The value
                // read is therefore the id from this insert, not one made by another statement.
                return ExecuteScalar(cmd).ToString();
            }
            else
            {
                cmd.Parameters.AddWithValue("@sys_id", customer.SysId);
                cmd.CommandText = "update PURCHASE_ENTRY SET name=@name,mobile=@mobile,address=@address where sys_id=@sys_id";
                ExecuteNonQuery(cmd);
                return customer.SysId;
            }
           

        }
       
        /// <summary>
        /// Saves or soft-deletes one detail line and returns true; errors are rethrown unchanged.
        /// </summary>
        public object adddetails(CustomerOrderDetailsModel purchasedetail)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // When IsDelete equals "Delete", the line is inserted, or updated by SysId. Any
                // other value, null included, marks the row with that SysId as deleted.
                if (purchasedetail.IsDelete == "Delete")
                {
                    cmd.Parameters.AddWithValue("@PURCHASE_ID", purchasedetail.PurchaseEntry_Id);
                    cmd.Parameters.AddWithValue("@ProductName", purchasedetail.ProductName);
                    cmd.Parameters.AddWithValue("@Qty", purchasedetail.Qty);
                    cmd.Parameters.AddWithValue("@Rate", purchasedetail.Rate);
                    cmd.Parameters.AddWithValue("@Total", purchasedetail.Total);
                    if (purchasedetail.SysId == null)
                    {
                        cmd.CommandText = "Insert Into PURCHASE_DETAILS(purchase_id,product_name,qty,rate,total) values(@PURCHASE_ID,@ProductName,@Qty,@Rate,@Total)";
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@sys_id", purchasedetail.SysId);
                        cmd.CommandText = "update PURCHASE_DETAILS SET purchase_id=@PURCHASE_ID,product_name=@ProductName,qty=@Qty,rate=@Rate,total=@Total where sys_id=@sys_id";
                    }
                }
                else
                {
                    // Only @sys_id is bound in this branch, so the other detail fields are
                    // ignored.
                    cmd.Parameters.AddWithValue("@sys_id", purchasedetail.SysId);
                    cmd.CommandText = "update PURCHASE_DETAILS SET isdeleted=1 where sys_id=@sys_id";
                }
                ExecuteNonQuery(cmd).ToString();
             
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
       
        /// <summary>
        /// Passes the entry's SysId to Edit_Purchase_List and returns every result set it produces
        /// as one DataSet.
        /// </summary>
        public DataSet GetEditValues(CustomerModels customer)
        {

            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Edit_Purchase_List";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Sys_Id", customer.SysId);
            return GetDataSet(cmd);
        }
        public object Delete(int id)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Both statements share @sysid: details are matched by purchase_id and the entry
                // by sys_id. For example, id 5 marks the details with purchase_id 5 and then entry
                // 5.
                cmd.CommandText = @"update PURCHASE_DETAILS set isdeleted=1 where purchase_id=@sysid;update PURCHASE_ENTRY set isdeleted=1 where sys_id=@sysid";
                cmd.Parameters.AddWithValue("@sysid", id);
                ExecuteNonQuery(cmd);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Forwards the paging, search and sort values to Getpurchase_List, which does the
        /// filtering. The parameter names match the product and user list procedures.
        /// </summary>
        public DataSet BindDatatable(int pageno, int pagesize, string searchtext, string searchby, string ordercolumn, string orderdir)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "Getpurchase_List";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@intPageNo", pageno);
                cmd.Parameters.AddWithValue("@intPageSize", pagesize);
                cmd.Parameters.AddWithValue("@strSearchBy", searchby);
                cmd.Parameters.AddWithValue("@strSearchText", searchtext);
                cmd.Parameters.AddWithValue("@strOrderBy", ordercolumn);
                cmd.Parameters.AddWithValue("@strOrderdir", orderdir);
                return GetDataSet(cmd);

            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
