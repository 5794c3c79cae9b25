/*
 * Handles list, count, field-info, export and spreadsheet import requests for supervision case
 * records, mostly by creating a SupervisionCaseRecord and returning its results as JSON or
 * strings. Export takes its column headers from MultiSelect's field map. Import saves the upload
 * to a temporary file, passes it to CaseRecordImport and deletes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using Newtonsoft.Json.Linq;
using Supervision.Biz.CaseManagement;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    public class SupervisionCaseRecordSetting : PageBase
    {
        /// <summary>
        /// Maps a column's data index to its header text, and is replaced on each export call.
        /// </summary>
        private Dictionary<string, string> caserecordfield = new Dictionary<string, string>();

        /// <summary>
        /// 初始化列表视图
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            string result = new SupervisionCaseRecord(RP).InitUI(RP).ToString();
            return result;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="RP"></param>
        public string GetListData(RequestParams RP)
        {
            // count receives the total number of matching rows from GetListData and is passed to
            // the JSON helper along with the page of data.
            int count = 0;
            DataSet data = new SupervisionCaseRecord(RP).GetListData(RP, out count);

            return JSONHelper.DataSetToJSON(data, "tab_supervisionrecord", count, true);
        }

        /// <summary>
        /// 获取字段信息
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetFieldInfo(RequestParams RP)
        {
            DataSet data = Search.GetFieldInfo(RP);
            return JSONHelper.DataSetToJSON(data);
        }

        /// <summary>
        /// 获取多选数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetMutiSelectorList(RequestParams RP)
        {
            int count = 0;
            DataSet data = new SupervisionCaseRecord(RP).GetMutiSelectorList(RP, out count);
            return JSONHelper.DataSetToJSON(data, "tab_supervisionrecord", count, true);
        }

        /// <summary>
        /// 获取多选条数
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetMutiSelectorListCount(RequestParams RP)
        {
            return new SupervisionCaseRecord(RP).GetMutiSelectorRowCount(RP).ToString();
        }

        /// <summary>
        /// 导出多选数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetMutiSelectorEXPList(RequestParams RP)
        {
            DataSet data = new SupervisionCaseRecord().GetMutiSelectorEXPList(RP);
            // Empty entries are dropped, so "a,,b" gives a and b. Each index must be a key of the
            // field map or the lookup throws, and the headers string ends with a trailing comma.
            string[] dataIndexs = RP.QueryString["dataIndexs"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string headers = "";
            caserecordfield = new MultiSelect().GetFromField();
            foreach (string dataIndex in dataIndexs)
            {
                headers += caserecordfield[dataIndex] + ",";
            }
            // The export receives the original comma-separated dataIndexs string, not the split
            // array, as its column list.
            return ExportExcel.ExportExcelByDataGrid(data, headers, RP.QueryString["dataIndexs"], RP.QueryString["ExcelTitle"]);
        }

        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Import(RequestParams RP)
        {
            // A GUID file name gives each upload its own temporary path.
            string fileName = Guid.NewGuid().ToString();
            string folder = Server.MapPath("supervisionv2//UploadFiles//uploadtemp//");
            if (!Directory.Exists(folder))
            {
                // An error while creating the folder is ignored, so a folder that still does not
                // exist shows up as a failure in SaveAs.
                try
                {
                    Directory.CreateDirectory(folder);
                }
                catch (Exception)
                {
                }
            }
            // Only the first uploaded file is used, and it is saved with an .xls extension
            // whatever its original name.
            HttpPostedFile file = RP.Files[0];
            string filePath = folder + fileName + ".xls";
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            file.SaveAs(filePath);
            bool success = new CaseRecordImport(RP).Import(RP, filePath);
            File.Delete(filePath);
            // The reply is {"success":true} or {"success":false}, following the import result.
            JObject jo = new JObject();
            if (success)
                jo.Add("success", new JValue(true));
            else
                jo.Add("success", new JValue(false));
            return jo.ToString();
        }

        /// <summary>
        /// 获取条数
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            return new SupervisionCaseRecord(RP).GetRowCount(RP).ToString();
        }
    }
}
