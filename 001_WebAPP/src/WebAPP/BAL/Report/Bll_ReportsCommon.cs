/*
 * Runs read-only report queries. Each method builds a command, adds date-range, party or type
 * filters and in most cases the current company from Config, and returns a DataTable, or a DataSet
 * for the day report. A null customersysid is sent as the string "0". Every catch rethrows with
 * throw;, so the original exception and stack reach the caller.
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

namespace WebApp.BAL.Report
{
    public class Bll_ReportsCommon : ProductDetilsModels
    {

        public DataTable GetDwonloadDatas()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Available quantity is openingstock plus stockinhand, with a null taken as 0.
                // Opening stock 10 with a null stockinhand gives 10. sno follows sysid order.
                cmd.CommandText = "Select ROW_NUMBER() over(order by sysid asc)     \r\n   sno,      \r\n  sparename,hsncode,taxname,openingstock,ISNULL((ISNULL((openingstock), 0) + ISNULL((stockinhand), 0)), 0)availbleqty from MASTER_SPARE where isdeleted = 0 ";
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public DataTable GetbarcodeAll(string query)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // The SQL text is executed exactly as passed. Only @Companysysid is bound, to the
                // current company, so the query may use that parameter and no others.
                cmd.CommandText = query;
                cmd.Parameters.AddWithValue("@Companysysid", Config.Company.Sys_Id);
                cmd.CommandType = CommandType.Text;
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public DataTable GetSalesReport(SalesEntryModels Sales)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_GET_OVERALL_SALES_REPORT";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@FROM_DATE", Sales.FROM_DATE);
                cmd.Parameters.AddWithValue("@TO_DATE", Sales.TO_DATE);
                // A missing customer is sent as "0" rather than DBNull, so the procedure always
                // receives a value.
                cmd.Parameters.AddWithValue("@CUSTOMER_SYSID", Sales.customersysid==null?"0": Sales.customersysid);
                cmd.Parameters.AddWithValue("@COMPANY_SYS_ID", Config.Company.Sys_Id);
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public DataTable GetPurchaseReport(SalesEntryModels Sales)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_GET_OVERALL_PURCHASE_REPORT";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@FROM_DATE", Sales.FROM_DATE);
                cmd.Parameters.AddWithValue("@TO_DATE", Sales.TO_DATE);
                // The purchase report reads the same SalesEntryModels fields. The party key still
                // goes in @CUSTOMER_SYSID.
                cmd.Parameters.AddWithValue("@CUSTOMER_SYSID", Sales.customersysid == null ? "0" : Sales.customersysid);
                cmd.Parameters.AddWithValue("@COMPANY_SYS_ID", Config.Company.Sys_Id);
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public DataTable GetCustomerBalanceReport(SalesEntryModels Sales)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_GET_BALANCE_DETAILS";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@fdate", Sales.FROM_DATE);
                cmd.Parameters.AddWithValue("@tdate", Sales.TO_DATE);
                cmd.Parameters.AddWithValue("@sysid", Sales.customersysid == null ? "0" : Sales.customersysid);
                // The customer and supplier balance reports share USP_GET_BALANCE_DETAILS and
                // differ only in the @type literal. Neither one passes a company id.
                cmd.Parameters.AddWithValue("@type","customer");
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public DataTable GetSupplierBalanceReport(SalesEntryModels Sales)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_GET_BALANCE_DETAILS";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@fdate", Sales.FROM_DATE);
                cmd.Parameters.AddWithValue("@tdate", Sales.TO_DATE);
                cmd.Parameters.AddWithValue("@sysid", Sales.customersysid == null ? "0" : Sales.customersysid);
                cmd.Parameters.AddWithValue("@type", "supplier");
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public DataTable GetSalesSpareDeatilsReport(SalesEntryModels Sales)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_GET_SPARES_SALEDETAILS_REPORT";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@FROM_DATE", Sales.FROM_DATE);
                cmd.Parameters.AddWithValue("@TO_DATE", Sales.TO_DATE);
                // Sales.type is passed through unchanged as @TYPE.
                cmd.Parameters.AddWithValue("@TYPE", Sales.type);
                cmd.Parameters.AddWithValue("@COMPANY_SYS_ID", Config.Company.Sys_Id);
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public DataTable GetSpares_Sales_Deatils(SalesEntryModels Sales)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_GET_SPARES_ID_SALESDETAILS";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@FROM_DATE", Sales.FROM_DATE);
                cmd.Parameters.AddWithValue("@TO_DATE", Sales.TO_DATE);
                cmd.Parameters.AddWithValue("@TYPE", Sales.type);
                // Sales.sysid is taken as the spare key that narrows the detail rows to one spare.
                cmd.Parameters.AddWithValue("@spare_sysid", Sales.sysid);
                cmd.Parameters.AddWithValue("@COMPANY_SYS_ID", Config.Company.Sys_Id);
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public DataTable GetSpares_purchase_Deatils(SalesEntryModels Sales)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_GET_SPARES_ID_PURCHASEDETAILS";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@FROM_DATE", Sales.FROM_DATE);
                cmd.Parameters.AddWithValue("@TO_DATE", Sales.TO_DATE);
                cmd.Parameters.AddWithValue("@spare_sysid", Sales.sysid);
                // Unlike the sales spare details, this sends neither a type nor the company id.
                return GetDataTable(cmd);
            }
            catch (Exception) { throw; }
        }
        public DataSet GetDayReport(SalesEntryModels Sales)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "USP_GET_DAYREPORT";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@FROM_DATE", Sales.FROM_DATE);
                cmd.Parameters.AddWithValue("@TO_DATE", Sales.TO_DATE);
                cmd.Parameters.AddWithValue("@COMPANY_SYS_ID", Config.Company.Sys_Id);
                // GetDataSet keeps every result set that the day-report procedure returns, not
                // just the first.
                return GetDataSet(cmd);
            }
            catch (Exception) { throw; }
        }
    }
}
