/*
 * Page methods for a list of matched XF records. Each one builds an XFMatchedList from the
 * request. They cover UI setup, a page of rows serialized by JSONHelper under the tabpersonxf
 * table name with the total row count filled by reference, and the row count on its own.
 */
using System.Data;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common.GarveVikSecurity;
using Supervision.Biz.CaseDetect;

namespace WebApp
{
    public partial class XFMatchedListSetting : PageBase
    {
        #region 初始化UI
        public string InitUI(RequestParams RP)
        {
            string result = new XFMatchedList(RP).InitUI(RP).ToString();
            return result;
        }
        #endregion

        #region 获取表格数据
        public string GetListData(RequestParams RP)
        {
            Encrypt_DES desProvider = new Encrypt_DES();

            // Starts at zero; GetListData receives it by reference and supplies the total that is
            // sent with the rows.
            int totalRows = 0;

            DataSet xfmatchedlist = new XFMatchedList(RP).GetListData(RP, ref totalRows);

            return JSONHelper.DataSetToJSON(
                                                      xfmatchedlist,
                                                      BusinessTableName.tabpersonxf,
                                                      totalRows,
                                                      true
                                                     );
        }
        #endregion

        #region 获取记录行数
        public string InitUICount(RequestParams RP)
        {
            return new XFMatchedList(RP).GetRowCount(RP).ToString();
        }
        #endregion
    }
}
