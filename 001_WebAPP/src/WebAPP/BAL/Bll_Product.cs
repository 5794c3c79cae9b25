/*
 * Maintains the product master table: insert and rename with a duplicate-name check, soft delete,
 * and several reads for lists, a single row, an export and a paged grid. Deletion sets isdeleted=1
 * rather than removing the row, and the read queries filter on isdeleted=0, so deleted products
 * drop out of them. The single-row lookup uses the instance's own SysId, which must be set first.
 * Every try block rethrows unchanged, so errors reach the caller.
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
    public class Bll_Product : ProductModels
    {
        public object add(ProductModels product)
        {
            try
            {
                // The duplicate check on product_name and ValidateResult both run before the
                // insert command is built.
                ValidateDuplicateField1(product.product_name, "product_name", "MASTER_PRODUCT", "product_name");
                ValidateResult();

                SqlCommand cmd = new SqlCommand();
                // role_sysid is written only here; Update leaves the stored value as it is.
                cmd.CommandText = @"Insert Into MASTER_PRODUCT(product_name,description,role_sysid) values(@product_name,@description,@role_sysid)";
                cmd.Parameters.AddWithValue("@product_name", product.product_name);
                cmd.Parameters.AddWithValue("@description", product.description);
                cmd.Parameters.AddWithValue("@role_sysid",product.Role_SysId);
                ExecuteNonQuery(cmd);
                return true;
            }
            catch (Exception)
            {
                
                throw;
            }
        }
        /// <summary>
        /// Overwrites the name and description of the row with SysId, after the same name check
        /// that add runs.
        /// </summary>
        public object Update(ProductModels product)
        {
            try
            {
                ValidateDuplicateField1(product.product_name, "product_name", "MASTER_PRODUCT", "product_name");
                ValidateResult();

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = @"update MASTER_PRODUCT set product_name=@product_name,description=@description where sys_id=@sysid";

                cmd.Parameters.AddWithValue("@product_name", product.product_name);
                cmd.Parameters.AddWithValue("@description", product.description);
                cmd.Parameters.AddWithValue("@sysid", product.SysId);
                ExecuteNonQuery(cmd);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Soft delete: the row stays, but the isdeleted=0 filters in the reads below hide it.
        /// Calling it twice leaves the row in the same state.
        /// </summary>
        public object Delete(int id)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText= @"update MASTER_PRODUCT set isdeleted=1 where sys_id=@sysid";
                cmd.Parameters.AddWithValue("@sysid", id);
                ExecuteNonQuery(cmd);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public DataTable GetProductList()
        {
            try
            {

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "select sys_id,product_name,description from MASTER_PRODUCT where isdeleted = 0";
                return GetDataTable(cmd);
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Builds an export of part number, description, category and bin location. The inner join
        /// with mc.isdeleted=0 leaves out products whose category is deleted or absent. SysId plays
        /// no part in the filter.
        /// </summary>
        public DataTable GetDwonloadDatas()
        {
            try
            {
              
                var temp = this.SysId;
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = @"select mp.PartNumber,mp.PartDescription,mc.category PartCategory,mp.BinLocation 
from master_product mp 
inner join master_category mc on mc.sys_id=mp.part_category and mc.isdeleted=0
where mp.isdeleted=0";
                return GetDataTable(cmd);
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Returns one row when this.SysId matches a non-deleted product, and an empty table
        /// otherwise.
        /// </summary>
        public DataTable GetProductBasedId()
        {
            try
            {
                var temp = this.SysId;
                SqlCommand cmd= new SqlCommand();
                cmd.CommandText= "select sys_id,product_name,description from MASTER_PRODUCT where isdeleted = 0 and sys_id=@sys_id";
                cmd.Parameters.AddWithValue("@sys_id", this.SysId);
                return GetDataTable(cmd);
            }
            catch (Exception)
            {

                throw;
            }
        }
        public DataSet GetProductpaging(int pageno ,int pagesize , string searchtext, string searchby, string ordercolumn, string orderdir)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "GetProduct";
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
        /// <summary>
        /// Returns a single row whose column c holds the count of non-deleted products, the same
        /// rows GetProductList returns.
        /// </summary>
        public DataTable getcountproduct()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = @"SELECT COUNT(*) c FROM MASTER_PRODUCT WHERE isdeleted=0";
                return GetDataTable(cmd);
            }
            catch (Exception)
            {

                throw;
            }
        }

    }
}
