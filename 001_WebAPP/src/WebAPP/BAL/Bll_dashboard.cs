/*
 * Supplies the dashboard with stock, sales and payment figures. Getavailableqty,
 * GetAvailabelequantity and Getfreqstock limit results to the company in Config.Company.Sys_Id,
 * read when each method runs. getlessstock, Gettotal_profit and the two payment queries take no
 * company value. Some work goes to stored procedures, including one whose name the caller passes
 * in; the rest is inline SQL.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebApp.Database;
using WebApp.Models;
using System.Data;
using System.Data.OleDb;
using WebApp.Models.Product;

namespace WebApp.BAL
{
    public class Bll_dashboard : ProductDetilsModels
    {
        /// <summary>
        /// USP_LEAST_STOCK receives only the company id, and its result comes back as a table.
        /// </summary>
        public DataTable Getavailableqty()
        {
            try
            {

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_LEAST_STOCK";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@COMPANY_SYSID", Config.Company.Sys_Id);
                return GetDataTable(cmd);
            }
            catch (Exception)
            {
                throw;
            }
        }
      

        /// <summary>
        /// Lists spare rows whose openingstock plus stockinhand is below 10, numbered by sysid. For
        /// example, 4 + 5 = 9 is listed, but 5 + 5 = 10 is not.
        /// </summary>
        public DataTable getlessstock()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = @"select ROW_NUMBER() over (order by sysid asc)sno,(openingstock+stockinhand)availableqty, * 
from MASTER_SPARE where isdeleted = 0 and(openingstock + stockinhand) < 10";
                return GetDataTable(cmd);
            }
            catch (Exception)
            {
                throw;
            }
        }
       

        /// <summary>
        /// Both dates go to dashboard_totals_and_profit as strings, so their format is set by what
        /// that procedure accepts.
        /// </summary>
        public DataSet Gettotal_profit(string fdate,string tdate)
        
        
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "dashboard_totals_and_profit";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@fdate",fdate);
                cmd.Parameters.AddWithValue("@tdate", tdate);
                return GetDataSet(cmd);
            }
            catch (Exception)
            {

                throw;
            }
        }

        public DataSet GetAvailabelequantity(TablePagination pagination, string USP)
        {

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = USP;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@intPageNo", pagination.pageno);
                // pagination.length becomes the page size.
                cmd.Parameters.AddWithValue("@intPageSize", pagination.length);
                cmd.Parameters.AddWithValue("@strSearchBy", pagination.serchby);
                cmd.Parameters.AddWithValue("@strSearchText", pagination.serchtexxt);
                cmd.Parameters.AddWithValue("@strOrderBy", pagination.sortColumn);
                cmd.Parameters.AddWithValue("@strOrderdir", pagination.sortColumnDir);
                cmd.Parameters.AddWithValue("@companysysid", Config.Company.Sys_Id);
                return GetDataSet(cmd);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// CROSS APPLY drops parts that have no non-deleted stock-transfer line to this company.
        /// For the remaining parts, it takes the line from the highest entry SYS_ID. For example,
        /// sold totals of 7 and 3 get SNo 1 and 2. At most 1000 rows come back.
        /// </summary>
        public DataTable Getfreqstock()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // TEMP sums quantity sold per part number for this company. One stock-transfer
                // line per part supplies description and bin location. SNo orders rows by TEMP.QTY.
                cmd.CommandText = @"; WITH TEMP AS(select SD.PARTNUMBER, SUM(SD.sales_qty) QTY from sales_entry SE
INNER JOIN SALES_DETAIL SD ON SE.SYS_ID = SD.entry_sysid AND SD.ISDELETED = 0
 WHERE SE.ISDELETED = 0 AND COMPANY_SYSID = @company GROUP BY SD.PARTNUMBER)

SELECT TOP 1000 TEMP.PARTNUMBER,row_number() over(order by TEMP.QTY desc) SNo,STD.PARTDESCRIPTION,(select category from MASTER_PRODUCT MP Inner Join MASTER_CATEGORY MC on MP.part_category=mc.sys_id where partnumber=STD.PARTNUMBER)PART_CATEGORY ,  
STD.BINLOCATION, TEMP.QTY FROM TEMP
CROSS APPLY (SELECT TOP 1 D.PARTNUMBER, D.PARTDESCRIPTION, D.BINLOCATION FROM STOCKTRANSFER_DETAIL D
   INNER JOIN STOCKTRANSFER_ENTRY ST ON ST.SYS_ID = D.entry_sysid AND ST.ISDELETED = 0
   WHERE D.PARTNUMBER = TEMP.PARTNUMBER AND D.ISDELETED = 0 AND ST.to_company_sysid = @company ORDER BY ST.SYS_ID DESC) STD";
                // A single @company value serves both the sales filter and the transfer filter.
                cmd.Parameters.AddWithValue("@company", Config.Company.Sys_Id);
                return GetDataTable(cmd);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Returns customers' bank payments in the date range, joined to MasterCustomer for the
        /// name. transdate comes back as text in style 105, which is dd-mm-yyyy.
        /// </summary>
        public DataTable GetBanktransactions(Models.Sales.SalesDetailModels Sales)
        {
            SqlCommand cmd = new SqlCommand();
            // Both inputs are read as dates in style 101 (mm/dd/yyyy) and compared with the
            // payment's date, so the inputs must be in that same format.
            cmd.CommandText =@"select Name,trans_no, amount, CONVERT(varchar(10), created_date, 105)transdate from PAYMENTS PS
Inner join MasterCustomer MC on MC.sysid=PS.typeid
 where PS.type= 'customer' and mode = 'bank' and convert(date,PS.created_date) between convert(date,@fromdate,101) and convert(date,@todate,101)";
            cmd.Parameters.AddWithValue("@fromdate", Sales.fromdate);
            cmd.Parameters.AddWithValue("@todate", Sales.todate);
            return GetDataTable(cmd);
           

        }
        /// <summary>
        /// Same query as GetBanktransactions except for mode = 'cash', with the same date input
        /// format. Edits to the shared parts need making in both methods.
        /// </summary>
        public DataTable Getcashtransactions(Models.Sales.SalesDetailModels Sales)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"select Name,trans_no, amount, CONVERT(varchar(10), created_date, 105)transdate from PAYMENTS PS
Inner join MasterCustomer MC on MC.sysid=PS.typeid
 where PS.type= 'customer' and mode = 'cash' and convert(date,PS.created_date) between convert(date,@fromdate,101) and convert(date,@todate,101)";
            cmd.Parameters.AddWithValue("@fromdate", Sales.fromdate);
            cmd.Parameters.AddWithValue("@todate", Sales.todate);
            return GetDataTable(cmd);

        }
    }
}
