/*
 * Maintains the MasterExpanse list of expense names. add checks for a duplicate name on new
 * records only, then saves through the insert_masterexpanse procedure, which receives an empty key
 * for new entries. Delete sets isdeleted=1 on one row of a table that QuotedTableName has first
 * resolved through sys.tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using WebApp.Models.Master;

namespace WebApp.BAL.Master
{
    public class Bll_exensemaster : expensemasterModels
    {
        public JsonMessage add(expensemasterModels objdata)
        {
            try
            {
                if (objdata.sysid == "" || objdata.sysid == null)
                {
                    // The duplicate check compares against the expansename column and uses sys_id
                    // as the key column.
                    ValidateDuplicateField(objdata.Expanse, "expansename", "expansename", "MasterExpanse", "sys_id", objdata.sysid);
                    ValidateResult();
                }
                SqlCommand qur = new SqlCommand();
       

                qur.Parameters.AddWithValue("@expansename", objdata.Expanse);
                qur.Parameters.AddWithValue("@description", objdata.Description == null ? "" : objdata.Description);                             
                    qur.Parameters.AddWithValue("@companisysid", Config.Company.Sys_Id);
                    qur.Parameters.AddWithValue("@usersysid", Config.Usr.Sys_Id);
                    // A null key is sent to the procedure as an empty string.
                    qur.Parameters.AddWithValue("@sysid", objdata.sysid == null ? "" : objdata.sysid);

                    qur.CommandText = "insert_masterexpanse";
                    qur.CommandType = CommandType.StoredProcedure;
                    this.ExecuteNonQuery(qur);
                

                // Only a null sysid reports Added; an empty string reports Updated.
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
                // Filters on the sysid column. Any exception, including an unknown table name,
                // comes back as an error message with the full exception text.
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
        /// Returns the table name bracket-quoted as schema.name, or throws ArgumentException when
        /// no table matches, a null name included.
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
    }
}
