/*
 * Serves the registered-clue list page, also labelled 线索管理, through ClueRegList. It offers UI
 * setup, the clue list as JSON under the t_caseclue table name, and a row count. Each method
 * builds its own ClueRegList from RequestParams, so no state passes between requests.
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


namespace WebApp
{
    #region ClueRegList(线索管理)
    /// <summary>
    /// 线索管理
    /// </summary>
    public class ClueRegListSetting : PageBase
    {
        #region InitUI(初始化UI)
        /// <summary>
        /// 初始化界面上的内容
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            Supervision.Biz.CaseClue.ClueRegList ClueRegList = new Supervision.Biz.CaseClue.ClueRegList(RP);
            // The UI result is converted to a string before returning.
            string strUI = ClueRegList.InitUI(RP).ToString();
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
            Supervision.Biz.CaseClue.ClueRegList ClueRegList = new Supervision.Biz.CaseClue.ClueRegList(RP);
            
            int iChecked = 0;
            // GetListData sets iChecked through its out parameter. The JSON is built from the
            // t_caseclue table, the same table name ClueFileListSetting uses for its list.
            DataSet DS = ClueRegList.GetListData(RP, out iChecked);

            return JSONHelper.DataSetToJSON(DS, "t_caseclue", iChecked);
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
            Supervision.Biz.CaseClue.ClueRegList ClueRegList = new Supervision.Biz.CaseClue.ClueRegList(RP);
            // GetRowCount's result goes back as text.
            return ClueRegList.GetRowCount(RP).ToString();
        }
        #endregion
      }

    #endregion
}
