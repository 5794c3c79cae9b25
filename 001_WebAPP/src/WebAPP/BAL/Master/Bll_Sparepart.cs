/*
 * Maintains the MASTER_SPARE list of spare parts with purchase and sales prices, opening stock,
 * HSN code and tax, written with inline INSERT and UPDATE SQL. add checks the spare name for
 * duplicates on new records only. Delete sets isdeleted=1 by sysid in a table verified through
 * sys.tables. gettax and getspare return name and key pairs for live tax settings and live spares.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebApp.Models.Master;

namespace WebApp.BAL.Master
{
   public class bll_sparepart:SparepartModels
    {
        public JsonMessage add(SparepartModels objdata)
        {
            try
            {
                // The duplicate check runs for null or empty keys, but only a null key takes the
                // insert branch below.
                if (objdata.sysid == "" || objdata.sysid == null)
                {
                    ValidateDuplicateField(objdata.sparename, "sparename", "sparename", "MASTER_SPARE", "sysid", objdata.sysid);
                    ValidateResult();
                }
                SqlCommand qur = new SqlCommand();
                qur.Parameters.AddWithValue("@sparename", objdata.sparename);
                qur.Parameters.AddWithValue("@purchaseprice", objdata.purchaseprice);               
                qur.Parameters.AddWithValue("@salesprice", objdata.salesprice);
                qur.Parameters.AddWithValue("@description", objdata.description == null ? "" : objdata.description);
                // A missing opening stock is stored as "0", and a missing tax name as an empty
                // string.
                qur.Parameters.AddWithValue("@openingstock", objdata.openingstock == null ? "0" : objdata.openingstock);                
                qur.Parameters.AddWithValue("@taxname", objdata.taxname == null ? "" : objdata.taxname);
                qur.Parameters.AddWithValue("@company_sysid", Config.Company.Sys_Id);
                qur.Parameters.AddWithValue("@taxid", objdata.taxid);
                qur.Parameters.AddWithValue("@hsncode", objdata.hsncode);
                qur.Parameters.AddWithValue("@created_by", Config.Usr.Sys_Id);
                qur.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);
                qur.Parameters.AddWithValue("@sys_id", objdata.sysid == null ? "" : objdata.sysid);


                if (objdata.sysid == null)
                {
                    qur.CommandText = @"INSERT INTO MASTER_SPARE(sparename,salesprice,taxid,purchaseprice,openingstock,hsncode,
                         company_sysid,createdby,created_date,taxname) 
                        values (@sparename,@salesprice,@taxid,@purchaseprice,@openingstock,@hsncode,@company_sysid,@created_by,@created_date,@taxname) ";
                    this.ExecuteNonQuery(qur);
                    // Returns from inside the branch, so the insert and update paths each pick
                    // their own message.
                    return Config.NotificationMessage.AddedMessage();
                }
                else
                {
                    qur.CommandText = @"UPDATE MASTER_SPARE SET taxname=@taxname,sparename=@sparename,taxid=@taxid,hsncode=@hsncode,purchaseprice=@purchaseprice,salesprice=@salesprice,
                             openingstock=@openingstock,company_sysid=@company_sysid,updatedby=@updatedby,updated_date=@updated_date where sysid=@sysid";
                    // The key and updater fields are bound only here, because only the UPDATE text
                    // references them.
                    qur.Parameters.AddWithValue("@sysid", objdata.sysid);
                    qur.Parameters.AddWithValue("@updatedby", Config.Usr.Sys_Id);
                    qur.Parameters.AddWithValue("@updated_date", Config.DatatypeEx.GetDbDateTime);
                    this.ExecuteNonQuery(qur);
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
                // Filters on sysid. Any exception, including an unknown table, comes back as an
                // error message carrying the full exception text.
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
        public void validatedelete(string keyid)
        {
            try
            {
                // Fails when keyid appears in LORRYTRIP_START_DETAILS.bunk_sysid, with the given
                // message. The finally block clears ValidationMessage either way.
                Check_Foreignkey_Reference("LORRYTRIP_START_DETAILS", "bunk_sysid", keyid, "The Value Used In Start Lorry Trip Screen BunkName");
                ValidateResult();
            }
            catch (Exception ex)
            { throw ex; }
            finally { ValidationMessage = string.Empty; }
        }
        /// <summary>
        /// Resolves the table name through sys.tables into bracket-quoted schema.name form. A null
        /// or unknown name throws ArgumentException.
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
        public DataTable gettax()
        {
            SqlCommand qur = new SqlCommand();
            // Tax choices are MASTER_SETTINGS rows of type 'tax', returned as name and sys_id.
            qur.CommandText = "SELECT name,sys_id from MASTER_SETTINGS where isdeleted=0 and type='tax'";
            return this.GetDataTable(qur);
        }

        public DataTable getspare()
        {
            SqlCommand qur = new SqlCommand();
            // Lists every live spare, across all companies.
            qur.CommandText = "SELECT sparename,sysid from MASTER_SPARE where isdeleted=0 ";
            return this.GetDataTable(qur);
        }

    }
}
