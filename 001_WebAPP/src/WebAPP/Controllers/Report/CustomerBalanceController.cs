/*
 * Produces the customer balance report in two forms: Getlist returns JSON rows for a grid,
 * Downloadex returns an .xlsx export, and Index only returns the view. Both actions pass the bound
 * filter model to Bll_ReportsCommon.GetCustomerBalanceReport. Getlist reads result columns by name
 * into SalesEntryModels fields, while Downloadex copies the first six columns by position.
 * Downloadex answers an empty result or an exception through the result field instead of a file.
 * Every response uses JsonRequestBehavior.AllowGet, so GET requests are answered.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebApp.BAL.Report;
using WebApp.BAL.Setttings;
using WebApp.Controllers.Finance;
using WebApp.Models.Sales;
using DataGridModel;
using WebApp.Models;
using System.IO;
using ClosedXML.Excel;
namespace WebApp.Controllers.Report
{
    public class CustomerBalanceController : Controller

    {
        private WebApp.BAL.Report.Bll_ReportsCommon objbll = new Bll_ReportsCommon();
        private global::BAL.CRUDOperations objCRUD = new global::BAL.CRUDOperations();
        /// <summary>
        /// Reply object for the empty and error paths in Downloadex. MVC's default factory builds a
        /// new controller for each request, so values set here do not carry over between requests.
        /// </summary>
        JsonMessage result = new JsonMessage();

        public ActionResult Index()

        {
            return View();
        }

        public ActionResult Getlist(WebApp.Models.Sales.SalesEntryModels Sales)
        {

            DataTable dt = objbll.GetCustomerBalanceReport(Sales);
            List<WebApp.Models.Sales.SalesEntryModels> Rmcode = new List<WebApp.Models.Sales.SalesEntryModels>();
            
            // Each row becomes one SalesEntryModels, with every value turned into a string. A
            // DBNull becomes an empty string, and a column name missing from the result throws
            // ArgumentException.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebApp.Models.Sales.SalesEntryModels obj = new WebApp.Models.Sales.SalesEntryModels();
                obj.sno = dt.Rows[i]["sno"].ToString();                
                obj.total = dt.Rows[i]["total"].ToString();
                // The balance goes into description and the customer name into customersysid, so
                // the grid has to read those property names.
                obj.description = dt.Rows[i]["balance"].ToString();                
                obj.customersysid = dt.Rows[i]["Name"].ToString();
                obj.mobile = dt.Rows[i]["mobile"].ToString();
                obj.total_invoice = dt.Rows[i]["TotalInvoice"].ToString();


                Rmcode.Add(obj);
            }

            // Rows are sent under AaData, with the request's draw value echoed as sEcho. No
            // record-count fields are included.
            var campaign = new
            {
                AaData = Rmcode,
                sEcho = Request["draw"],

            };

            return Json(campaign, JsonRequestBehavior.AllowGet);
        }
        
        public ActionResult Downloadex(WebApp.Models.Sales.SalesEntryModels Sales)
        {
            // Failures inside this block become a JSON reply carrying the exception message. One
            // example is a result with fewer than six columns, which makes dt.Columns[5] throw.
            try
            {
               
                /* For send All records to excel */
                DataTable dt = objbll.GetCustomerBalanceReport(Sales);
              
                // With no rows, no workbook is built and the client gets result with Status false.
                if (dt.Rows.Count > 0)
                {
                    FileContentResult File;

                    using (XLWorkbook wb = new XLWorkbook())
                    {
                        // Row 1 holds the first six column names as headers, in dark green with
                        // white text, and the data begins on row 2. Centring is set on whole
                        // columns, so it covers headers and data alike.
                        var ws = wb.Worksheets.Add("worksheet");

                        // Assuming Excel starts at A1
                        ws.Cell("A" + 1 + "").Value = dt.Columns[0].ColumnName;
                        ws.Cell("B" + 1 + "").Value = dt.Columns[1].ColumnName;
                        ws.Cell("C" + 1 + "").Value = dt.Columns[2].ColumnName;
                        ws.Cell("D" + 1 + "").Value = dt.Columns[3].ColumnName;
                        ws.Cell("E" + 1 + "").Value = dt.Columns[4].ColumnName;
                        ws.Cell("F" + 1 + "").Value = dt.Columns[5].ColumnName;
                        
                        ws.Column(1).Width = 5;
                        ws.Column(2).Width = 20;
                        ws.Column(3).Width = 30;
                        ws.Column(4).Width = 15;
                        ws.Column(5).Width = 15;
                        ws.Column(6).Width = 15;
                        
                        ws.Cell("A" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("B" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("C" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("D" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("E" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("F" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        

                        ws.Cell("A" + 1 + "").Style.Font.FontColor = XLColor.White;
                        ws.Cell("B" + 1 + "").Style.Font.FontColor = XLColor.White;
                        ws.Cell("C" + 1 + "").Style.Font.FontColor = XLColor.White;
                        ws.Cell("D" + 1 + "").Style.Font.FontColor = XLColor.White;
                        ws.Cell("E" + 1 + "").Style.Font.FontColor = XLColor.White;
                        ws.Cell("F" + 1 + "").Style.Font.FontColor = XLColor.White;
                        

                        ws.Column(1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        ws.Column(2).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        ws.Column(3).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        ws.Column(4).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        ws.Column(5).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        ws.Column(6).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        

                        // Row index i lands on sheet row i + 2 because row 1 is the header: i = 0
                        // goes to row 2 and i = 4 to row 6. Only columns 0 to 5 are copied.
                        for (var i = 0; i < dt.Rows.Count; i++)
                        {
                            ws.Cell("A" + (i + 2) + "").Value = dt.Rows[i][0];
                            ws.Cell("B" + (i + 2) + "").Value = dt.Rows[i][1];
                            ws.Cell("C" + (i + 2) + "").Value = dt.Rows[i][2];
                            ws.Cell("D" + (i + 2) + "").Value = dt.Rows[i][3];
                            ws.Cell("E" + (i + 2) + "").Value = dt.Rows[i][4];
                            ws.Cell("F" + (i + 2) + "").Value = dt.Rows[i][5];
                        }
                        ws.RowHeight = 20;
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            // SaveAs writes the whole package into the stream, and ToArray copies
                            // it out before the stream and workbook are disposed. The file name is
                            // "Sales Report", then the current server date as day, abbreviated
                            // month and year separated by " - ", then " .xlsx".
                            wb.SaveAs(memoryStream);
                            File = this.File(memoryStream.ToArray(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Sales Report" + System.DateTime.Now.ToString("dd - MMM - yyyy") + " .xlsx");
                        }
                    }
                    // The FileContentResult is passed through Json rather than returned itself.
                    // The body is therefore that object serialized to JSON, including its content
                    // type, download name and byte array.
                    return Json(File, JsonRequestBehavior.AllowGet);

                }
                else
                {
                    result.Status = false;
                    return Json(result, JsonRequestBehavior.AllowGet);
                }

            }
            catch (Exception ex)
            {
                // Only Message is set here; Status keeps the value JsonMessage starts with.
                result.Message = ex.Message;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
