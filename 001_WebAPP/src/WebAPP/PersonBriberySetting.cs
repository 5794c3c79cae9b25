/*
 * Serves the 班子职责 page. UI setup, list data and the row count come from a PersonBribery object
 * built without arguments, while saving goes through a Person object built from the request. Each
 * call creates its own objects, and the list is sent as JSON under the tab_person table name.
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
    #region PersonBribery(班子职责)
    /// <summary>
    /// 班子职责
    /// </summary>
    public class PersonBriberySetting : PageBase
    {
        #region InitUI(初始化UI)
        /// <summary>
        /// 初始化界面上的内容
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            Supervision.Biz.BasicInfo.PersonBribery ListBiz = new Supervision.Biz.BasicInfo.PersonBribery();
            // The UI result is stringified for the page.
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
            Supervision.Biz.BasicInfo.PersonBribery ClueListBiz = new Supervision.Biz.BasicInfo.PersonBribery();
            
            // The starting value 1 is always replaced, because GetListData must assign an out
            // argument before it returns. What it assigns is passed to DataSetToJSON with
            // tab_person.
            int iChecked = 1;
            DataSet DS = ClueListBiz.GetListData(RP, out iChecked);

            return JSONHelper.DataSetToJSON(DS, "tab_person", iChecked);
        }
        #endregion

        //添加献花人
        #region SaveXHBribery(保存舞弊信息)
        /// <summary>
        /// 保存献花人
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string SaveXHBribery(RequestParams RP)
        {
            // Saving uses Person rather than PersonBribery. RP goes to both its constructor and
            // Save, and the SaveResult returns as its ToString.
            Supervision.Biz.BasicInfo.Person Person = new Supervision.Biz.BasicInfo.Person(RP);
            Supervision.Biz.Common.SaveResult saveResult = Person.Save(RP);

            return saveResult.ToString();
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
            Supervision.Biz.BasicInfo.PersonBribery ListBiz = new Supervision.Biz.BasicInfo.PersonBribery();
            // The row count is sent as text.
            return ListBiz.GetRowCount(RP).ToString();
        }
        #endregion
      }

    #endregion
}
