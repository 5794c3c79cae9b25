/*
 * Reads the city, state and company master tables and saves one company row, choosing insert or
 * update by whether Sysid is null. Each method builds a parameterized SqlCommand and hands it to
 * the inherited GetDataTable or ExecuteNonQuery helpers, so no connection is opened here. add
 * reports its outcome as a JsonMessage instead of throwing. GetCompanyDetails filters on the
 * instance's own Sysid, so that must be set before it is called.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebApp.Database;
using WebApp.Models;
using System.Data;


namespace WebApp.BAL
{
    public class Bll_Company: CompanyModels 
    {
        /// <summary>
        /// Returns only the id and name columns, such as for filling a city list. Rows are neither
        /// filtered nor ordered.
        /// </summary>
        public DataTable GetCity()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"select SYS_ID,CITY_NAME FROM MASTER_CITY";
            return GetDataTable(cmd);
        }

        /// <summary>
        /// Despite its name, it returns every column of every company row, not just the ids.
        /// </summary>
        public DataTable GetCompanySysId()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"select * from MASTER_COMPANY";
            return GetDataTable(cmd);
        }
        /// <summary>
        /// Works like GetCity but for states: id and name only, unfiltered and unordered.
        /// </summary>
        public DataTable GetState()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"select SYS_ID,STATE_NAME FROM MASTER_STATE";
            return GetDataTable(cmd);
        }
        /// <summary>
        /// Saves the model and turns any exception into an error JsonMessage. Callers therefore get
        /// a message back and never an exception.
        /// </summary>
        public JsonMessage add(CompanyModels company)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.AddWithValue("@company_name", company.CompanyName);
                // Optional fields become an empty string because AddWithValue with a null value
                // leaves the parameter unsent, and SQL Server then rejects the statement.
                // CompanyName gets no such default.
                cmd.Parameters.AddWithValue("@gst_no", company.GstNo == null ? "" : company.GstNo);
                cmd.Parameters.AddWithValue("@panno", company.PanNo == null ? "" : company.PanNo);
                cmd.Parameters.AddWithValue("@address1", company.Address1 == null ? "" : company.Address1);
                cmd.Parameters.AddWithValue("@address2", company.Address2 == null ? "" : company.Address2);
                cmd.Parameters.AddWithValue("@pincode", company.Pincode == null ? "" : company.Pincode);
                cmd.Parameters.AddWithValue("@city", company.city == null ? "" : company.city);
                cmd.Parameters.AddWithValue("@state", company.State == null ? "" : company.State);
                cmd.Parameters.AddWithValue("@telephoneno", company.Telephoneno == null ? "" : company.Telephoneno);
                cmd.Parameters.AddWithValue("@mobileno", company.Mobileno == null ? "" : company.Mobileno);
                cmd.Parameters.AddWithValue("@email", company.Email == null ? "" : company.Email);
                cmd.Parameters.AddWithValue("@bankname", company.BankName == null ? "" : company.BankName);
                cmd.Parameters.AddWithValue("@branchname", company.BranchName == null ? "" : company.BranchName);
                cmd.Parameters.AddWithValue("@accountholdername", company.AccountHolderName == null ? "" : company.AccountHolderName);
                cmd.Parameters.AddWithValue("@accountnumber", company.AccountNumber == null ? "" : company.AccountNumber);
                cmd.Parameters.AddWithValue("@ifscecode", company.IfscCode == null ? "" : company.IfscCode);
                // A null Sysid means a new company. The same test at the end picks the added or
                // updated message, so both checks must stay in step.
                if (company.Sysid == null)
                {
                    cmd.CommandText = "Insert Into MASTER_COMPANY(company_name,gst_no,panno,address1,address2,pincode,city,state,telephoneno,mobileno,email,bankname,branchname,accountholdername,accountnumber,ifscecode) values(@company_name,@gst_no,@panno,@address1,@address2,@pincode,@city,@state,@telephoneno,@mobileno,@email,@bankname,@branchname,@accountholdername,@accountnumber,@ifscecode)";
                }
                else
                {
                    // @sys_id is bound only for the update, since the insert statement does not
                    // name the sys_id column.
                    cmd.Parameters.AddWithValue("@sys_id", company.Sysid);
                    cmd.CommandText = "UPDATE MASTER_COMPANY Set company_name=@company_name,gst_no=@gst_no,panno=@panno,address1=@address1,address2=@address2,pincode=@pincode,city=@city,state=@state,telephoneno=@telephoneno,mobileno=@mobileno,email=@email,bankname=@bankname,branchname=@branchname,accountholdername=@accountholdername,accountnumber=@accountnumber,ifscecode=@ifscecode where sys_id=@sys_id";
                }
                ExecuteNonQuery(cmd);

                if (company.Sysid == null)
                {
                    return Config.NotificationMessage.AddedMessage();
                }
                else
                {
                    return Config.NotificationMessage.UpdatedMessage();
                }
            }
            catch (Exception ex)
            {
                // For example, a failing insert returns ErrorMessage with the SQL error text
                // instead of AddedMessage.
                return Config.NotificationMessage.ErrorMessage(ex.Message);
            }
        }
        /// <summary>
        /// Looks up the row whose sys_id equals this object's Sysid, so set Sysid on the instance
        /// first. An id with no match gives an empty table, and errors are rethrown unchanged.
        /// </summary>
        public DataTable GetCompanyDetails()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "select * from MASTER_COMPANY where sys_id=@sys_id";
                cmd.Parameters.AddWithValue("@sys_id", this.Sysid);
                return GetDataTable(cmd);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
