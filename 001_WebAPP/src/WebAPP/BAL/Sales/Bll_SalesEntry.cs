/*
 * Records sales invoices: a header row in SALES_ENTRY, line rows in SALES_DETAIL and payment rows
 * in payments, while moving MASTER_SPARE.stockinhand up or down to match each line. add saves the
 * header first, and the id it returns is passed as entry_sysid to adddetails. PaymentDetails links
 * its payment rows to the header through the model's sysid, stored as trans_id. Stock changes are
 * read-modify-write: the current stockinhand is read, the new value is computed in C#, and that
 * number is written back. Lines whose type is not "Spare" are expanded through PRODUCTMAP_DETAILS
 * into their component spares. The inherited sysid field decides whether adddetails and
 * PaymentDetails report an add or an update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WebApp.Models.Sales;
namespace WebApp.BAL.Sales
{
    /// <summary>
    /// Because the class derives from SalesEntryModels, the sysid field that adddetails assigns and
    /// that both adddetails and PaymentDetails read belongs to this instance, not to the model
    /// passed in. The unqualified data helpers (ExecuteScalar, ExecuteNonQuery, GetDataSet,
    /// GetDataTable, BeginTransaction) are inherited members.
    /// </summary>
    public class Bll_SalesEntry : SalesEntryModels
    {
        #region SalesEntry
        /// <summary>
        /// Inserts the header when Sales.sysid is null and returns the new key as a string;
        /// otherwise updates that row and returns the sysid it was given. In both cases the caller
        /// gets the id to pass on to adddetails. A null customersysid or description is stored as
        /// an empty string. The company and creator ids come from Config.
        /// </summary>
        public object add(SalesEntryModels Sales)
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Parameters.AddWithValue("@invoiceno", Sales.invoiceno);
            sqlComm.Parameters.AddWithValue("@entrydate", Sales.entrydate);
            sqlComm.Parameters.AddWithValue("@customersysid", Sales.customersysid == null ? "" : Sales.customersysid);
            sqlComm.Parameters.AddWithValue("@total", Sales.total);
            sqlComm.Parameters.AddWithValue("@description", Sales.description == null ? "" : Sales.description);
            sqlComm.Parameters.AddWithValue("@roundoff", Sales.roundoff);
            sqlComm.Parameters.AddWithValue("@roundoff_type", Sales.roundoff_type);
            sqlComm.Parameters.AddWithValue("@company_sysid", Config.Company.Sys_Id);
            sqlComm.Parameters.AddWithValue("@createdby", Config.Usr.Sys_Id);
            sqlComm.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);
            // Only null selects the insert; an empty-string sysid goes to the update branch, whose
            // WHERE then matches on an empty key.
            if (Sales.sysid == null)
            {
                sqlComm.CommandText = @"Insert Into SALES_ENTRY(invoiceno,entrydate,customersysid,total,description,company_sysid,createdby,created_date,roundoff_type,roundoff) values
                                      (@invoiceno,@entrydate,@customersysid,@total,@description,@company_sysid,@createdby,@created_date,@roundoff_type,@roundoff);select SCOPE_IDENTITY()";
                // SCOPE_IDENTITY() in the same batch returns the identity created by this insert.
                // The value is turned into a string so that both branches hand back the same kind
                // of key.
                return ExecuteScalar(sqlComm).ToString();
            }
            else
            {
                sqlComm.Parameters.AddWithValue("@sys_id", Sales.sysid);
                sqlComm.Parameters.AddWithValue("@modified_by", Config.Usr.Sys_Id);
                sqlComm.Parameters.AddWithValue("@modified_date", Config.DatatypeEx.GetDbDateTime);
                sqlComm.CommandText = @"update SALES_ENTRY SET invoiceno=@invoiceno,entrydate=@entrydate,customersysid=@customersysid,total=@total,description=@description,roundoff_type=@roundoff_type,roundoff=@roundoff,
                                  company_sysid=@company_sysid,modifiedby=@modified_by,modified_date=@modified_date where sysid=@sys_id";
                ExecuteNonQuery(sqlComm);
                return Sales.sysid;
            }
        }

        /// <summary>
        /// Delete depends on the order of the result sets from Edit_Sales_List. Tables[1] holds
        /// detail rows with type, spare_sysid, qty and sys_id. Tables[2] holds payment rows with
        /// sysid.
        /// </summary>
        public DataSet GetEditValues(string sysid)
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.CommandText = "Edit_Sales_List";
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Parameters.AddWithValue("@Sys_Id", sysid);
            return GetDataSet(sqlComm);
        }
        /// <summary>
        /// Starts a transaction, then writes each line of SalesDeatils. A line whose isdeleted text
        /// is "Delete" is inserted when it has no sysid and is otherwise updated. Stock is adjusted
        /// in the same pass. Any exception, including a failed Convert.ToInt32, is turned into an
        /// error JsonMessage instead of being thrown.
        /// </summary>
        public JsonMessage adddetails(SalesEntryModels Sales, string entry_sysid)
        {
            try
            {

                BeginTransaction();
                foreach (var item in Sales.SalesDeatils)
                {
                    SqlCommand sqlCommsub = new SqlCommand();
                    // One command is reused for every component spare of a mapped product. Its
                    // parameters are cleared on each pass so that @spare_sysid is bound only once.
                    SqlCommand sqlCommsub1 = new SqlCommand();
                    if (item.isdeleted.ToString() == "Delete")
                    {
                        sqlCommsub.Parameters.AddWithValue("@type", item.type);
                        sqlCommsub.Parameters.AddWithValue("@spare_sysid", item.spare_sysid);
                        sqlCommsub.Parameters.AddWithValue("@sparename", item.sparename);
                        sqlCommsub.Parameters.AddWithValue("@hsncode", item.hsncode);
                        sqlCommsub.Parameters.AddWithValue("@salesprice", item.salesprice);
                        sqlCommsub.Parameters.AddWithValue("@qty", item.qty);
                        sqlCommsub.Parameters.AddWithValue("@amount", item.amount);
                        sqlCommsub.Parameters.AddWithValue("@entry_sysid", entry_sysid);
                        sqlCommsub.Parameters.AddWithValue("@createdby", Config.Usr.Sys_Id);
                        sqlCommsub.Parameters.AddWithValue("@created_date", Sales.entrydate);
                        if (item.sysid == "" || item.sysid == null)
                        {
                            if (item.type == "Spare")
                            {
                                // Selling lowers stock by the line quantity; for example, a stock
                                // of 10 and a qty of 3 write 7.
                                int stock = Convert.ToInt32(GetStockinhand(item.spare_sysid).ToString()) - Convert.ToInt32(item.qty.ToString());
                                // The insert and the stock update are sent as one batch, so the
                                // detail row and the stock change go out in a single call.
                                sqlCommsub.CommandText = @"insert into SALES_DETAIL(type,spare_sysid,sparename,salesprice,amount,hsncode,qty,entry_sysid,createdby,created_date)
                                 values(@type,@spare_sysid,@sparename,@salesprice,@amount,@hsncode,@qty,@entry_sysid,@createdby,@created_date);update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                                ExecuteNonQuery(sqlCommsub);
                            }
                            else
                            {
                                // For a non-Spare line, spare_sysid is used as the product map id.
                                // Each mapped spare drops by its map qty times the line qty; for
                                // example, map qty 2, line qty 3 and stock 20 give 14. An empty
                                // map changes no stock and still inserts the detail row.
                                DataTable dt = GetMapedProduct(item.spare_sysid);
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    int stock = Convert.ToInt32(GetStockinhand(dt.Rows[i]["spare_sysid"].ToString()).ToString()) - Convert.ToInt32(dt.Rows[i]["qty"].ToString())* Convert.ToInt32(item.qty.ToString());
                                    sqlCommsub1.Parameters.Clear();
                                    sqlCommsub1.Parameters.AddWithValue("@spare_sysid", dt.Rows[i]["spare_sysid"].ToString());
                                    sqlCommsub1.CommandText = "update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                                    ExecuteNonQuery(sqlCommsub1);
                                }

                                // The detail row is inserted only after every component stock has
                                // been written.
                                sqlCommsub.CommandText = @"insert into SALES_DETAIL(type,spare_sysid,sparename,salesprice,amount,hsncode,qty,entry_sysid,createdby,created_date)
                                 values(@type,@spare_sysid,@sparename,@salesprice,@amount,@hsncode,@qty,@entry_sysid,@createdby,@created_date)";
                                ExecuteNonQuery(sqlCommsub);
                            }
                        }
                        else if (item.isdeleted == "Deleted")
                        {
                            if (item.sysid != "" && item.sysid != null)
                            {
                                sqlCommsub.Parameters.AddWithValue("@sys_id", item.sysid);
                                if (item.type == "Spare")
                                {
                                    int stock = Convert.ToInt32(GetStockinhand(item.spare_sysid).ToString()) + Convert.ToInt32(item.oldqty.ToString());
                                    sqlCommsub.CommandText = @"update SALES_DETAIL set isdeleted=1
                                         where sys_id=@sys_id;update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                                    ExecuteNonQuery(sqlCommsub);

                                }
                                else
                                {
                                    DataTable dt3 = GetMapedProduct(item.spare_sysid);
                                    for (int i = 0; i < dt3.Rows.Count; i++)
                                    {
                                        int stock = Convert.ToInt32(GetStockinhand(dt3.Rows[i]["spare_sysid"].ToString()).ToString()) + Convert.ToInt32(dt3.Rows[i]["qty"].ToString()) * Convert.ToInt32(item.qty.ToString());
                                        sqlCommsub1.Parameters.Clear();
                                        sqlCommsub1.Parameters.AddWithValue("@spare_sysid", dt3.Rows[i]["spare_sysid"].ToString());
                                        sqlCommsub1.CommandText = "update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                                        ExecuteNonQuery(sqlCommsub1);
                                    }

                                    sqlCommsub.CommandText = @"update SALES_DETAIL set isdeleted=1
                                         where sys_id=@sys_id";
                                    ExecuteNonQuery(sqlCommsub);

                                }


                            }
                        }
                        else
                        {
                            // Setting the inherited sysid makes the method return UpdatedMessage
                            // at the end. The insert branch leaves the field as it was.
                            sysid = item.sysid;
                            sqlCommsub.Parameters.AddWithValue("@sys_id", item.sysid);
                            if (item.type == "Spare")
                            {
                                // On an edit, the old quantity is returned to stock and the new
                                // one is taken out. An empty stock string counts as 0. For
                                // example, stock 7, oldqty 3 and qty 5 give 5. The old quantity
                                // comes from the client model, not from the database.
                                int stock = Convert.ToInt32(Convert.ToInt32(GetStockinhand(item.spare_sysid).ToString() == "" ? "0" : GetStockinhand(item.spare_sysid).ToString())) + Convert.ToInt32(item.oldqty.ToString()) - Convert.ToInt32(item.qty.ToString());
                                sqlCommsub.CommandText = @"update SALES_DETAIL set type=@type,spare_sysid=@spare_sysid,sparename=@sparename,salesprice=@salesprice,amount=@amount,hsncode=@hsncode,qty=@qty,entry_sysid=@entry_sysid 
                                         where sys_id=@sys_id;update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                                ExecuteNonQuery(sqlCommsub);
                            }
                            else
                            {
                                DataTable dt4 = GetMapedProduct(item.spare_sysid);
                                for (int i = 0; i < dt4.Rows.Count; i++)
                                {
                                    // Each component gets back map qty × oldqty and loses map qty
                                    // × qty. For example, stock 14, map qty 2, oldqty 3 and qty 4
                                    // give 14 + 6 − 8 = 12.
                                    int stock = Convert.ToInt32(GetStockinhand(dt4.Rows[i]["spare_sysid"].ToString()).ToString()) + Convert.ToInt32(dt4.Rows[i]["qty"].ToString()) * Convert.ToInt32(item.oldqty.ToString()) - Convert.ToInt32(dt4.Rows[i]["qty"].ToString()) * Convert.ToInt32(item.qty.ToString());
                                    sqlCommsub1.Parameters.Clear();
                                    sqlCommsub1.Parameters.AddWithValue("@spare_sysid", dt4.Rows[i]["spare_sysid"].ToString());
                                    sqlCommsub1.CommandText = "update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                                    ExecuteNonQuery(sqlCommsub1);
                                }

                                sqlCommsub.CommandText = @"update SALES_DETAIL set type=@type,spare_sysid=@spare_sysid,sparename=@sparename,salesprice=@salesprice,amount=@amount,hsncode=@hsncode,qty=@qty,
                                     entry_sysid=@entry_sysid    where sys_id=@sys_id";
                                ExecuteNonQuery(sqlCommsub);
                            }
                        }
                        
                    }
                }
                // An empty or null inherited sysid means no existing line was updated in this
                // call, so the message is "added".
                if (sysid == null || sysid == "")
                {
                    return Config.NotificationMessage.AddedMessage();
                }
                return Config.NotificationMessage.UpdatedMessage();
            }
            catch (Exception eee)
            {
                return Config.NotificationMessage.ErrorMessage(eee.Message);
            }
        }
        /// <summary>
        /// When PaymentDetails is not null, starts a transaction and inserts or updates each
        /// payment. trans_id is set to the header's sysid. A null amount is stored as "0". This
        /// method never sets the inherited sysid, so its added/updated message shows whatever that
        /// field already held.
        /// </summary>
        public JsonMessage PaymentDetails(SalesEntryModels sales)
        {
            try
            {
                if (sales.PaymentDetails != null)
                {
                    BeginTransaction();
                    foreach (var item in sales.PaymentDetails)
                    {
                        SqlCommand sqlCommsub = new SqlCommand();
                        sqlCommsub.Parameters.AddWithValue("@billno", item.billno);
                      
                        sqlCommsub.Parameters.AddWithValue("@type", item.type);
                        sqlCommsub.Parameters.AddWithValue("@typeid", item.typeid);
                        sqlCommsub.Parameters.AddWithValue("@mode", item.mode);
                        sqlCommsub.Parameters.AddWithValue("@description", item.description == null ? "" : item.description);
                       
                        sqlCommsub.Parameters.AddWithValue("@trans_id", sales.sysid);
                        sqlCommsub.Parameters.AddWithValue("@trans_no", item.trans_no);
                        sqlCommsub.Parameters.AddWithValue("@amount", item.amount == null ? "0" : item.amount);
                        sqlCommsub.Parameters.AddWithValue("@createdby", Config.Usr.Sys_Id);
                        sqlCommsub.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);
                        // A blank or null payment sysid means a new payment row.
                        if (item.sysid == "" || item.sysid == null)
                        {
                            sqlCommsub.CommandText = @"insert into payments(billno,type,typeid,mode,description,trans_id,trans_no,amount,createdby,created_date)
                            values(@billno,@type,@typeid,@mode,@description,@trans_id,@trans_no,@amount,@createdby,@created_date)";

                            ExecuteNonQuery(sqlCommsub);
                        }
                        else
                        {
                            // The parameters added after CommandText are still used, because they
                            // are bound only when the command runs. An update also stamps
                            // updatedby and updated_date.
                            sqlCommsub.CommandText = @"update payments set billno=@billno,
                        type=@type,typeid=@typeid,mode=@mode,description=@description,
                          trans_id=@trans_id,trans_no=@trans_no,amount=@amount,updatedby=@updatedby,updated_date=@updated_date where sysid=@sysid";
                            sqlCommsub.Parameters.AddWithValue("@updatedby", Config.Usr.Sys_Id);
                            sqlCommsub.Parameters.AddWithValue("@updated_date", Config.DatatypeEx.GetDbDateTime);
                            sqlCommsub.Parameters.AddWithValue("@sysid", item.sysid);
                            ExecuteNonQuery(sqlCommsub);
                        }
                    }
                    
                }
                if (sysid == null || sysid == "")
                {
                    return Config.NotificationMessage.AddedMessage();
                }
                return Config.NotificationMessage.UpdatedMessage();
            }
            catch (Exception eee)
            {
                return Config.NotificationMessage.ErrorMessage(eee.Message);
            }
        }
        /// <summary>
        /// Returns stockinhand for a non-deleted spare as a string, with a NULL column read as 0.
        /// Callers parse the string with Convert.ToInt32.
        /// </summary>
        public string GetStockinhand(string spare_sysid)
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.CommandText = "select ISNULL(stockinhand,0)stockinhand from MASTER_SPARE where isdeleted=0 and sysid=@spare_sysid";
            sqlComm.Parameters.AddWithValue("@spare_sysid", spare_sysid);
            return ExecuteScalar(sqlComm).ToString();
        }
        public string Getoldqty(string sysid)
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.CommandText = "select qty from SALES_DETAIL where isdeleted=0 and sysid=@sysid";
            sqlComm.Parameters.AddWithValue("@sysid", sysid);
            return ExecuteScalar(sqlComm).ToString();
        }
        /// <summary>
        /// Runs USP_GET_SALES_REPORT for one sale and returns every result set it produces.
        /// </summary>
        public DataSet GetReport(string sysid)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@SYSID", sysid);
            cmd.CommandText = "USP_GET_SALES_REPORT";
            return GetDataSet(cmd);
        }
        #region ProductMap
        /// <summary>
        /// Lists the component spares of a product map entry with the quantity each uses per unit,
        /// skipping rows flagged as deleted. The stock loops in adddetails and Delete rely on this
        /// list.
        /// </summary>
        public DataTable GetMapedProduct(string sysid)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "select spare_sysid,qty from PRODUCTMAP_DETAILS where entry_sysid=@entry_sysid and isdeleted=0";
            cmd.Parameters.AddWithValue("@entry_sysid", sysid);
            return GetDataTable(cmd);
        }
        #endregion
        /// <summary>
        /// The next invoice number is the total row count plus one, with no isdeleted filter; for
        /// example, 41 rows give "42".
        /// </summary>
        public string GetInvoiceno()
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.CommandText = "select count(*)+1 from SALES_ENTRY";
            return ExecuteScalar(sqlComm).ToString();
        }
        /// <summary>
        /// Reverses a sale's stock and flags its rows, with no transaction of its own and no
        /// try/catch. Each Spare detail gives its qty back to stock. Each mapped product gives back
        /// map qty × line qty per component. Every linked payment is then flagged isdeleted. It
        /// always returns UpdatedMessage.
        /// </summary>
        public JsonMessage Delete(string sysid)
        {
            SqlCommand sqlComm = new SqlCommand();
            DataSet dtst = new DataSet();
            dtst = GetEditValues(sysid);
            for (int i = 0; i < dtst.Tables[1].Rows.Count; i++)
            {
                if (dtst.Tables[1].Rows[i]["type"].ToString() == "Spare")
                {
                    // For example, stock 7 plus a sold qty of 3 writes back 10.
                    int stock = Convert.ToInt32(GetStockinhand(dtst.Tables[1].Rows[i]["spare_sysid"].ToString())) + Convert.ToInt32(dtst.Tables[1].Rows[i]["qty"].ToString());
                    sqlComm.Parameters.Clear();
                    sqlComm.Parameters.AddWithValue("@sys_id", dtst.Tables[1].Rows[i]["sys_id"].ToString());
                    sqlComm.Parameters.AddWithValue("@spare_sysid", dtst.Tables[1].Rows[i]["spare_sysid"].ToString());
                    sqlComm.CommandText = @"update SALES_DETAIL set isdeleted=1
                                         where sys_id=@sys_id;update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                    ExecuteNonQuery(sqlComm);

                }
                else
                {
                    DataTable dt3 = GetMapedProduct(dtst.Tables[1].Rows[i]["spare_sysid"].ToString());
                    for (int j = 0; j < dt3.Rows.Count; j++)
                    {
                       // The line quantity is read again inside the loop for each component; for
                       // example, map qty 2 × line qty 3 adds 6 to that spare.
                       int qty = Convert.ToInt32( dtst.Tables[1].Rows[i]["qty"].ToString());
                        SqlCommand sqlComm1 = new SqlCommand();
                        int stock = Convert.ToInt32(GetStockinhand(dt3.Rows[j]["spare_sysid"].ToString()).ToString()) + Convert.ToInt32(dt3.Rows[j]["qty"].ToString()) *qty;
                        sqlComm1.Parameters.AddWithValue("@spare_sysid", dt3.Rows[j]["spare_sysid"].ToString());
                        sqlComm1.CommandText = "update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                        ExecuteNonQuery(sqlComm1);
                    }

                    sqlComm.Parameters.Clear();
                    sqlComm.Parameters.AddWithValue("@sys_id", dtst.Tables[1].Rows[i]["sys_id"].ToString());
                    sqlComm.CommandText = @"update SALES_DETAIL set 
                                    isdeleted=1    where sys_id=@sys_id";
                    ExecuteNonQuery(sqlComm);

                }
            }
            // The payment rows come from the second result set of Edit_Sales_List, and each one is
            // flagged by its own sysid.
            for (int i = 0; i < dtst.Tables[2].Rows.Count; i++)
            {
                sqlComm.Parameters.Clear();
                sqlComm.Parameters.AddWithValue("@sysid", dtst.Tables[2].Rows[i]["sysid"].ToString());
                sqlComm.CommandText = @"update PAYMENTS set 
                                    isdeleted=1    where sysid=@sysid";
                ExecuteNonQuery(sqlComm);

            }
            return Config.NotificationMessage.UpdatedMessage();
        }
        #endregion
        /// <summary>
        /// Returns every payments row for a bill number, including rows flagged as deleted. Style
        /// 101 formats billdate and trans_date as mm/dd/yyyy strings. The catch rethrows the
        /// exception unchanged.
        /// </summary>
        public DataTable GetPaymentEditValues(string billno)
        {
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.CommandText = @"select sysid,billno,convert(varchar(10),billdate,101)billdate,type,typeid,mode,description,paidamount,trans_id,trans_no,convert(varchar(10),trans_date,101)trans_date,amount,balance,trans_total                      
 from PAYMENTS where billno=@billno";
                sqlComm.Parameters.AddWithValue("@billno", billno);
                return GetDataTable(sqlComm);
            }
            catch (Exception)
            {
                throw;
            }
            
        }
    }
}
