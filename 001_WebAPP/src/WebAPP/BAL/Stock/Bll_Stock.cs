/*
 * Records purchase entries: a header in PURCHASE_ENTRY, line rows in PURCHASE_DETAIL and payments
 * in payments, raising MASTER_SPARE.stockinhand by the quantities bought. add saves the header and
 * returns its id, which adddetails uses as entry_sysid for the lines. PaymentDetails links
 * payments to the header through Stock.sysid, stored as trans_id. Each stock change reads the
 * current value, computes the new one in C#, and writes that number back. DeleteStock reverses a
 * purchase using the result sets of EDIT_PURCHASE_LIST.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebApp.Models.Purchase;
using WebApp.Models.Sales;

namespace WebApp.BAL.Stock
{
    /// <summary>
    /// Because the class derives from StockEnrtyModels, the sysid field set in adddetails and read
    /// by adddetails and PaymentDetails belongs to this instance. The data helpers are inherited
    /// members.
    /// </summary>
    public class Bll_Stock : StockEnrtyModels
    {
        #region Stock
        /// <summary>
        /// Inserts the purchase header when Stock.sysid is null and returns the SCOPE_IDENTITY()
        /// key as a string. Otherwise it updates the row keyed by sys_id and returns the sysid it
        /// was given. A null description is stored as an empty string.
        /// </summary>
        public object add(StockEnrtyModels Stock)
        {
            SqlCommand sqlComm = new SqlCommand();

            sqlComm.Parameters.AddWithValue("@entry_date", Stock.entrydate);
            sqlComm.Parameters.AddWithValue("@description", Stock.description == null ? "" : Stock.description);
            sqlComm.Parameters.AddWithValue("@supplier_sysid", Stock.suppliersysid);
            sqlComm.Parameters.AddWithValue("@purchaseno", Stock.purchaseno);
            sqlComm.Parameters.AddWithValue("@total", Stock.total);
            sqlComm.Parameters.AddWithValue("@taxtype", Stock.taxtype);
            sqlComm.Parameters.AddWithValue("@roundoff", Stock.roundoff);
            sqlComm.Parameters.AddWithValue("@roundoff_type", Stock.roundoff_type);
            sqlComm.Parameters.AddWithValue("@company_sysid", Config.Company.Sys_Id);
            sqlComm.Parameters.AddWithValue("@created_by", Config.Usr.Sys_Id);
            sqlComm.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);
            if (Stock.sysid == null)
            {
                sqlComm.CommandText = @"Insert Into PURCHASE_ENTRY(purchaseno,entry_date,supplier_sysid,description,company_sysid,created_by,created_date,taxtype,roundoff,roundoff_type,total) values
                                      (@purchaseno,@entry_date,@supplier_sysid,@description,@company_sysid,@created_by,@created_date,@taxtype,@roundoff,@roundoff_type,@total);select SCOPE_IDENTITY()";
                return ExecuteScalar(sqlComm).ToString();
            }
            else
            {
                sqlComm.Parameters.AddWithValue("@sys_id", Stock.sysid);
                sqlComm.Parameters.AddWithValue("@modified_by", Config.Usr.Sys_Id);
                sqlComm.Parameters.AddWithValue("@modified_date", Config.DatatypeEx.GetDbDateTime);
                sqlComm.CommandText = @"update PURCHASE_ENTRY SET purchaseno=@purchaseno,entry_date=@entry_date,supplier_sysid=@supplier_sysid,taxtype=@taxtype,roundoff=@roundoff,roundoff_type=@roundoff_type,
                                  total=@total,description=@description,company_sysid=@company_sysid,modified_by=@modified_by,modified_date=@modified_date where sys_id=@sys_id";
                ExecuteNonQuery(sqlComm);
                return Stock.sysid;
            }
        }
        /// <summary>
        /// Starts a transaction, then goes through SpareDetails. A line whose isdeleted text is
        /// "Delete" is inserted or updated, with stock raised or corrected. Any other line that has
        /// a sysid is removed: its qty is taken out of stock and the row is flagged. Exceptions
        /// come back as an error JsonMessage.
        /// </summary>
        public JsonMessage adddetails(StockEnrtyModels Stock, string entry_sysid)
        {
            try
            {

                BeginTransaction();
                foreach (var item in Stock.SpareDetails)
                {
                    SqlCommand sqlCommsub = new SqlCommand();
                    if (item.isdeleted.ToString() == "Delete")
                    {
                        sqlCommsub.Parameters.AddWithValue("@spare_sysid", item.spare_sysid);
                        sqlCommsub.Parameters.AddWithValue("@sparename", item.sparename);
                        sqlCommsub.Parameters.AddWithValue("@purchaseprice", item.purchaseprice);
                        sqlCommsub.Parameters.AddWithValue("@hsncode", item.hsncode);
                        sqlCommsub.Parameters.AddWithValue("@taxid", item.taxid);
                        sqlCommsub.Parameters.AddWithValue("@taxname", item.taxname);
                        sqlCommsub.Parameters.AddWithValue("@taxamount", item.taxamount);
                        sqlCommsub.Parameters.AddWithValue("@qty", item.qty);
                        sqlCommsub.Parameters.AddWithValue("@entry_sysid", entry_sysid);
                        sqlCommsub.Parameters.AddWithValue("@createdby", Config.Usr.Sys_Id);
                        sqlCommsub.Parameters.AddWithValue("@created_date", Stock.entrydate);

                        if (item.sysid == "" || item.sysid == null)
                        {
                            // Buying raises stock by qty, and an empty stock string counts as 0;
                            // for example, 5 + 10 writes 15.
                            int stock = Convert.ToInt32(Convert.ToInt32(GetStockinhand(item.spare_sysid).ToString() == "" ? "0" : GetStockinhand(item.spare_sysid).ToString())) + Convert.ToInt32(item.qty.ToString());
                            sqlCommsub.CommandText = @"INSERT INTO PURCHASE_DETAIL(spare_sysid,sparename,purchaseprice,taxamount,taxname,
                          hsncode,taxid,qty,entry_sysid,createdby,created_date) 
                        values (@spare_sysid,@sparename,@purchaseprice,@taxamount,@taxname,@hsncode,@taxid,@qty,@entry_sysid,@createdby,@created_date);update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                        }
                        else
                        {
                            // Setting the inherited sysid makes the final message report an
                            // update.
                            sysid = item.sysid;
                            sqlCommsub.Parameters.AddWithValue("@sys_id", item.sysid);
                            // Here the old quantity is read from PURCHASE_DETAIL rather than taken
                            // from the model, then swapped for the new one. For example, stock 15,
                            // stored qty 10 and new qty 12 give 15 − 10 + 12 = 17.
                            int stock = Convert.ToInt32(Convert.ToInt32(GetStockinhand(item.spare_sysid).ToString() == "" ? "0" : GetStockinhand(item.spare_sysid).ToString())) - Convert.ToInt32(Convert.ToInt32(Getoldqty(item.sysid).ToString() == "" ? "0" : Getoldqty(item.sysid).ToString())) + Convert.ToInt32(item.qty.ToString());
                            sqlCommsub.CommandText = @"update PURCHASE_DETAIL SET spare_sysid=@spare_sysid,entry_sysid=@entry_sysid,taxname=@taxname,taxamount=@taxamount,
                                    sparename=@sparename,purchaseprice=@purchaseprice,hsncode=@hsncode,taxid=@taxid,
                                                qty=@qty                                              
                                                    where sys_id=@sys_id;update MASTER_SPARE set stockinhand=" + stock + " where sysid=@spare_sysid";
                        }
                        ExecuteNonQuery(sqlCommsub);
                    }
                    else
                    {
                        // A line that has no sysid and is not "Delete" was never saved, so it is
                        // skipped.
                        if (item.sysid != "" && item.sysid != null)
                        {
                            sysid = item.sysid;
                            SqlCommand sqlcommsub1 = new SqlCommand();
                            sqlcommsub1.Parameters.AddWithValue("@sys_id", item.sysid);
                            sqlcommsub1.Parameters.AddWithValue("@spare_sysid", item.spare_sysid);
                            // Removing a purchased line takes its qty back out of stock before the
                            // row is flagged; for example, 17 − 12 = 5.
                            int stock = Convert.ToInt32(GetStockinhand(item.spare_sysid).ToString()) - Convert.ToInt32(item.qty.ToString());
                            sqlcommsub1.CommandText = "update MASTER_SPARE set stockinhand = " + stock + " where sysid = @spare_sysid";
                            ExecuteNonQuery(sqlcommsub1);

                            sqlCommsub.CommandText = "update PURCHASE_DETAIL SET isdeleted=1 where sys_id=@sys_id";
                            sqlCommsub.Parameters.AddWithValue("@sys_id", item.sysid);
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
        /// Inserts or updates each payment inside a transaction, but only when PaymentDetails is
        /// not null. trans_id is set to Stock.sysid. A null amount is stored as "0". The message
        /// depends on the inherited sysid, which this method never sets.
        /// </summary>
        public JsonMessage PaymentDetails(StockEnrtyModels Stock)
        {
            try
            {
                if (Stock.PaymentDetails != null)
                {
                    BeginTransaction();
                    foreach (var item in Stock.PaymentDetails)
                    {
                        SqlCommand sqlCommsub = new SqlCommand();
                        sqlCommsub.Parameters.AddWithValue("@billno", item.billno);
                        sqlCommsub.Parameters.AddWithValue("@type", item.type);
                        sqlCommsub.Parameters.AddWithValue("@typeid", item.typeid);
                        sqlCommsub.Parameters.AddWithValue("@mode", item.mode);
                        sqlCommsub.Parameters.AddWithValue("@description", item.description == null ? "" : item.description);
                        sqlCommsub.Parameters.AddWithValue("@trans_id", Stock.sysid);
                        sqlCommsub.Parameters.AddWithValue("@trans_no", item.trans_no);
                        sqlCommsub.Parameters.AddWithValue("@amount", item.amount == null ? "0" : item.amount);
                        sqlCommsub.Parameters.AddWithValue("@createdby", Config.Usr.Sys_Id);
                        sqlCommsub.Parameters.AddWithValue("@created_date", Config.DatatypeEx.GetDbDateTime);
                        if (item.sysid == "" || item.sysid == null)
                        {
                            sqlCommsub.CommandText = @"insert into payments(billno,type,typeid,mode,description,trans_id,trans_no,amount,createdby,created_date)
                            values(@billno,@type,@typeid,@mode,@description,@trans_id,@trans_no,@amount,@createdby,@created_date)";
                            ExecuteNonQuery(sqlCommsub);
                        }
                        else
                        {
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
        /// Returns stockinhand for a non-deleted spare as a string, with NULL read as 0.
        /// </summary>
        public string GetStockinhand(string spare_sysid)
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.CommandText = "select ISNULL(stockinhand,0)stockinhand from MASTER_SPARE where isdeleted=0 and sysid=@spare_sysid";
            sqlComm.Parameters.AddWithValue("@spare_sysid", spare_sysid);
            return ExecuteScalar(sqlComm).ToString();
        }
        /// <summary>
        /// Returns the stored quantity of a non-deleted purchase line, with NULL read as 0.
        /// adddetails uses it to undo the old quantity before it applies the new one.
        /// </summary>
        public string Getoldqty(string sysid)
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.CommandText = "select ISNULL(qty,0) from PURCHASE_DETAIL where isdeleted=0 and sys_id=@sys_id";
            sqlComm.Parameters.AddWithValue("@sys_id", sysid);
            return ExecuteScalar(sqlComm).ToString();
        }
        /// <summary>
        /// Runs EDIT_PURCHASE_LIST for one purchase, scoped to the current company. DeleteStock
        /// reads Tables[1] as the detail rows (sys_id, spare_sysid, qty) and Tables[2] as the
        /// payments (sysid).
        /// </summary>
        public DataSet GetEditValues(StockEnrtyModels stock)
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.CommandText = "EDIT_PURCHASE_LIST";
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Parameters.AddWithValue("@Sys_Id", stock.sysid);
            sqlComm.Parameters.AddWithValue("@Companysysid", Config.Company.Sys_Id);
            return GetDataSet(sqlComm);
        }
        /// <summary>
        /// Loads the purchase's detail and payment rows, flags the header isdeleted, and subtracts
        /// each detail qty from its spare's stock. It then flags every linked payment, with no
        /// transaction or try/catch.
        /// </summary>
        public void DeleteStock(string sysid)
        {
            StockEnrtyModels Stock = new StockEnrtyModels();
            Stock.sysid = sysid;
            DataSet dtst = new DataSet();
            dtst = GetEditValues(Stock);

            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "update PURCHASE_ENTRY set isdeleted=1 where sys_id=@sys_id";
            cmd.Parameters.AddWithValue("@sys_id", Stock.sysid);
            ExecuteNonQuery(cmd);
            for (int i = 0; i < dtst.Tables[1].Rows.Count; i++)
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Parameters.AddWithValue("@sys_id", dtst.Tables[1].Rows[i]["sys_id"].ToString());
                cmd1.Parameters.AddWithValue("@spare_sysid", dtst.Tables[1].Rows[i]["spare_sysid"].ToString());
                // For example, stock 15 minus a purchased qty of 10 writes back 5.
                int stock = Convert.ToInt32(GetStockinhand(dtst.Tables[1].Rows[i]["spare_sysid"].ToString())) - Convert.ToInt32(dtst.Tables[1].Rows[i]["qty"].ToString());
                cmd1.CommandText = "update MASTER_SPARE set stockinhand = " + stock + " where sysid = @spare_sysid";
                ExecuteNonQuery(cmd1);
            }
            for (int i = 0; i < dtst.Tables[2].Rows.Count; i++)
            {
                // The header command is reused here. Clearing its parameters drops @sys_id before
                // each @sysid is bound.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@sysid", dtst.Tables[2].Rows[i]["sysid"].ToString());
                cmd.CommandText = "update PAYMENTS SET " +
                                    "isdeleted=1" +
                                    "    where sysid=@sysid";
                ExecuteNonQuery(cmd);

            }
        }
        /// <summary>
        /// The next purchase number is the PURCHASE_ENTRY row count plus one, with no isdeleted
        /// filter; for example, 9 rows give "10".
        /// </summary>
        public string Getpurchaseno()
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.CommandText ="select count(*)+1 from PURCHASE_ENTRY";
            return ExecuteScalar(sqlComm).ToString();
        }
        #endregion
    }
}
