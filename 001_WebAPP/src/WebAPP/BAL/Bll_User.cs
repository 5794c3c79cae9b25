/*
 * Manages user accounts: the user-type list, insert or update with a login-name duplicate check,
 * soft delete, single-user lookup and a paged list. Passwords go through
 * Config.Common.EncryptPassword on every save, the same step Bll_Login applies before matching. A
 * changed password must therefore arrive as plain input. Lookup by id reads the instance's own
 * Sys_Id. Deletes set isdeleted=1, which also makes the login query skip the user.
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
    public class Bll_User : UserModels
    {
        /// <summary>
        /// User types are the MASTER_SETTINGS rows of type 'user'. Their sys_id is what
        /// MASTER_USER.usertype holds and what the login query joins on.
        /// </summary>
        public DataTable Getusertype()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"select sys_id,name from MASTER_SETTINGS where isdeleted=0 and type='user'";
            return GetDataTable(cmd);
        }
        /// <summary>
        /// Same soft delete as Delete(int) below, but it takes the id as a string and returns a
        /// JsonMessage instead of true. It has no try block.
        /// </summary>
        public JsonMessage Delete(string sysid)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"update MASTER_USER set isdeleted=1 where sys_id=@sysid";
            cmd.Parameters.AddWithValue("@sysid", sysid);
            ExecuteNonQuery(cmd);
            return Config.NotificationMessage.DeletedMessage();
        }

        public object add(UserModels user)
        {
            try
            {
                // A null or empty Sys_Id means a new user. An update checks the logname against
                // the other users.
                if (user.Sys_Id == "" || user.Sys_Id == null)
                {
                    // New users are checked against every existing logname. ValidateResult follows
                    // each check and runs before the command is built.
                    ValidateDuplicateField1(user.logname, "logname", "MASTER_USER", "logname");
                    ValidateResult();
                }
                else
                {
                    ValidateDuplicateField(user.logname, "logname", "logname", "MASTER_USER", "sys_id", user.Sys_Id);
                    ValidateResult();
                }


                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.AddWithValue("@name", user.name);
                cmd.Parameters.AddWithValue("@email", user.email==null? "": user.email);
                cmd.Parameters.AddWithValue("@mobile", user.mobile);
                cmd.Parameters.AddWithValue("@usertype", user.usertype);
                cmd.Parameters.AddWithValue("@logname", user.logname);
                // The stored pwd is always replaced with the encrypted form of user.pwd. On
                // update, user.pwd must hold the plain password to keep, not the value already
                // stored.
                cmd.Parameters.AddWithValue("@pwd", Config.Common.EncryptPassword(user.pwd));
                cmd.Parameters.AddWithValue("@company_sysid", user.company_sysid);
                // A null img gets the default image path; an empty string is stored as it is.
                cmd.Parameters.AddWithValue("@img", user.img == null ? "~/App_Files/Images/default.png" : user.img);
                if (user.Sys_Id == "" || user.Sys_Id == null)
                {
                    cmd.CommandText = "Insert Into MASTER_USER(name,email,mobile,usertype,logname,pwd,company_sysid,img) values(@name,@email,@mobile,@usertype,@logname,@pwd,@company_sysid,@img)";

                }
                else
                {
                    // @sysid is bound only for the update, which also rewrites company_sysid.
                    cmd.Parameters.AddWithValue("@sysid", user.Sys_Id);
                    cmd.CommandText = @"update MASTER_USER set name=@name,email=@email,mobile=@mobile,usertype=@usertype,logname=@logname,pwd=@pwd,img=@img,company_sysid=@company_sysid where sys_id=@sysid";
                }



                ExecuteNonQuery(cmd);


                return true;


            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Unlike add, this runs no duplicate logname check. company_sysid is not in its SET list,
        /// so the stored company stays.
        /// </summary>
        public object Update(UserModels user)
        {
            try
            {
                
                SqlCommand cmd = new SqlCommand();
                // Every column is overwritten. A null email or img here gets the same
                // fallback as in add.
                cmd.CommandText = @"update MASTER_USER set name=@name,email=@email,mobile=@mobile,usertype=@usertype,logname=@logname,pwd=@pwd,img=@img where sys_id=@sysid";

                cmd.Parameters.AddWithValue("@name", user.name);
                cmd.Parameters.AddWithValue("@email", user.email == null ? "" : user.email);
                cmd.Parameters.AddWithValue("@mobile", user.mobile);
                cmd.Parameters.AddWithValue("@usertype", user.usertype);
                cmd.Parameters.AddWithValue("@logname", user.logname);
                cmd.Parameters.AddWithValue("@pwd", Config.Common.EncryptPassword(user.pwd));
                
                cmd.Parameters.AddWithValue("@img", user.img == null ? "~/App_Files/Images/default.png" : user.img);
                cmd.Parameters.AddWithValue("@sysid", user.Sys_Id);
                ExecuteNonQuery(cmd);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Soft delete by integer id. The row stays in the table, and the method returns true.
        /// </summary>
        public object Delete(int id)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = @"update MASTER_USER set isdeleted=1 where sys_id=@sysid";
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
        /// Returns the non-deleted row whose sys_id equals this.Sys_Id. pwd comes back in its
        /// stored encrypted form.
        /// </summary>
        public DataTable GetUserlistBasedId()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "select sys_id,name,email,mobile,usertype,logname,pwd,img,company_sysid from MASTER_USER where isdeleted=0 and sys_id=@sys_id";
                cmd.Parameters.AddWithValue("@sys_id", this.Sys_Id);
                return GetDataTable(cmd);
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Forwards paging, search and sort to GetUser_List; filtering and slicing happen inside
        /// that procedure.
        /// </summary>
        public DataSet BindDatatable(int pageno, int pagesize, string searchtext, string searchby, string ordercolumn, string orderdir)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "GetUser_List";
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
