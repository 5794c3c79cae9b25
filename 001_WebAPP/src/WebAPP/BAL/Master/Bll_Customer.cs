/*
 * Keeps customers and suppliers together in MasterCustomer and tells them apart by the type
 * column. add checks the mobile number for duplicates on new records only, then hands every field
 * to the insert_customer procedure, turning null optional text into empty strings. Delete sets
 * isdeleted=1 by sysid in a table first verified through sys.tables. The two dropdown queries
 * return name and sysid for live rows of one type each.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebApp.Models.Master;

namespace WebApp.BAL.Master
{
    public class Bll_customer : customermodels
    {
        /// <summary>
        /// A new record is one whose sysid is null or empty. For those, the mobile number must not
        /// already exist in MasterCustomer.
        /// </summary>
        public JsonMessage add(customermodels objdata)
        {
            try
            {
                if (objdata.sysid == "" || objdata.sysid == null)
                {
                    ValidateDuplicateField(objdata.mobile, "Mobile", "mobile", "MasterCustomer", "sysid", objdata.sysid);
                    ValidateResult();
                }
                SqlCommand qur = new SqlCommand();
                // An empty key tells the procedure nothing; it receives "" for both null and empty
                // input.
                qur.Parameters.AddWithValue("@sysid", objdata.sysid == null ? "" : objdata.sysid);
                qur.Parameters.AddWithValue("@name", objdata.name);
                qur.Parameters.AddWithValue("@mobile", objdata.mobile);
                qur.Parameters.AddWithValue("@companyname", objdata.companyname == null ? "" : objdata.companyname);
                qur.Parameters.AddWithValue("@email", objdata.email == null ? "" : objdata.email);
                qur.Parameters.AddWithValue("@gstno", objdata.gstno == null ? "" : objdata.gstno);
                qur.Parameters.AddWithValue("@panno", objdata.panno == null ? "" : objdata.panno);
                qur.Parameters.AddWithValue("@type", objdata.type == null ? "" : objdata.type);
                qur.Parameters.AddWithValue("@desc", objdata.description == null ? "" : objdata.description);
                qur.Parameters.AddWithValue("@state", objdata.state == null ? "" : objdata.state);
                qur.Parameters.AddWithValue("@statecode", objdata.statecode);
                qur.Parameters.AddWithValue("@address", objdata.address == null ? "" : objdata.address);
                qur.Parameters.AddWithValue("@usersysid", Config.Usr.Sys_Id);
                qur.Parameters.AddWithValue("@companisysid", Config.Company.Sys_Id);
                qur.CommandText = "insert_customer";
                qur.CommandType = CommandType.StoredProcedure;
                this.ExecuteNonQuery(qur);
                // Only a null sysid reports Added; an empty string reports Updated, although it
                // was treated as new above.
                if (objdata.sysid == null)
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
                return Config.NotificationMessage.ErrorMessage(ex.Message.ToString());
            }
        }
        public JsonMessage Delete(string id, string tableName)
        {
            try
            {
                SqlCommand qur = new SqlCommand();
                // Filters on the sysid column, unlike the category delete, which uses sys_id. The
                // table name passes through QuotedTableName first.
                qur.CommandText = "update " + QuotedTableName(tableName) + " set isdeleted=1 where sysid=@sysid";
                qur.Parameters.AddWithValue("@sysid", id);
                this.ExecuteNonQuery(qur);
                return Config.NotificationMessage.DeletedMessage();

            }
            catch (Exception ex)
            {
                return Config.NotificationMessage.ErrorMessage(ex.ToString());
            }
        }
        /// <summary>
        /// Resolves a table name through sys.tables into bracket-quoted schema.name form. A null or
        /// unknown name throws ArgumentException.
        /// </summary>
        private string QuotedTableName(string tableName)
        {
            SqlCommand qur = new SqlCommand();
            qur.CommandText = "select QUOTENAME(SCHEMA_NAME(schema_id)) + '.' + QUOTENAME(name) from sys.tables where object_id = OBJECT_ID(@table)";
            qur.Parameters.AddWithValue("@table", tableName == null ? "" : tableName);
            object name = this.ExecuteScalar(qur);
            if (name == null || name == DBNull.Value)
                throw new ArgumentException("Unknown table: " + tableName);
            return name.ToString();
        }
        public DataTable getdropdown()
        {
            SqlCommand qur = new SqlCommand();
            // Lists only live rows of type 'Customer', with no company filter.
            qur.CommandText = "SELECT Name name,sysid from MasterCustomer where isdeleted=0 and type='Customer'";
            return this.GetDataTable(qur);
        }

        public DataTable getsupplierdropdown()
        {
            SqlCommand qur = new SqlCommand();
            // Same query for type 'Supplier', again across all companies.
            qur.CommandText = "SELECT Name name,sysid from MasterCustomer where isdeleted=0 and type='Supplier'";
            return this.GetDataTable(qur);
        }
    }
}
