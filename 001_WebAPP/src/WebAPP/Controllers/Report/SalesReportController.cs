/*
 * Produces the sales report in two shapes: Getlist returns JSON rows for a grid, Downloadex
 * returns an .xlsx file, and Index returns the view. Each action passes the bound filter model to
 * Bll_ReportsCommon.GetSalesReport and works only on the DataTable it returns. Getlist picks
 * columns by name, whereas the export copies columns 0 to 4 by position, using their own names as
 * headers. Downloadex answers an empty result or an exception through the result field.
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
    public class SalesReportController : Controller
    {
        private WebApp.BAL.Report.Bll_ReportsCommon bl = new Bll_ReportsCommon();
        private global::BAL.CRUDOperations objCRUD = new global::BAL.CRUDOperations();
        /// <summary>
        /// Reply object for the export's empty and error cases. It lives on this controller
        /// instance, which MVC's default factory creates for each request.
        /// </summary>
        JsonMessage result = new JsonMessage();

        // GET: SalesReport
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Getlist(WebApp.Models.Sales.SalesEntryModels Sales)
        {

            DataTable dt = bl.GetSalesReport(Sales);
            List<WebApp.Models.Sales.SalesEntryModels> Rmcode = new List<WebApp.Models.Sales.SalesEntryModels>();

            // Every row becomes a SalesEntryModels with string values. DBNull turns into an empty
            // string, and a column name absent from the result throws ArgumentException.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebApp.Models.Sales.SalesEntryModels obj = new WebApp.Models.Sales.SalesEntryModels();
                obj.sno = dt.Rows[i]["sno"].ToString();
                // invoiceno and sysid come straight from columns of the same names, while the
                // customer name goes into customersysid.
                obj.invoiceno = dt.Rows[i]["invoiceno"].ToString();
                obj.entrydate = dt.Rows[i]["entrydate"].ToString();
                obj.customersysid = dt.Rows[i]["Name"].ToString();
                obj.total = dt.Rows[i]["total"].ToString();
                obj.sysid = dt.Rows[i]["sysid"].ToString();
                Rmcode.Add(obj);
            }

            // The grid gets AaData plus sEcho, which echoes the request's draw value. No total
            // counts are returned.
            var campaign = new
            {
                AaData = Rmcode,
                sEcho = Request["draw"],

            };

            return Json(campaign, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Downloadex(WebApp.Models.Sales.SalesEntryModels Sales)
        {
            // Any exception is returned as JSON holding its message. This includes dt.Columns[4]
            // on a result with fewer than five columns.
            try
            {
                /* For send All records to excel */
                DataTable dt = bl.GetSalesReport(Sales);

                // When the report is empty, no workbook is built and result goes back with Status
                // false.
                if (dt.Rows.Count > 0)
                {
                    FileContentResult File;

                    using (XLWorkbook wb = new XLWorkbook())
                    {
                        // Row 1 headers are the DataTable's column names, filled dark green with
                        // white font. Column widths are fixed by position, and all five columns
                        // are centred.
                        var ws = wb.Worksheets.Add("worksheet");

                        // Assuming Excel starts at A1
                        ws.Cell("A" + 1 + "").Value = dt.Columns[0].ColumnName;
                        ws.Cell("B" + 1 + "").Value = dt.Columns[1].ColumnName;
                        ws.Cell("C" + 1 + "").Value = dt.Columns[2].ColumnName;
                        ws.Cell("D" + 1 + "").Value = dt.Columns[3].ColumnName;
                        ws.Cell("E" + 1 + "").Value = dt.Columns[4].ColumnName;                        
                        ws.Column(1).Width = 5;
                        ws.Column(2).Width = 20;
                        ws.Column(3).Width = 30;
                        ws.Column(4).Width = 15;
                        ws.Column(5).Width = 15;                       
                        ws.Cell("A" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("B" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("C" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("D" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("E" + 1 + "").Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        ws.Cell("A" + 1 + "").Style.Font.FontColor = XLColor.White;
                        ws.Cell("B" + 1 + "").Style.Font.FontColor = XLColor.White;
                        ws.Cell("C" + 1 + "").Style.Font.FontColor = XLColor.White;
                        ws.Cell("D" + 1 + "").Style.Font.FontColor = XLColor.White;
                        ws.Cell("E" + 1 + "").Style.Font.FontColor = XLColor.White;                        
                        ws.Column(1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        ws.Column(2).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        ws.Column(3).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        ws.Column(4).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        ws.Column(5).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;                        
                        // The sheet row is i + 2 because row 1 is the header: the first data row,
                        // i = 0, is row 2, and i = 7 is row 9. Columns past index 4 are not
                        // written.
                        for (var i = 0; i < dt.Rows.Count; i++)
                        {
                            ws.Cell("A" + (i + 2) + "").Value = dt.Rows[i][0];
                            ws.Cell("B" + (i + 2) + "").Value = dt.Rows[i][1];
                            ws.Cell("C" + (i + 2) + "").Value = dt.Rows[i][2];
                            ws.Cell("D" + (i + 2) + "").Value = dt.Rows[i][3];
                            ws.Cell("E" + (i + 2) + "").Value = dt.Rows[i][4];
                        }
                        ws.RowHeight = 20;
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            // SaveAs fills the stream with the whole workbook, and ToArray takes a
                            // copy before both are disposed. The file is named "Sales Report",
                            // plus the server's current date in dd - MMM - yyyy form, plus "
                            // .xlsx".
                            wb.SaveAs(memoryStream);
                            File = this.File(memoryStream.ToArray(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Sales Report" + System.DateTime.Now.ToString("dd - MMM - yyyy") + " .xlsx");
                        }
                    }
                    // The FileContentResult is wrapped in Json. What reaches the client is that
                    // object serialized, bytes and file name included, not a file response.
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
                // Message is the only field set on this path; Status stays at JsonMessage's
                // initial value.
                result.Message = ex.Message;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
