/*
 * Maintains product master data and stock. It adds or edits single products through a stored
 * procedure after a stock check, and increments stock directly. SqlBulkCopy loads rows into
 * MASTER_PRODUCT, SUB_BRANCH_BINLOCATION and STOCKTRANSFER_DETAIL. add() and insertpro() create a
 * STOCKTRANSFER_ENTRY header and return its identity; BranchBulUploads and StockTransfer expect
 * that kind of key in each row's entry_sysid column. binupload copies the part numbers listed by
 * getbinfile into SUB_BRANCH_BINLOCATION.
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
using System.Data.OleDb;

namespace WebApp.BAL.ProductDetails
{
    public class Bll_ProductDetails : ProductDetilsModels
    {
        public string Getpartnumber(string partnumber)
        {
            SqlCommand cmd = new SqlCommand();
            // Only non-deleted products are matched. The scalar result, which is absent when
            // nothing matches, is converted with Config.DatatypeEx.AsString.
            cmd.CommandText = "SELECT SYS_ID FROM MASTER_PRODUCT WHERE partnumber=@partnumber AND isdeleted=0";
            cmd.Parameters.AddWithValue("@partnumber", partnumber);
            return Config.DatatypeEx.AsString(ExecuteScalar(cmd));
        }
        public string GetCategory(string name)
        {
            SqlCommand cmd = new SqlCommand();
            // Looks up a category's key by its exact name, ignoring deleted categories. The result
            // is converted the same way as in Getpartnumber.
            cmd.CommandText = "SELECT SYS_ID FROM MASTER_CATEGORY WHERE category=@category AND isdeleted=0";
            cmd.Parameters.AddWithValue("@category", name);
            return Config.DatatypeEx.AsString(ExecuteScalar(cmd));
        }
        public DataTable GetDwonloadDatas()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // SNo numbers the rows 1, 2, 3 in SYS_ID order. The inner join leaves out any
                // product whose category row is missing or deleted.
                cmd.CommandText = "select ROW_NUMBER() OVER(ORDER BY MP.SYS_ID )SNo, mp.PartNumber,mp.PartDescription,mc.category PartCategory,mp.BinLocation \r\nfrom master_product mp \r\ninner join master_category mc on mc.sys_id=mp.part_category and mc.isdeleted=0\r\nwhere mp.isdeleted=0";
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public void insert(ProductDetilsModels objmodel)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.AddWithValue("@Sysid", objmodel.Sysid == null ? "" : objmodel.Sysid);
                cmd.Parameters.AddWithValue("@Stock", objmodel.CurrentStock == null ? "" : objmodel.CurrentStock);
                // Adds to the stored stock instead of replacing it. Stock 10 with CurrentStock "5"
                // becomes 15. A null key is sent as an empty string and matches no row.
                cmd.CommandText = "UPDATE MASTER_PRODUCT SET stock = stock+@Stock WHERE sys_id = @Sysid  ";
                ExecuteNonQuery(cmd);
            }
            catch (Exception) { throw; }
        }
        public string GetAvailableQty(string partnumber)
        {
            SqlCommand cmd = new SqlCommand();
            // Available stock is product stock plus purchased qty minus sold qty, each taken as 0
            // when null. With stock 10, one purchase of 5 and one sale of 3, the result is 12. An
            // unknown or deleted part number yields no row, and that absent scalar goes through
            // AsString.
            cmd.CommandText = "SELECT (SUM(ISNULL(P.STOCK,0))+SUM(ISNULL(PD.QTY,0))-SUM(ISNULL(sales_qty,0))) AVAILABLESTOCK\r\nFROM MASTER_PRODUCT P LEFT JOIN PURCHASE_DETAIL PD ON P.PARTNUMBER=PD.PARTNUMBER AND PD.ISDELETED=0\r\nLEFT JOIN SALES_DETAIL SD ON P.PARTNUMBER=SD.PARTNUMBER AND SD.ISDELETED=0 \r\nWHERE P.ISDELETED=0 AND P.PARTNUMBER=@partnumber GROUP BY P.PARTNUMBER";
            cmd.Parameters.AddWithValue("@partnumber", partnumber);
            return Config.DatatypeEx.AsString(ExecuteScalar(cmd));
        }
        /// <summary>
        /// New products, meaning a null or empty Sysid, must pass the duplicate part-number check.
        /// Edited products must pass a stock check instead. Only after that check is
        /// USP_ADDEDIT_MASTER_PRODUCT called. Any exception, including the stock message, comes
        /// back as an error JsonMessage.
        /// </summary>
        public JsonMessage add(ProductDetilsModels objmodel)
        {
            try
            {

                if (objmodel.Sysid == null || objmodel.Sysid == "")
                {
                    ValidateDuplicateField(objmodel.PartNumber, "partnumber", "partnumber", "MASTER_PRODUCT", "sys_id", objmodel.Sysid, false, "");
                    ValidateResult();
                }
                else
                {
                    // Example: CurrentStock 20 and excistingqty 5 give d = 15. If GetAvailableQty
                    // returns 12, then 15 > 12 and the save is refused before the procedure runs.
                    Int32 d = Config.DatatypeEx.AsInt(objmodel.CurrentStock) - Config.DatatypeEx.AsInt(objmodel.excistingqty);
                    decimal c = Config.DatatypeEx.AsDecimal(GetAvailableQty(objmodel.PartNumber));
                    if (d > c)
                        throw new Exception("Stock cannot be Reduced");
                }
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.AddWithValue("@Sysid", objmodel.Sysid == null ? "" : objmodel.Sysid);
                cmd.Parameters.AddWithValue("@PartyNumber", objmodel.PartNumber == null ? "" : objmodel.PartNumber);
                cmd.Parameters.AddWithValue("@Category", objmodel.PartCategory == null ? "" : objmodel.PartCategory);
                cmd.Parameters.AddWithValue("@Partdesc", objmodel.Partdescription == null ? "" : objmodel.Partdescription);
                cmd.Parameters.AddWithValue("@BinLocation", objmodel.BinLocation == null ? "" : objmodel.BinLocation);
                // A null stock is sent as "0" here, whereas insert above sends an empty string.
                cmd.Parameters.AddWithValue("@Stock", objmodel.CurrentStock == null ? "0" : objmodel.CurrentStock);
                cmd.Parameters.AddWithValue("@CompanySysid", Config.Company.Sys_Id);
                cmd.Parameters.AddWithValue("@UserSysid", Config.Usr.Sys_Id);
                cmd.CommandText = "USP_ADDEDIT_MASTER_PRODUCT";
                cmd.CommandType = CommandType.StoredProcedure;
                ExecuteNonQuery(cmd);
                if (objmodel.Sysid == null)
                    return Config.NotificationMessage.AddedMessage();
                else
                    return Config.NotificationMessage.UpdatedMessage();
            }
            catch (Exception ex)
            {
                return Config.NotificationMessage.ErrorMessage(ex.Message);
            }
        }
        public object add()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.AddWithValue("@sys_id", "");
                cmd.Parameters.AddWithValue("@entrydate", DateTime.Now);
                cmd.Parameters.AddWithValue("@transfer_status", "0");
                cmd.Parameters.AddWithValue("@description", "Bulk Stock Transfer");
                cmd.Parameters.AddWithValue("@created_by", Config.Usr.Sys_Id);
                cmd.Parameters.AddWithValue("@created_date", DateTime.Now);
                cmd.Parameters.AddWithValue("@company_sysid", Config.Company.Sys_Id);
                // Creates a transfer header with the fixed description "Bulk Stock Transfer" and
                // transfer_status "0", and returns the new identity as text for use as entry_sysid
                // in the detail copies.
                cmd.CommandText = "Insert Into STOCKTRANSFER_ENTRY (description,entry_date,transfer_status,        \r\n                created_by,created_date,company_sysid)         \r\n                values(@description,@entrydate,@transfer_status,      \r\n                @created_by,@created_date,@company_sysid) ; select SCOPE_IDENTITY()";
                return ExecuteScalar(cmd).ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }
        public JsonMessage stbinupdate(ProductDetilsModels objmodel)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.AddWithValue("@sys_id", objmodel.Sysid);
                cmd.Parameters.AddWithValue("@binlocation", objmodel.BinLocation);
                // The UPDATE returns no result set, so the value from ExecuteScalar is discarded.
                // The updated message is returned whether or not a row matched.
                cmd.CommandText = "UPDATE SUB_BRANCH_BINLOCATION SET binlocation=@binlocation where sys_id=@sys_id";
                ExecuteScalar(cmd);
                return Config.NotificationMessage.UpdatedMessage();
            }
            catch (Exception ex)
            {
                return Config.NotificationMessage.ErrorMessage(ex.Message);
            }
        }
        public object insertpro()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.AddWithValue("@sys_id", null);
                cmd.Parameters.AddWithValue("@entrydate", DateTime.Now);
                cmd.Parameters.AddWithValue("@transfer_status", "0");
                cmd.Parameters.AddWithValue("@created_by", Config.Usr.Sys_Id);
                cmd.Parameters.AddWithValue("@created_date", DateTime.Now);
                cmd.Parameters.AddWithValue("@company_sysid", Config.Company.Sys_Id);
                // This is the same header insert as add() but without a description. Its column
                // list uses entrydate rather than entry_date.
                cmd.CommandText = "Insert Into STOCKTRANSFER_ENTRY (entrydate,transfer_status,        \r\n                created_by,created_date,company_sysid)         \r\n                values(@entrydate,@transfer_status,      \r\n                @created_by,@created_date,@company_sysid) ; select SCOPE_IDENTITY()";
                return ExecuteScalar(cmd).ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// dt must carry columns named exactly like the mapping sources, such as "Part Category",
        /// "Current Stock", "CompanySysId" and "CreatedDate". "Part Category" must hold a category
        /// key because it lands in part_category. An empty table is rejected with an exception
        /// before any copy runs.
        /// </summary>
        public object BulUploads(DataTable dt)
        {
            try
            {
                BeginTransaction();
                if (dt.Rows.Count == 0)
                {
                    throw new Exception("There is no rows Found");
                }
                SqlBulkCopy s = new SqlBulkCopy(SqlHelper.ConnectionString);
                s.DestinationTableName = "MASTER_PRODUCT";
                // Only mapped columns are copied. Any other column in dt is ignored, and
                // destination columns without a mapping take their table defaults.
                s.ColumnMappings.Add("Part Category", "part_category");
                s.ColumnMappings.Add("Part Number", "partnumber");
                s.ColumnMappings.Add("Part Description", "partdescription");
                s.ColumnMappings.Add("Bin Location", "binlocation");
                s.ColumnMappings.Add("Current Stock", "stock");
                s.ColumnMappings.Add("purchase_price", "purchase_price");
                s.ColumnMappings.Add("sales_price", "sales_price");
                s.ColumnMappings.Add("CompanySysId", "company_sysid");
                s.ColumnMappings.Add("CreatedBy", "created_by");
                s.ColumnMappings.Add("CreatedDate", "created_date");
                BulkInsert(dt, s);

                // The same rows are copied a second time, so each part also gets a bin row.
                // CompanySysId is stored as branch_sysid.
                SqlBulkCopy t = new SqlBulkCopy(SqlHelper.ConnectionString);
                t.DestinationTableName = "SUB_BRANCH_BINLOCATION";
                
                t.ColumnMappings.Add("Part Number", "partnumber");
                t.ColumnMappings.Add("Bin Location", "binlocation");
                t.ColumnMappings.Add("CompanySysId", "branch_sysid");
                BulkInsert(dt, t);
                return true;
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
            finally
            {
                CommitTransaction();
            }
        }
        /// <summary>
        /// Each row needs an entry_sysid value, such as the key returned by add(). "Current Stock"
        /// is stored as the transfer qty.
        /// </summary>
        public object BranchBulUploads(DataTable dt)
        {
            try
            {
                BeginTransaction();
                if (dt.Rows.Count == 0)
                {
                    throw new Exception("There is no rows Found");
                }
                SqlBulkCopy s = new SqlBulkCopy(SqlHelper.ConnectionString);
                s.DestinationTableName = "STOCKTRANSFER_DETAIL";
                s.ColumnMappings.Add("entry_sysid", "entry_sysid");
                s.ColumnMappings.Add("Part Number", "partnumber");
                s.ColumnMappings.Add("Current Stock", "qty");
                BulkInsert(dt, s);
                return true;
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
            finally
            {
                CommitTransaction();
            }
        }
        public object StockTransfer(DataTable dt)
        {
            try
            {
                BeginTransaction();
                if (dt.Rows.Count == 0)
                {
                    throw new Exception("There is no rows Found");
                }
                // Unlike BranchBulUploads, this expects source column names without spaces, such
                // as "PartNumber" and "CurrentStock".
                SqlBulkCopy s = new SqlBulkCopy(SqlHelper.ConnectionString);
                s.DestinationTableName = "STOCKTRANSFER_DETAIL";
                s.ColumnMappings.Add("entry_sysid", "entry_sysid");
                s.ColumnMappings.Add("PartNumber", "partnumber");
                s.ColumnMappings.Add("CurrentStock", "qty");
                // CurrentStock is mapped twice, so qty and transfer_qty start out equal for every
                // copied row.
                s.ColumnMappings.Add("CurrentStock", "transfer_qty");
                s.ColumnMappings.Add("PartDescription", "partdescription");
                BulkInsert(dt, s);
                return true;
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
            finally
            {
                CommitTransaction();
            }
        }
        public DataTable getbinfile()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Returns every STOCKTRANSFER_DETAIL part number, with duplicates and without a
                // filter, each paired with the fixed literal '2' as sysid.
                cmd.CommandText = "select  partnumber ,'2' sysid from STOCKTRANSFER_DETAIL";
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public object binupload()
        {
            // This call sits outside the try, so a failure while reading propagates directly
            // before any copy starts.
            DataTable y = getbinfile();
            try
            {

                SqlBulkCopy t = new SqlBulkCopy(SqlHelper.ConnectionString);
                t.DestinationTableName = "SUB_BRANCH_BINLOCATION";
                t.ColumnMappings.Add("partnumber", "partnumber");
                // The literal sysid column from getbinfile becomes branch_sysid. No transaction is
                // begun around this copy.
                t.ColumnMappings.Add("sysid", "branch_sysid");
                BulkInsert(y, t);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

            }
        }

    }
}
