/*
 * Builds a PDF of barcode labels and writes it straight into the HTTP response in place of the
 * page. btnsave_Click picks the rows by the dropdown: "All" runs a SQL query through
 * Bll_ReportsCommon.GetbarcodeAll, and any other choice reads a JSON table from the hidden field
 * hfjqdatas and repeats each part once per unit of stock. The resulting table goes into the field
 * dt, is bound to the local RDLC report under the data source name "Barcode", rendered to PDF and
 * sent with CompleteRequest. LoadDataToPrint follows the same render steps from dtload, with
 * another report path and the data source name "DSBC".
 */
using Config;
using Microsoft.Reporting.WebForms;
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using WebApp.BAL.ProductDetails;
using WebApp.BAL.Report;

namespace WebApp.BarCode
{
    public partial class BarcodeOthersItemGen : System.Web.UI.Page
    {
        /// <summary>
        /// Assigned on every btnsave_Click before it is read, so the report always reflects the
        /// current click.
        /// </summary>
        public DataTable dt;
        /// <summary>
        /// Source table that LoadDataToPrint reads.
        /// </summary>
        DataTable dtload = new DataTable();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
        }

        private void LoadDataToPrint()
        {
            Bll_ProductDetails objBLL = new Bll_ProductDetails();
            try
            {

                    DataTable data = dtload;
                // An empty table skips rendering, so the normal page response goes out instead of
                // a PDF.
                if (data.Rows.Count > 0)
                {
                    rvMaster.LocalReport.EnableExternalImages = true;
                    rvMaster.LocalReport.ReportPath = HttpContext.Current.Server.MapPath(Path.Combine("~/Report/Barcode/ReportOthers.rdlc"));
                    rvMaster.LocalReport.DataSources.Add(new ReportDataSource("DSBC", data));
                    rvMaster.LocalReport.Refresh();
                    if (rvMaster.LocalReport.IsReadyForRendering)
                    {
                        byte[] bytes = rvMaster.LocalReport.Render("PDF");
                        // Clear drops any buffered page output so the PDF bytes form the body, and
                        // the content-length header matches their exact count.
                        this.Context.Response.Clear();
                        this.Context.Response.ContentType = "application/pdf";
                        this.Context.Response.AddHeader("content-length", bytes.Length.ToString());
                        Context.Response.BinaryWrite(bytes);
                        // CompleteRequest bypasses the remaining application pipeline events for
                        // this request.
                        HttpContext.Current.ApplicationInstance.CompleteRequest();
                    }
                }
            }
            catch (Exception ex) { throw ex; }
            finally { }
        }
        protected void btnsave_Click(object sender, EventArgs e)
        {
            BAL.CRUDOperations objCRUD = new global::BAL.CRUDOperations();
            Bll_ReportsCommon objReports = new Bll_ReportsCommon();
            if (ddlbarcode.SelectedValue== "All")
            {
                // sys_id is turned into text with a 'kmp' prefix, so the report receives a string.
                // Only the query text is passed, so @Companysysid has to be bound inside
                // GetbarcodeAll.
                string query = @" SELECT 'kmp'+convert(nvarchar(50),mp.sys_id) sys_id, MC.category PartCategory,MP.stock StockQty,SUB.binlocation BinLocation,
                                mp.partdescription PartDescription,mp.partnumber PartNumber
                                FROM MASTER_PRODUCT MP 
                                INNER JOIN MASTER_CATEGORY MC ON MC.SYS_ID=MP.part_category and mc.isdeleted=0
                                INNER JOIN  SUB_BRANCH_BINLOCATION SUB ON SUB.partnumber=MP.partnumber AND SUB.branch_sysid=@Companysysid AND SUB.isdeleted<>1    
                                WHERE mp.isdeleted=0 ";
                dt = objReports.GetbarcodeAll(query);
            }
            else
            {
                // The JSON must yield the columns sys_id, PartNumber, PartCategory, BinLocation,
                // PartDescription and StockQty; the lookups by name below throw if any is missing.
                DataTable dtdata = (DataTable)DatatypeEx.JsonToObject(hfjqdatas.Value, typeof(DataTable));
                DataTable dt1 = new DataTable();
                dt1.Columns.Add("sys_id");
                dt1.Columns.Add("PartNumber");
                dt1.Columns.Add("PartCategory");
                dt1.Columns.Add("BinLocation");
                dt1.Columns.Add("PartDescription");
                dt1.Columns.Add("StockQty");
                for (int i = 0; i < dtdata.Rows.Count; i++)
                {
                    // The stock count sets how many copies of a row are made, one label per unit.
                    // Example: StockQty 3 gives three identical rows, and StockQty 0 gives none,
                    // so that part gets no label.
                    for (int j = 0; j < DatatypeEx.AsInt(dtdata.Rows[i]["StockQty"].ToString()); j++)
                    {
                        DataRow dr = dt1.NewRow();
                        dr["sys_id"] = dtdata.Rows[i]["sys_id"].ToString();
                        dr["PartNumber"] = dtdata.Rows[i]["PartNumber"].ToString();
                        dr["PartCategory"] = dtdata.Rows[i]["PartCategory"].ToString();
                        dr["BinLocation"] = dtdata.Rows[i]["BinLocation"].ToString();
                        dr["PartDescription"] = dtdata.Rows[i]["PartDescription"].ToString();
                        // Each copy keeps the full stock count as text, not a running number.
                        dr["StockQty"] = dtdata.Rows[i]["StockQty"].ToString();
                        dt1.Rows.Add(dr);
                    }
                }
                dt = dt1;
            }
            
            // If neither source gives rows, no PDF is made and the page returns as a normal
            // postback.
            if (dt.Rows.Count > 0)
            {
                rvMaster.LocalReport.EnableExternalImages = true;
                rvMaster.LocalReport.ReportPath = HttpContext.Current.Server.MapPath(Path.Combine("~/Barcode/ReportOthers.rdlc"));
                // The name "Barcode" must match the dataset name in the RDLC file, or the report
                // finds no data for its fields.
                rvMaster.LocalReport.DataSources.Add(new ReportDataSource("Barcode", dt));
                rvMaster.LocalReport.Refresh();
                if (rvMaster.LocalReport.IsReadyForRendering)
                {
                    byte[] bytes = rvMaster.LocalReport.Render("PDF");
                    this.Context.Response.Clear();
                    this.Context.Response.ContentType = "application/pdf";
                    this.Context.Response.AddHeader("content-length", bytes.Length.ToString());
                    Context.Response.BinaryWrite(bytes);
                    HttpContext.Current.ApplicationInstance.CompleteRequest();
                }
            }
        }
    }
}
