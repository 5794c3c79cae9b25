/*
 * Saves and reads bills across three tables: a header row in BILL_ENTRY, line items in BILL_DETAIL
 * and payment rows in BILL_PAYMENTS. The class inherits SalesEntryModels, so it carries the
 * model's fields, its own sysid among them, next to the inherited data helpers (ExecuteScalar,
 * ExecuteNonQuery, GetDataSet, transactions) that every method calls. add returns the header id
 * that adddetails takes as entry_sysid, while PaymentDetails reads the header id from sales.sysid.
 * Reads go through the Edit_BILL_List and USP_GET_BILL_REPORT stored procedures. Delete sets
 * isdeleted=1 on the bill's line and payment rows instead of removing them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebApp.Models;
using WebApp.Models.Master;
using WebApp.Models.Sales;

namespace WebApp.BAL.Bill
{
/// <summary>
/// Subclasses the sales model, so the sysid field used by adddetails and PaymentDetails to pick
/// their reply message is this object's own inherited field.
/// </summary>
public class Bll_Bill:SalesEntryModels
    {

        /// <summary>
        /// Inserts a header when Sales.sysid is null, otherwise updates that row. Either way it
        /// returns the header key as an object. Only null selects the insert; an empty string takes
        /// the update path.
        /// </summary>
        public object add(SalesEntryModels Sales)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.AddWithValue("@invoiceno", Sales.invoiceno);
            cmd.Parameters.AddWithValue("@entrydate", Sales.entrydate);
            // SqlClient treats a parameter whose value is null as not supplied, so a missing
            // customer or description is bound as an empty string instead.
            cmd.Parameters.AddWithValue("@customersysid", Sales.customersysid == null ? "" : Sales.customersysid);
            cmd.Parameters.AddWithValue("@total", Sales.total);
            cmd.Parameters.AddWithValue("@description", Sales.description == null ? "" : Sales.description);
            cmd.Parameters.AddWithValue("@taxtype", Sales.taxtype);
            cmd.Parameters.AddWithValue("@roundoff", Sales.roundoff);
            cmd.Parameters.AddWithValue("@roundoff_type", Sales.roundoff_type);
            // Company and creator come from Config, not from the passed model, so every bill is
            // stamped with the current Config company and user.
            cmd.Parameters.AddWithValue("@company_sysid", Config.Company.Sys_Id);
            cmd.Parameters.AddWithValue("@createdby", Config.Usr.Sys_Id);
            cmd.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);

            if (Sales.sysid == null)
            {
               
                    // The batch ends with SELECT SCOPE_IDENTITY(), which returns the identity
                    // created by this insert in this scope and not one created by a trigger.
                    cmd.CommandText = @"Insert Into BILL_ENTRY(invoiceno,taxtype,entrydate,customersysid,total,description,company_sysid,createdby,created_date,roundoff_type,roundoff) values
                                      (@invoiceno,@taxtype,@entrydate,@customersysid,@total,@description,@company_sysid,@createdby,@created_date,@roundoff_type,@roundoff);select SCOPE_IDENTITY()";
                
                // ExecuteScalar yields the new identity, returned as text; a new id of 42 comes
                // back as "42".
                return this.ExecuteScalar(cmd).ToString();
                
            }
            else
            {
                    // These parameters exist only on the update branch. createdby and created_date
                    // stay bound as well, but the UPDATE text does not use them.
                    cmd.Parameters.AddWithValue("@sys_id", Sales.sysid);
                    cmd.Parameters.AddWithValue("@modified_by", Config.Usr.Sys_Id);
                    cmd.Parameters.AddWithValue("@modified_date", Config.DatatypeEx.GetDbDateTime);
                    cmd.CommandText = @"update BILL_ENTRY SET taxtype=@taxtype,invoiceno=@invoiceno,entrydate=@entrydate,customersysid=@customersysid,total=@total,description=@description,roundoff_type=@roundoff_type,roundoff=@roundoff,
                                  company_sysid=@company_sysid,modifiedby=@modified_by,modified_date=@modified_date where sysid=@sys_id";
                    this.ExecuteNonQuery(cmd);                    
                    // Returns the caller's own key unchanged, so both branches hand adddetails the
                    // header id to use.
                    return Sales.sysid;
            }
        }


        /// <summary>
        /// Returns every result set of Edit_BILL_List for one bill. Delete expects line rows with a
        /// sys_id column in Tables[1] and payment rows with a sysid column in Tables[2], so the
        /// procedure's result order matters.
        /// </summary>
        public DataSet GetEditValues(string sysid)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "Edit_BILL_List";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Sys_Id", sysid);
            return GetDataSet(cmd);
        }


        /// <summary>
        /// Writes each entry of Sales.SalesDeatils against the header key entry_sysid, inside a
        /// transaction opened before the loop. Any exception is returned as an error JsonMessage
        /// instead of being thrown.
        /// </summary>
        public JsonMessage adddetails(SalesEntryModels Sales, string entry_sysid)
        {
            try
            {
                BeginTransaction();
                foreach (var it in Sales.SalesDeatils)
                {
                    SqlCommand cmd = new SqlCommand();
                  
                        // Lines are written only when their isdeleted marker is "Delete"; lines
                        // with any other marker are skipped. A null marker throws on ToString, and
                        // the catch turns that into an error message.
                        if (it.isdeleted.ToString() == "Delete")
                        {
                            cmd.Parameters.AddWithValue("@type", it.type);
                            cmd.Parameters.AddWithValue("@spare_sysid", it.spare_sysid);
                            cmd.Parameters.AddWithValue("@sparename", it.sparename);
                            cmd.Parameters.AddWithValue("@hsncode", it.hsncode);
                            cmd.Parameters.AddWithValue("@salesprice", it.salesprice);
                            cmd.Parameters.AddWithValue("@qty", it.qty);                            
                            cmd.Parameters.AddWithValue("@amount", it.amount);
                            cmd.Parameters.AddWithValue("@taxid", it.taxid);
                            cmd.Parameters.AddWithValue("@taxamount", it.taxamount);
                            cmd.Parameters.AddWithValue("@taxname", it.taxname);
                            cmd.Parameters.AddWithValue("@entry_sysid", entry_sysid);

                            // A line with no key is new and gets inserted. Spare and non-Spare
                            // lines run the same INSERT text, and the stored type column tells
                            // them apart.
                            if (it.sysid == "" || it.sysid == null)
                            {
                            if (it.type == "Spare")
                            {
                                cmd.CommandText = @"insert into BILL_DETAIL(type,spare_sysid,sparename,salesprice,amount,hsncode,taxid,taxamount,taxname,qty,entry_sysid)
                                 values(@type,@spare_sysid,@sparename,@salesprice,@amount,@hsncode,@taxid,@taxamount,@taxname,@qty,@entry_sysid)";

                                this.ExecuteNonQuery(cmd);
                            }
                            else
                            {
                                cmd.CommandText = @"insert into BILL_DETAIL(type,spare_sysid,sparename,salesprice,amount,hsncode,taxid,taxamount,taxname,qty,entry_sysid)
                                 values(@type,@spare_sysid,@sparename,@salesprice,@amount,@hsncode,@taxid,@taxamount,@taxname,@qty,@entry_sysid)";
                                this.ExecuteNonQuery(cmd);
                            }

                        }
                            else if (it.isdeleted == "Deleted")
                            {
                            cmd.Parameters.AddWithValue("@sys_id", it.sysid);
                            if (it.type == "Spare")
                            {
                               
                                cmd.CommandText = @"update BILL_DETAIL set isdeleted=1
                                         where sys_id=@sys_id";
 
                                this.ExecuteNonQuery(cmd);
                            }
                            else
                            {
                               
                                cmd.CommandText = @"update BILL_DETAIL set isdeleted=1
                                         where sys_id=@sys_id";
                                this.ExecuteNonQuery(cmd);
                            }

                        }
                            else
                            {
                                // Copies the line's key into the inherited sysid field. The
                                // closing message check later reads that field.
                                sysid = it.sysid;
                            cmd.Parameters.AddWithValue("@sys_id", it.sysid);
                            if (it.type == "Spare")
                            {
                               
                                cmd.CommandText = @"update BILL_DETAIL set type=@type,spare_sysid=@spare_sysid,sparename=@sparename,salesprice=@salesprice,amount=@amount,hsncode=@hsncode,taxid=@taxid,taxamount=@taxamount,qty=@qty,entry_sysid=@entry_sysid 
                                         where sys_id=@sys_id";

                                this.ExecuteNonQuery(cmd);
                            }
                            else
                            {
                               
                                cmd.CommandText = @"update BILL_DETAIL set type=@type,spare_sysid=@spare_sysid,sparename=@sparename,salesprice=@salesprice,amount=@amount,hsncode=@hsncode,taxid=@taxid,taxamount=@taxamount,qty=@qty,
                                     entry_sysid=@entry_sysid    where sys_id=@sys_id";
                                this.ExecuteNonQuery(cmd);
                            }

                    }
                }
                }
                // Reports Added unless some line in the loop took the update branch and set sysid,
                // in which case it reports Updated.
                if (sysid == null || sysid == "")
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
                return Config.NotificationMessage.ErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Writes each payment in sales.PaymentDetails, with trans_id set to the header key
        /// sales.sysid. A null list skips all writes and opens no transaction. A null amount is
        /// stored as "0".
        /// </summary>
        public JsonMessage PaymentDetails(SalesEntryModels sales)
        {
            try
            {
                if(sales.PaymentDetails != null )
                {
                    BeginTransaction();
                    foreach (var it in sales.PaymentDetails)
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Parameters.AddWithValue("@billno", it.billno);
                        cmd.Parameters.AddWithValue("@type", it.type);
                        cmd.Parameters.AddWithValue("@typeid", it.typeid);
                        cmd.Parameters.AddWithValue("@mode", it.mode);
                        cmd.Parameters.AddWithValue("@description", it.description == null ? "" : it.description);
                        cmd.Parameters.AddWithValue("@trans_id", sales.sysid);
                        cmd.Parameters.AddWithValue("@trans_no", it.trans_no);
                        cmd.Parameters.AddWithValue("@amount", it.amount == null ? "0" : it.amount);
                        cmd.Parameters.AddWithValue("@createdby", Config.Usr.Sys_Id);
                        cmd.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);

                        // A payment without a key is inserted with creator fields; a keyed one is
                        // updated with updater fields. The update parameters are added after
                        // CommandText is set, which works because binding happens only at
                        // execution.
                        if (it.sysid == "" || it.sysid == null)
                        {
                            cmd.CommandText = @"insert into BILL_PAYMENTS(billno,type,typeid,mode,description,trans_id,trans_no,amount,createdby,created_date)
                            values(@billno,@type,@typeid,@mode,@description,@trans_id,@trans_no,@amount,@createdby,@created_date)";
                            this.ExecuteNonQuery(cmd);
                        }
                        else
                        {

                            cmd.CommandText = @"update BILL_PAYMENTS set billno=@billno,
                        type=@type,typeid=@typeid,mode=@mode,description=@description,
                          trans_id=@trans_id,trans_no=@trans_no,amount=@amount,updatedby=@updatedby,updated_date=@updated_date where sysid=@sysid";
                            cmd.Parameters.AddWithValue("@updatedby", Config.Usr.Sys_Id);
                            cmd.Parameters.AddWithValue("@updated_date", Config.DatatypeEx.GetDbDateTime);
                            cmd.Parameters.AddWithValue("@sysid", it.sysid);
                            this.ExecuteNonQuery(cmd);

                        }

                    }
                }
                // The message depends on the inherited sysid field, not on whether any payment was
                // inserted or updated.
                if (sysid == null || sysid == "")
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
                return Config.NotificationMessage.ErrorMessage(ex.Message);
            }
        }
        /// <summary>
        /// Returns all result sets of USP_GET_BILL_REPORT for one bill key.
        /// </summary>
        public DataSet GetReport(string sysid)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@SYSID", sysid);
            cmd.CommandText = "USP_GET_BILL_REPORT";
            return GetDataSet(cmd);
        }

        /// <summary>
        /// Counts headers whose invoiceno equals "INV" plus the argument and returns the count as
        /// text. For example, passing "7" matches "INV7", and "0" means that number is unused.
        /// </summary>
        public string GetInvoiceno(string invoiceno)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"select count(*)count from BILL_ENTRY where invoiceno=@invoiceno";
            cmd.Parameters.AddWithValue("@invoiceno","INV"+ invoiceno);
            return this.ExecuteScalar(cmd).ToString();
        }

        /// <summary>
        /// Loads the bill through GetEditValues, then soft-deletes each line row from table 1 and
        /// each payment row from table 2. The header row is left as it is. There is no catch, so
        /// database errors reach the caller, and success always reports Updated.
        /// </summary>
        public JsonMessage Delete(string sysid)
        {
            SqlCommand qur = new SqlCommand();
            DataSet ds = GetEditValues(sysid);
            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                qur.CommandText = @"update BILL_DETAIL set 
                                    isdeleted=1    where sys_id=@sys_id";
                // One command is reused for every row, so the parameters are cleared first;
                // otherwise each pass would add another @sys_id to the same command.
                qur.Parameters.Clear();
                qur.Parameters.AddWithValue("@sys_id", ds.Tables[1].Rows[i]["sys_id"].ToString());

                this.ExecuteNonQuery(qur);
            }
            for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
            {
                qur.CommandText = @"update BILL_PAYMENTS set 
                                    isdeleted=1    where sysid=@sysid";
                qur.Parameters.Clear();
                qur.Parameters.AddWithValue("@sysid", ds.Tables[2].Rows[i]["sysid"].ToString());

                this.ExecuteNonQuery(qur);
            }
            return Config.NotificationMessage.UpdatedMessage();
        }

        /// <summary>
        /// Reads from the PAYMENTS table, not BILL_PAYMENTS. Dates come back as mm/dd/yyyy text
        /// through CONVERT style 101. The bare throw rethrows with the original stack.
        /// </summary>
        public DataTable GetPaymentEditValues(string billno)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = @"select sysid,billno,convert(varchar(10),billdate,101)billdate,type,typeid,mode,description,paidamount,trans_id,trans_no,convert(varchar(10),trans_date,101)trans_date,amount,balance,trans_total                      
                    from PAYMENTS where billno=@billno";
                cmd.Parameters.AddWithValue("@billno", billno);
                return GetDataTable(cmd);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        }
}
