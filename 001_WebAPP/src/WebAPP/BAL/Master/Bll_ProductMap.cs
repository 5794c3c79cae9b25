/*
 * Saves a product as a header row in PRODUCTMAP_ENTRY plus the spare parts that make it up in
 * PRODUCTMAP_DETAILS. One transaction covers both: it commits after the last detail row and rolls
 * back on any exception. The header key is stored in the public Entry_sysid field, either the new
 * SCOPE_IDENTITY on insert or the passed sysid on update, and every detail row is written against
 * it. getSystem and getEditvalues read products back. GetProductdetails prices one product by
 * summing each spare's sales price times its quantity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebApp.Models.Master;

namespace WebApp.BAL.Master
{
   public class Bll_ProductMap:ProductMapModels
    {
        /// <summary>
        /// Holds the header key after add runs. It is instance state, so a reused object keeps the
        /// last key.
        /// </summary>
        public String Entry_sysid = "";
        public JsonMessage add(ProductMapModels objdata)
        {
            try
            {
                // The transaction starts before the duplicate check, so every statement below,
                // header and details, shares it.
                BeginTransaction();
                if (objdata.sysid == "" || objdata.sysid == null)
                {
                    ValidateDuplicateField(objdata.productname, "productname", "productname", "PRODUCTMAP_ENTRY", "sysid", objdata.sysid);
                    ValidateResult();
                }
                SqlCommand qur = new SqlCommand();
                qur.Parameters.AddWithValue("@productname", objdata.productname);
                qur.Parameters.AddWithValue("@hsn", objdata.hsn);
                qur.Parameters.AddWithValue("@description", objdata.description == null ? "" : objdata.description);
                qur.Parameters.AddWithValue("@company_sysid", Config.Company.Sys_Id);
                qur.Parameters.AddWithValue("@created_by", Config.Usr.Sys_Id);
                // The creator fields are bound on the update path too, where the UPDATE text
                // ignores them.
                qur.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);
                qur.Parameters.AddWithValue("@sysid", objdata.sysid == null ? "" : objdata.sysid);

                if (objdata.sysid == null || objdata.sysid == "")
                {
                    qur.CommandText = @"INSERT INTO PRODUCTMAP_ENTRY(productname,hsn,description,company_sysid,createdby,created_date) 
                        values (@productname,@hsn,@description,@company_sysid,@created_by,@created_date);select SCOPE_IDENTITY() ";
                   // SCOPE_IDENTITY comes back from ExecuteScalar and is stored as text; a new id
                   // of 15 becomes "15".
                   Entry_sysid= this.ExecuteScalar(qur).ToString();
                }
                else
                {
                    qur.CommandText = @"UPDATE PRODUCTMAP_ENTRY SET productname=@productname,hsn=@hsn,
                             description=@description,company_sysid=@company_sysid,updatedby=@updatedby,updated_date=@updated_date where sysid=@sysid";
                    qur.Parameters.AddWithValue("@updatedby", Config.Usr.Sys_Id);
                    qur.Parameters.AddWithValue("@updated_date", Config.DatatypeEx.GetDbDateTime);
                    this.ExecuteNonQuery(qur);
                    Entry_sysid = objdata.sysid;
                }
                // A null SpareDetails list throws here; the catch rolls back the header write and
                // returns an error.
                foreach (SpareDetails deatils in objdata.SpareDetails)
                {
                    SqlCommand qureey = new SqlCommand();
                    qureey.Parameters.AddWithValue("@spare_sysid", deatils.spare_sysid);
                    qureey.Parameters.AddWithValue("@sparename", deatils.sparename);
                    qureey.Parameters.AddWithValue("@hsncode", deatils.hsncode);
                    qureey.Parameters.AddWithValue("@qty", deatils.qty);

                    qureey.Parameters.AddWithValue("@entry_sysid", Entry_sysid);

                    // The null check runs first, so a row without a key is inserted even if it is
                    // marked "Deleted". A keyed row is either soft-deleted or updated.
                    if (deatils.sysid == null)
                    {
                        qureey.CommandText = @"INSERT INTO PRODUCTMAP_DETAILS(spare_sysid,sparename,hsncode,
                         qty,entry_sysid) 
                        values (@spare_sysid,@sparename,@hsncode,@qty,@entry_sysid)";
                        this.ExecuteNonQuery(qureey);
                    }
                    else if (deatils.isdeleted == "Deleted")
                    {
                        // Marks the detail row deleted and keeps it, so readers must filter on
                        // isdeleted=0.
                        qureey.CommandText = @"UPDATE PRODUCTMAP_DETAILS SET isdeleted=1 where sysid=@sysid";
                        qureey.Parameters.AddWithValue("@sysid", deatils.sysid);
                        this.ExecuteNonQuery(qureey);
                    }
                    else
                    {
                        qureey.CommandText = @"UPDATE PRODUCTMAP_DETAILS SET spare_sysid=@spare_sysid,sparename=@sparename,
                                    hsncode=@hsncode
                          ,qty=@qty,entry_sysid=@entry_sysid where sysid=@sysid";
                        qureey.Parameters.AddWithValue("@sysid", deatils.sysid);
                        this.ExecuteNonQuery(qureey);
                    }
                }

                // Commits only after the header and every detail row have been written.
                CommitTransaction();
                if (objdata.sysid == null || objdata.sysid == "")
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
                // Undoes the header and any detail rows written before the failure.
                RollbackTransaction();
                return Config.NotificationMessage.ErrorMessage(ex.Message.ToString());
            }
        }
        public DataTable getSystem()
        {
            SqlCommand qur = new SqlCommand();
            // Lists every live product name and key, across all companies.
            qur.CommandText = "select productname,sysid from PRODUCTMAP_ENTRY where isdeleted=0";
            return this.GetDataTable(qur);
        }
        /// <summary>
        /// Returns every result set of USP_PRODUCTMAP_EDIT for one product key.
        /// </summary>
        public DataSet getEditvalues(string sysid)
        {
            SqlCommand qur = new SqlCommand();
            qur.CommandType = CommandType.StoredProcedure;
            qur.CommandText = "USP_PRODUCTMAP_EDIT";
            qur.Parameters.AddWithValue("@SYSID", sysid);
            return GetDataSet(qur);
        }
        public DataTable GetProductdetails(string sysid)
        {
            SqlCommand qur = new SqlCommand();
            // Spares priced 100 with qty 2 and 50 with qty 1 give salesprice 250. Deleted details
            // or spares drop out in the joins, and a product with no live details returns no row.
            qur.CommandText = @"

  select productname,PME.hsn,sum((MS.salesprice *qty)) salesprice
 from PRODUCTMAP_ENTRY PME
inner join PRODUCTMAP_DETAILS PMD ON PME.sysid=PMD.entry_sysid and PMD.isdeleted=0
inner join MASTER_SPARE MS on MS.sysid=PMD.spare_sysid and MS.isdeleted=0 where PME.sysid=@sysid and PME.isdeleted=0 group by productname,hsn";
            // A null key is bound as DBNull, so the equality test matches no product and the table
            // comes back empty.
            qur.Parameters.AddWithValue("@sysid", (object)sysid ?? DBNull.Value);
            return GetDataTable(qur);
        }
    }
}
