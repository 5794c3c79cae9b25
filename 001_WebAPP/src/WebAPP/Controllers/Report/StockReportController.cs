/*
 * Serves the stock report in two forms. One is a paged JSON list from the USP_GET_STOCKREPORT
 * procedure. The other is an Excel workbook built with ClosedXML from
 * Bll_ReportsCommon.GetDwonloadDatas. The workbook copies the first six columns of that table,
 * with the column names as a styled header row and one sheet row per data row. Both actions report
 * failures through the per-instance JsonMessage in result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebApp.Models;
using WebApp.Models.Master;
using Config;
using WebApp.BAL.Report;
using WebApp.Models.Product;
using ClosedXML.Excel;

namespace WebApp.Controllers.Report
{
    public class StockReportController : Controller
    {

        Bll_ReportsCommon bl = new Bll_ReportsCommon();

        global::BAL.CRUDOperations objCRUD = new global::BAL.CRUDOperations();
        JsonMessage result = new JsonMessage();

        public string StoredProcedure;

        public ActionResult StockReport()
        {
            return View();
        }

        public ActionResult Getlist()
        {
            // Paging values come from the request. Table 0 holds the page rows and table 1 holds a
            // single-row total count.
            DataSet DS = objCRUD.GetDatatableList(global::BAL.PageRec.GetPageValue(Request), "USP_GET_STOCKREPORT");

            DataTable DT = DS.Tables[0];
            List<SparepartModels> objfile = new List<SparepartModels>();
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                SparepartModels file = new SparepartModels();
                file.sno = DT.Rows[i]["sno"].ToString();
                file.sparename = DT.Rows[i]["sparename"].ToString();
                file.hsncode = DT.Rows[i]["hsncode"].ToString();
                file.taxname = DT.Rows[i]["taxname"].ToString();
                file.openingstock = DT.Rows[i]["openingstock"].ToString();
                // Stock in hand is read from the availbleqty column of the procedure result.
                file.stockinhand = DT.Rows[i]["availbleqty"].ToString();
                objfile.Add(file);
            }
            // The same count is sent as both the total and the filtered figure, and draw is echoed
            // from the request.
            var totalRecords = DatatypeEx.AsInt(DS.Tables[1].Rows[0]["c"].ToString());
            return Json(new { data = objfile, draw = Request["draw"], recordsTotal = totalRecords, recordsFiltered = totalRecords }, JsonRequestBehavior.AllowGet);
        }


        public ActionResult Downloadex(ProductDetilsModels Bunk)
        {
            try
            {
                // The download reads its own data source, so it does not follow the paging, search
                // or rows of Getlist.
                DataTable DT = bl.GetDwonloadDatas();
                // An empty table skips building the workbook and returns result with Status set to
                // false.
                if (DT.Rows.Count != 0)
                {
                    FileContentResult GatePasses;
                    using (XLWorkbook wb = new XLWorkbook())
                    {
                        IXLWorksheet worksheet = wb.Worksheets.Add("worksheet");

                        #region HeaderText
                        // Row 1 holds the names of the first six columns. A table with fewer than
                        // six columns throws here, and the catch returns the exception message.
                        worksheet.Cell("A" + 1).Value = DT.Columns[0].ColumnName;
                        worksheet.Cell("B" + 1).Value = DT.Columns[1].ColumnName;
                        worksheet.Cell("C" + 1).Value = DT.Columns[2].ColumnName;
                        worksheet.Cell("D" + 1).Value = DT.Columns[3].ColumnName;
                        worksheet.Cell("E" + 1).Value = DT.Columns[4].ColumnName;
                        worksheet.Cell("F" + 1).Value = DT.Columns[5].ColumnName;
                        // Width
                        worksheet.Column(1).Width = 5;
                        worksheet.Column(2).Width = 20;
                        worksheet.Column(3).Width = 30;
                        worksheet.Column(4).Width = 15;
                        worksheet.Column(5).Width = 15;
                        worksheet.Column(6).Width = 15;

                        // BackgroundColor
                        worksheet.Cell("A" + 1).Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        worksheet.Cell("B" + 1).Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        worksheet.Cell("C" + 1).Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        worksheet.Cell("D" + 1).Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        worksheet.Cell("E" + 1).Style.Fill.BackgroundColor = XLColor.DarkGreen;
                        worksheet.Cell("F" + 1).Style.Fill.BackgroundColor = XLColor.DarkGreen;

                        // FontColor
                        worksheet.Cell("A" + 1).Style.Font.FontColor = XLColor.White;
                        worksheet.Cell("B" + 1).Style.Font.FontColor = XLColor.White;
                        worksheet.Cell("C" + 1).Style.Font.FontColor = XLColor.White;
                        worksheet.Cell("D" + 1).Style.Font.FontColor = XLColor.White;
                        worksheet.Cell("E" + 1).Style.Font.FontColor = XLColor.White;
                        worksheet.Cell("F" + 1).Style.Font.FontColor = XLColor.White;

                        //textAlign
                        worksheet.Column(1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        worksheet.Column(2).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        worksheet.Column(3).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        worksheet.Column(4).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        worksheet.Column(5).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        worksheet.Column(6).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        #endregion
                        // Data row i goes to sheet row i + 2, below the header. The first row, i =
                        // 0, lands in row 2, and any column past the sixth is dropped.
                        for (int i = 0; i < DT.Rows.Count; i++)
                        {
                            worksheet.Cell("A" + (i + 2)).Value = DT.Rows[i][0];
                            worksheet.Cell("B" + (i + 2)).Value = DT.Rows[i][1];
                            worksheet.Cell("C" + (i + 2)).Value = DT.Rows[i][2];
                            worksheet.Cell("D" + (i + 2)).Value = DT.Rows[i][3];
                            worksheet.Cell("E" + (i + 2)).Value = DT.Rows[i][4];
                            worksheet.Cell("F" + (i + 2)).Value = DT.Rows[i][5];

                        }
                        // Sets a height of 20 for the sheet's rows, including the header.
                        worksheet.RowHeight = 20;
                        using (MemoryStream stream = new MemoryStream())
                        {
                            // The workbook is saved into memory and copied out with ToArray while
                            // both the stream and the workbook are still open.
                            wb.SaveAs(stream);
                            // The file name is Stock, then the current date formatted as dd - MMM
                            // - yyyy (spaces included), then " .xlsx" with a leading space.
                            GatePasses = File(stream.ToArray(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Stock" + DateTime.Now.ToString("dd - MMM - yyyy") + " .xlsx");
                        }
                    }
                    // The file result object itself is passed to Json, so the client receives it
                    // serialized as JSON rather than as a file download.
                    return Json(GatePasses, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    result.Status = false;
                    return Json(result, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                // Only Message is set here. Status keeps whatever value result already had.
                result.Message = ex.Message;
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }


    }
}
