/*
 * Sends tabular data and server files to the browser as downloads. ExportToCSV turns the first
 * table of a DataSet into an HTML table rendered by a GridView and served with an .xls name. It
 * picks the columns to keep by DoType, matching each column by its Chinese or lowercased English
 * name, and the row handler marks every data cell with the text class that the written style block
 * formats as text. ByteFileDown reads a whole file into memory and writes it to the current
 * context's response. SaveFileDown streams an existing file through a response passed in by the
 * caller, and all three log failures through BasePage.log instead of rethrowing them.
 */
using System;
using System.Collections.Generic;//泛型
using System.Text;//StringBuilder StringWriter

using System.Data;//Dataset DataTable DataView
using System.Drawing; //printdocument gdiimage graphics bitmap pen color font
using System.Drawing.Printing;
using System.IO;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


/// <summary>
/// MyExportFile 的摘要说明
/// </summary>
public class MyExportFile
{
    // =============================================EXCEL方法
    public static void ExportToCSV(DataSet ds, string filename, System.Web.UI.Page page, int DoType) //filename不包含.xls
    {
        // The output is an HTML table rather than comma-separated text. DoType 1 keeps receive
        // columns, 2 keeps send columns and 3 keeps contact columns; any other value keeps only
        // the account and extension columns. Columns that match no name are left out, and kept
        // columns appear in the DataTable's order.
        try
        {
            // Only the first table is exported; a DataSet with no tables makes Tables[0] throw,
            // which goes to the catch below and is only logged.
            DataTable dt = ds.Tables[0];
            // The mso-number-format:\@ rule makes Excel treat cells with class text as text, so a
            // value like 0123 keeps its leading zero; GV_FaxCon_RowDataBound_ adds that class to
            // every data cell.
            string delstyle = "<style> .text { mso-number-format:\\@; } </style> ";
            page.Response.ClearContent();
            // The name goes into the header unquoted and without URL encoding, unlike
            // SaveFileDown, which encodes its save name in UTF-8.
            page.Response.AddHeader("content-disposition", "attachment; filename=" + filename + ".xls");
            page.Response.ContentType = "application/excel";

            System.IO.StringWriter oSW = new System.IO.StringWriter();
            HtmlTextWriter oHTW = new HtmlTextWriter(oSW);

            GridView GV1 = new GridView();
            // Columns are added by hand below, so automatic generation is turned off; otherwise
            // every source column would be exported as well.
            GV1.AutoGenerateColumns = false;

            // The body is written in the gb2312 code page, so the Chinese header texts and data
            // are encoded with it.
            System.Text.Encoding currEncoding = System.Text.Encoding.GetEncoding("gb2312");
            page.Response.ContentEncoding = currEncoding;

            int dtRow = dt.Rows.Count;//行数
            int dtCol = dt.Columns.Count; //列数 

            // Each source column is checked first against the two shared names and then against
            // the names for the chosen DoType. Matching uses ToLower(), so UserAccount and
            // USERACCOUNT both match useraccount, while the Chinese names are compared exactly.
            for (int i = 0; i < dtCol; i++)//列数
            {
                string realDataField = dt.Columns[i].ColumnName.ToLower();
                //============普通用户多余判断
                if (dt.Columns[i].ColumnName.ToLower() == "用户帐号" || dt.Columns[i].ColumnName.ToLower() == "useraccount")
                {

                    #region 用户帐号列
                    // The account and extension checks stand outside the DoType branches, so these
                    // two columns are exported for every DoType, including values other than 1, 2
                    // and 3.
                    BoundField bfield0 = new BoundField();
                    bfield0.DataField = realDataField;
                    bfield0.HeaderText = "用户帐号";//表头
                    GV1.Columns.Add(bfield0);
                    #endregion

                }
                else if (dt.Columns[i].ColumnName.ToLower() == "分机号" || dt.Columns[i].ColumnName.ToLower() == "extension")
                {
                    #region 分机号列
                    BoundField bfield0 = new BoundField();
                    bfield0.DataField = realDataField;
                    bfield0.HeaderText = "分机号";//表头
                    GV1.Columns.Add(bfield0);
                    #endregion

                }
                //============
                if (DoType == 1)
                {
                    #region 接收传真
                    // DoType 1 keeps up to four columns: caller number, receive time, subject and
                    // received pages. Here the number column is matched by callernum, whereas
                    // DoType 2 and 3 match it by faxnum.
                    if (dt.Columns[i].ColumnName.ToLower() == "传真号码" || dt.Columns[i].ColumnName.ToLower() == "callernum")
                    {
                        #region 传真号码列
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "传真号码";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "接收时间" || dt.Columns[i].ColumnName.ToLower() == "receivetime")
                    {
                        #region 接收时间列
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "接收时间";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "主题" || dt.Columns[i].ColumnName.ToLower() == "subject")
                    {
                        #region 主题列
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "主题";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "接收页数" || dt.Columns[i].ColumnName.ToLower() == "receivepages")
                    {
                        #region 接收页数
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        // This header text carries trailing spaces, which end up in the exported
                        // header cell.
                        bfield0.HeaderText = "接收页数   ";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }

                    #endregion
                }
                else if (DoType == 2)
                {
                    #region 发送传真
                    // DoType 2 keeps up to thirteen columns: batch number, subject, fax number,
                    // amount, seconds, sent pages, fax pages, status, failure reason, receiver,
                    // receiver company, submit time and send time.
                    if (dt.Columns[i].ColumnName.ToLower() == "批次号" || dt.Columns[i].ColumnName.ToLower() == "batchno")
                    {
                        #region 批次号
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "批次号";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "主题" || dt.Columns[i].ColumnName.ToLower() == "subject")
                    {
                        #region 主题列
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "主题";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "传真号码" || dt.Columns[i].ColumnName.ToLower() == "faxnum")
                    {
                        #region 传真号码列
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "传真号码";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "金额(元)" || dt.Columns[i].ColumnName.ToLower() == "usedvalue")
                    {
                        #region 金额列

                        BoundField bfield0 = new BoundField();

                        bfield0.DataField = realDataField;

                        bfield0.HeaderText = "金额(元)";//表头3

                        GV1.Columns.Add(bfield0);

                        #endregion 金额列结束
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "发送秒数" || dt.Columns[i].ColumnName.ToLower() == "seconds")
                    {
                        #region 发送秒数
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "发送秒数";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "发送页数" || dt.Columns[i].ColumnName.ToLower() == "sendpages")
                    {
                        #region 发送页数
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "发送页数";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "传真页数" || dt.Columns[i].ColumnName.ToLower() == "faxpages")
                    {
                        #region 传真页数
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "传真页数";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "状态" || dt.Columns[i].ColumnName.ToLower() == "displayname")
                    {
                        #region 状态
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "状态";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "失败原因" || dt.Columns[i].ColumnName.ToLower() == "failedreason")
                    {
                        #region 失败原因
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "失败原因";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion

                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "收件人" || dt.Columns[i].ColumnName.ToLower() == "receiver")
                    {
                        #region 收件人
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "收件人";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion

                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "公司名称" || dt.Columns[i].ColumnName.ToLower() == "receivercompany")
                    {
                        #region 公司名称
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "公司名称";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion

                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "提交时间" || dt.Columns[i].ColumnName.ToLower() == "submittime")
                    {
                        #region 提交时间
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "提交时间";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion

                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "发送时间" || dt.Columns[i].ColumnName.ToLower() == "sendtime")
                    {
                        #region 发送时间
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "发送时间";//表头
                        GV1.Columns.Add(bfield0);
                        #endregion

                    }
                    #endregion
                }
                else if (DoType == 3)
                {
                    #region 用户联系人
                    // DoType 3 keeps up to nine contact columns. Here the company column is
                    // matched by company, whereas DoType 2 matches it by receivercompany.
                    if (dt.Columns[i].ColumnName.ToLower() == "序号" || dt.Columns[i].ColumnName.ToLower() == "orderid")
                    {
                        #region 序号
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "序号";//表头

                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "姓名" || dt.Columns[i].ColumnName.ToLower() == "contactor")
                    {
                        #region 姓名
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "姓名";//表头

                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "传真号码" || dt.Columns[i].ColumnName.ToLower() == "faxnum")
                    {
                        #region 传真号码
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "传真号码";
                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "公司名称" || dt.Columns[i].ColumnName.ToLower() == "company")
                    {
                        #region 公司名称
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "公司名称";//表头

                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "手机号码" || dt.Columns[i].ColumnName.ToLower() == "mobile")
                    {
                        #region 手机号码
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "手机号码";//表头

                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "地址" || dt.Columns[i].ColumnName.ToLower() == "address")
                    {
                        #region 地址
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "地址";//表头

                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "联系电话" || dt.Columns[i].ColumnName.ToLower() == "phone")
                    {
                        #region 联系电话
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "联系电话";//表头

                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "邮政编码" || dt.Columns[i].ColumnName.ToLower() == "postcode")
                    {
                        #region 邮政编码
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "邮政编码";//表头

                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    else if (dt.Columns[i].ColumnName.ToLower() == "公司网址" || dt.Columns[i].ColumnName.ToLower() == "companyaddress")
                    {
                        #region 公司网址
                        BoundField bfield0 = new BoundField();
                        bfield0.DataField = realDataField;
                        bfield0.HeaderText = "公司网址";//表头

                        GV1.Columns.Add(bfield0);
                        #endregion
                    }
                    #endregion
                }
            }

            // The handler must be attached before DataBind, because RowDataBound fires during
            // binding; attached later, the cells would lack the text class.
            GV1.RowDataBound += new GridViewRowEventHandler(GV_FaxCon_RowDataBound_);
            GV1.DataSource = dt;
            GV1.DataBind();
            GV1.RenderControl(oHTW);



            // The style block is written ahead of the table markup taken from the StringWriter, so
            // Excel applies the rule to the cells that follow.
            page.Response.Write(delstyle);
            page.Response.Write(oSW.ToString());
            // Response.End ends the request here, so nothing else the page would render is
            // appended to the file.
            page.Response.End();

        }
        catch (Exception ex)
        {
            // Errors are logged at Debug level and not rethrown, so the caller cannot tell from
            // the method whether the export succeeded.
            BasePage.log.Debug("通过GridView模板导出数据失败:" + ex.ToString());
        }
        finally
        {
            // CompleteRequest runs on both the success and the failure path, so the remaining
            // pipeline events are skipped either way.
            HttpContext.Current.ApplicationInstance.CompleteRequest();
            GC.Collect();
        }
    }

    /// <summary>
    /// 采用字节流（Byte）的方式下载服务端文件（存入到本地的方式）
    /// </summary>
    /// <param name="path"></param>
    /// <param name="filename"></param>
    public static void ByteFileDown(string path, string filename)
    {
        try
        {
            // The whole file is loaded into a single byte array before anything is sent, so memory
            // use grows with the file size.
            FileStream fs = System.IO.File.Open(path, FileMode.Open, FileAccess.Read);
            byte[] btFile = new byte[fs.Length];
            fs.Read(btFile, 0, (int)fs.Length);
            fs.Close();
            HttpContext.Current.Response.ContentType = "application/octet-stream";
            // The file name goes into Content-Disposition as given, with no URL encoding.
            HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;FileName=" + filename);
            HttpContext.Current.Response.BinaryWrite(btFile);
            // CompleteRequest skips the remaining pipeline events without stopping the current
            // code, unlike the Response.End used by the other two methods.
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
        catch (Exception ex)
        {
            BasePage.log.Debug("流的方式下载文件失败:" + ex.ToString());
            // Any failure, including a path that does not exist, is logged and reported through
            // Global.ShowErr instead of being thrown.
            Global.ShowErr("导出或下载文件失败");
        }
        finally
        {
        }
    }

    /// <summary>
    /// 下载
    /// </summary>
    /// <param name="sFullFileName"></param>
    ///
    public void SaveFileDown(string savename, string FullFileName, HttpResponse Response)
    {
        try
        {
            // Unlike the other two methods, this one is an instance method and writes to a
            // response supplied by the caller.
            FileInfo fi = new FileInfo(FullFileName);
            if (fi.Exists)
            {
                Response.Clear();
                Response.ClearHeaders();
                // With buffering off, WriteFile sends the file as it reads it instead of holding
                // it in memory; Content-Length is taken from the file size before writing starts.
                Response.Buffer = false;
                Response.ContentType = "application/octet-stream";
                // The save name is URL-encoded in UTF-8 so Chinese characters survive in the
                // header; spaces come out as +.
                Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(savename, System.Text.Encoding.UTF8));
                Response.AppendHeader("Content-Length", fi.Length.ToString());
                Response.WriteFile(fi.FullName);
                Response.Flush();
                // Response.End ends the request after the flush, so code after a call to this
                // method does not run on success.
                Response.End();
            }
            else
            {
                // When the file is missing, the error is shown through Global.ShowErr and nothing
                // is written to the response.
                Global.ShowErr("访问文件不存在!");
            }
        }

        catch (Exception ex)
        {
            BasePage.log.Debug("流的方式下载文件失败:" + ex.ToString());
        }
    }


    protected static void GV_FaxCon_RowDataBound_(object sender, GridViewRowEventArgs e)
    {
        // Only data rows are marked; header and footer cells keep their default format.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                // The class name must match the .text selector in the style block that ExportToCSV
                // writes.
                e.Row.Cells[i].Attributes.Add("class", "text");
            }
        }
    }
}
