/*
 * Serves the clue-management (线索管理) page built on ClueFileList. It offers page setup, the clue
 * list as JSON, the row count, and department, leader and tree data for the page's pickers. It
 * also reports a clue through the separate ClueFile class. Every method creates its business
 * object on the spot from RequestParams, so calls are independent and may come in any order.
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
    #region ClueFileList(线索管理)
    /// <summary>
    /// 线索管理
    /// </summary>
    public class ClueFileListSetting : PageBase
    {
        #region InitUI(初始化UI)
        /// <summary>
        /// 初始化界面上的内容
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            // The list object is constructed from RP and then asked for the UI with the same RP.
            Supervision.Biz.CaseClue.ClueFileList ClueFileList = new Supervision.Biz.CaseClue.ClueFileList(RP);
            string strUI = ClueFileList.InitUI(RP).ToString();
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
            Supervision.Biz.CaseClue.ClueFileList ClueFileList = new Supervision.Biz.CaseClue.ClueFileList(RP);
            
            int iChecked = 0;
            // GetListData assigns iChecked through out, and that value is passed with the
            // t_caseclue table to DataSetToJSON.
            DataSet DS = ClueFileList.GetListData(RP, out iChecked);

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
            Supervision.Biz.CaseClue.ClueFileList ClueFileList = new Supervision.Biz.CaseClue.ClueFileList(RP);
            // The row count is returned as text.
            return ClueFileList.GetRowCount(RP).ToString();
        }
        #endregion

        /// <summary>
        /// 查询所属部门
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetDeparts(Supervision.Common.Web.RequestParams RP)
        {
            // Departments come from SystemInfo for the unit ID held in the cookie named by
            // EnumCookiesName.UnitID. Only the first table of the returned DataSet is read.
            DataSet ds = Supervision.Biz.Common.SystemInfo.GetDeparts(RP.Cookies[EnumCookiesName.UnitID.ToString()].Value);

            // Each department row becomes a flat node with departid as its id and name as its
            // text, with no children. The last three arguments are passed empty.
            return JsonTree.JsonTreeWithoutChild(ds.Tables[0], "departid", "name", "", "", "");
        }

        /// <summary>
        /// 查询所属领导
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetLeader(Supervision.Common.Web.RequestParams RP)
        {

            Supervision.Biz.CaseClue.ClueFileList ClueFileList = new Supervision.Biz.CaseClue.ClueFileList(RP);

            // Leaders are fetched by ClueFileList from the request, and only the first table of
            // the result is used below.
            DataSet ds = ClueFileList.GetLeader(RP);

            // The name column serves as both id and text, so two leaders with the same name
            // produce nodes with the same id.
            return JsonTree.JsonTreeWithoutChild(ds.Tables[0], "name", "name", "", "", "");
        }
        /// <summary>
        /// 一级菜单
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetNodeTree(Supervision.Common.Web.RequestParams RP)
        {
            Supervision.Biz.CaseClue.ClueFileList ClueFileList = new Supervision.Biz.CaseClue.ClueFileList(RP);

            // The tree data is built entirely by GetNodeTree and returned unchanged.
            string strTreePanelData = ClueFileList.GetNodeTree(RP);

            return strTreePanelData;

        }
        /// <summary>
        /// 上报线索
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string ReportClue(Supervision.Common.Web.RequestParams RP)
        {

           // Reporting goes through ClueFile, a different class from the list object used
           // elsewhere here. It is built with no arguments, and its string result is returned as
           // it is.
           Supervision.Biz.CaseClue.ClueFile.ClueFile biz = new Supervision.Biz.CaseClue.ClueFile.ClueFile();

           return  biz.ReportClue(RP);
           
        }

       
      }


    #endregion
}
