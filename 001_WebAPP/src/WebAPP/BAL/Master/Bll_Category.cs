/*
 * Maintains the MASTER_CATEGORY list. add saves through the USP_MaterCategoryInsertUpdate
 * procedure, running a duplicate-name check for new entries only. Delete sets isdeleted=1 on one
 * row of a named table, and validatedelete refuses while a product row still points at the
 * category. Before Delete splices a table name into its SQL, QuotedTableName resolves the name
 * against sys.tables and returns it bracket-quoted, so only an existing table name reaches the
 * text. GetDatatableList lists products with their category and bin location.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using WebApp.Models;
using WebApp.Models.Master;

namespace WebApp.BAL.Master
{
    public class Bll_Category : CategoryModels
    {

        public JsonMessage add(CategoryModels objdata)
        {
            try
            {
                // Only new entries are checked for duplicates, so renaming an existing category is
                // not checked here.
                if (objdata.Sysid == "" || objdata.Sysid == null)
                {
                    ValidateDuplicateField(objdata.Category, "category", "category", "MASTER_CATEGORY", "sys_id", objdata.Sysid);
                    ValidateResult();
                }
                SqlCommand qur = new SqlCommand();
                qur.Parameters.AddWithValue("@Category", objdata.Category);
                qur.Parameters.AddWithValue("@Desc", objdata.Description == null ? "" : objdata.Description);
                qur.Parameters.AddWithValue("@company_sysid", Config.Company.Sys_Id);
                qur.Parameters.AddWithValue("@Usersysid", Config.Usr.Sys_Id);
                // A null key reaches the procedure as an empty string.
                qur.Parameters.AddWithValue("@sys_id", objdata.Sysid == null ? "" : objdata.Sysid);
                qur.CommandText = "USP_MaterCategoryInsertUpdate";
                qur.CommandType = CommandType.StoredProcedure;
                this.ExecuteNonQuery(qur);
                // Only a null Sysid reports Added; an empty string reports Updated.
                if (objdata.Sysid == null)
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
                // Filters on the sys_id column. The error path returns ex.ToString(), which
                // includes the stack trace, not just the message.
                qur.CommandText = "update " + QuotedTableName(tableName) + " set isdeleted=1 where sys_id=@sysid";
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
        /// OBJECT_ID resolves the name, schema-qualified or not, and QUOTENAME brackets each part,
        /// giving a form like [schema].[table]. A null or unknown name finds no row and throws
        /// ArgumentException, which Delete's catch turns into an error message.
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
        public void validatedelete(string keyid)
        {
            try
            {
                // Fails when keyid appears in MASTER_PRODUCT.part_category. The finally block
                // clears ValidationMessage whether or not this throws, so the next validation
                // starts empty.
                Check_Foreignkey_Reference("MASTER_PRODUCT", "part_category", keyid, "The Value Used In Product Screen Category");
                ValidateResult();
            }
            catch (Exception ex)
            { throw ex; }
            finally { ValidationMessage = string.Empty; }
        }
        public DataTable GetDatatableList()
        {
            try
            {

                SqlCommand qur = new SqlCommand();
                // Stock is the constant '1' on every row. The inner joins drop products without a
                // live category or without a bin location in the product's own company branch.
                qur.CommandText = @" SELECT mp.partnumber PartNumber,MC.category Category,'1' Stock,SUB.binlocation Binlocation	 FROM MASTER_PRODUCT MP 
 INNER JOIN MASTER_CATEGORY MC ON MC.SYS_ID=MP.part_category and mc.isdeleted=0
  INNER JOIN  SUB_BRANCH_BINLOCATION SUB ON SUB.partnumber=MP.partnumber AND SUB.branch_sysid=MP.company_sysid AND SUB.isdeleted<>1 
 WHERE mp.isdeleted=0 ";

                return this.GetDataTable(qur);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        public void DownloadBarcode(DataTable dt)
        {
            try
            {
            }
            catch (Exception ex)
            {

                throw;
            }
        }



        public static Random num = new Random();

    }
}
