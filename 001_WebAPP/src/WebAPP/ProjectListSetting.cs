/*
 * Serves the 工程管理 page through ProjectList, which is built from RequestParams on every call for
 * page setup, the project list and the row count. Instead of using JSONHelper, the list is copied
 * into a JsonDataSet, so the total can be set on the tab_s_hzprojects table before serializing.
 */
using System.Data;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common;
using Supervision.Biz;
using Supervision.Biz.Common;
using Supervision.Biz.Task;
using System.Web;
using Supervision.Biz.FileManagement.UploadFile;
using Supervision.Biz.BasicInfo;

namespace WebApp
{
    #region ProjectList(工程管理)
    /// <summary>
    ///工程管理
    /// </summary>
    public class ProjectListSetting : PageBase
    {
        #region InitUI(初始化UI)
        /// <summary>
        /// 初始化界面上的内容
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            Supervision.Biz.BasicInfo.ProjectList ListBiz = new Supervision.Biz.BasicInfo.ProjectList(RP);
            // InitUI's result is turned into text.
            string strUI = ListBiz.InitUI(RP).ToString();
            return strUI;
        }
        #endregion

        #region GetListData(取得列表数据)
        /// <summary>
        /// 取得列表数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetListData(RequestParams RP)
        {

            Supervision.Common.GarveVikSecurity.Encrypt_DES ed = new Supervision.Common.GarveVikSecurity.Encrypt_DES();
            Supervision.Biz.BasicInfo.ProjectList ListBiz = new Supervision.Biz.BasicInfo.ProjectList(RP);
            
            // This 1 is overwritten, since GetListData assigns the out argument.
            int iChecked = 1;
            DataSet DS = ListBiz.GetListData(RP, out iChecked);
            JsonDataSet reDS = new JsonDataSet();
            // The business DataSet is copied into a JsonDataSet, and that copy is what gets
            // serialized.
            reDS.JsonDataSetCopyDataSet(DS);
            // The count from GetListData becomes the table's TableTotalRows and can differ from
            // the number of copied rows, so a count of 40 is sent even if only 20 rows were
            // copied. The copy must contain a table named tab_s_hzprojects.
            reDS["tab_s_hzprojects"].TableTotalRows = iChecked;
            return reDS.ToString();
        }
        #endregion


        #region 初始化查询条数
        /// <summary>
        /// 初始化查询条数
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            Supervision.Biz.BasicInfo.ProjectList ListBiz = new Supervision.Biz.BasicInfo.ProjectList(RP);
            // The row count is returned as text.
            return ListBiz.GetRowCount(RP).ToString();
        }
        #endregion
      }

    #endregion
}
