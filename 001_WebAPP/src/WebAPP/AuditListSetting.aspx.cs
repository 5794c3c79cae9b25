/*
 * Page methods for an audit list. Each one builds a new AuditList from the request and returns its
 * result as a string: the UI description, one page of rows as JSON, or the row count on its own.
 */
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common.GarveVikSecurity;
using Supervision.Biz.BasicInfo;

namespace WebApp
{
    public partial class AuditListSetting : PageBase
    {
        #region 初始化UI
        public string InitUI(RequestParams RP)
        {
            string result = new AuditList(RP).InitUI(RP).ToString();
            return result;
        }
        #endregion

        #region 获取表格数据
        public string GetListData(RequestParams RP)
        {
            Encrypt_DES desProvider = new Encrypt_DES();

            int totalRows = 1;

            System.Data.DataSet dsauditlist = new AuditList(RP).GetListData(RP, ref totalRows);
            JsonDataSet jdsmodule = new JsonDataSet();
            jdsmodule.JsonDataSetCopyDataSet(dsauditlist);
            // The total row count is attached to the tabprojectinfo table. The JsonDataSet indexer
            // throws if the returned DataSet has no table by that name.
            jdsmodule[BusinessTableName.tabprojectinfo].TableTotalRows = totalRows;

            return jdsmodule.ToString();
        }
        #endregion

        #region 获取记录行数
        public string InitUICount(RequestParams RP)
        {
            return new AuditList(RP).GetRowCount(RP).ToString();
        }
        #endregion
    }
}
