/*
 * Page methods for the case file list. Each one creates a new CaseFileList and passes the request
 * through. They cover UI setup, a page of rows serialized by JSONHelper under the t_case table
 * name with its total row count, the row count on its own, and case deletion, whose result string
 * is returned unchanged.
 */
using System.Data;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common.GarveVikSecurity;
using Supervision.Biz.CaseDetect.FileManagement;

namespace WebApp
{
    public partial class CaseFileListSetting : System.Web.UI.Page
    {
        #region 初始化UI
        public string InitUI(RequestParams RP)
        {
            string result = new CaseFileList().InitUI(RP).ToString();
            return result;
        }
        #endregion

        #region 获取表格数据
        public string GetListData(RequestParams RP)
        {
            Encrypt_DES desProvider = new Encrypt_DES();

            // Starts at zero; GetListData receives it by reference and supplies the total.
            int totalRows = 0;

            DataSet CaseList = new CaseFileList().GetListData(RP, ref totalRows);
            return JSONHelper.DataSetToJSON(
                                    CaseList,
                                    BusinessTableName.t_case,
                                    totalRows,
                                    true
                                  );
        }
        #endregion

        #region 获取记录行数
        public string InitUICount(RequestParams RP)
        {
            return new CaseFileList().GetRowCount(RP).ToString();
        }
        #endregion

        public string DeleteCase(RequestParams param)
        {
            return new CaseFileList().DeleteCase(param);
        }
    }
}
