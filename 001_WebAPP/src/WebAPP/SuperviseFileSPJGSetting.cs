/*
 * Handles the 督办文书 page. It saves the document, builds the UI, moves the workflow forward or back,
 * and lists the document's attachments, each through a new SuperviseFileSPJG built from the
 * request. The leader lookup instead goes through the separate SuperviseFile class. DataSet
 * results are copied into a JsonDataSet before serializing, and nothing is kept between calls.
 */
using System.Data;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common;
using Supervision.Biz;
using Supervision.Biz.Common;
using Supervision.Biz.Task;
using Supervision.DataAccess;

namespace WebApp
{
    /// <summary>
    /// 督办文书
    /// </summary>
    public class SuperviseFileSPJGSetting : PageBase
    {
        #region SaveSuperviseFile(保存督办文书)
        /// <summary>
        /// 保存督办文书
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string SaveSuperviseFile(RequestParams RP)
        {
            Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG SuperviseFileSPJG = new Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG(RP);
            // Save receives the same RP as the constructor, and its result reaches the page as
            // ToString text.
            Supervision.Biz.Common.SaveResult result = SuperviseFileSPJG.Save(RP);
            return result.ToString();
        }
        #endregion

        #region 初始化界面UI
        /// <summary>
        /// 初始化界面UI
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG SuperviseFileSPJG = new Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG(param);
            // InitUI's result is converted to a string.
            string strUI = SuperviseFileSPJG.InitUI(param).ToString();
            return strUI;
        }
        #endregion

        #region 前往下一个步骤
        /// <summary>
        /// 前往下一个步骤
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(RequestParams param)
        {
            Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG SuperviseFileSPJG = new Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG(param);
            // Moving forward returns the business string unchanged.
            return SuperviseFileSPJG.GoNext(param);

        }
        #endregion

        #region 回退步骤
        /// <summary>
        /// 回退步骤
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoBack(RequestParams param)
        {
            Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG SuperviseFileSPJG = new Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG(param);
            // Stepping back uses its own instance, so it does not depend on a previous GoNext in
            // this class.
            return SuperviseFileSPJG.GoBack(param);
        }
        #endregion

        #region 取得领导职位
       /// <summary>
        /// 取得领导职位
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GetLeader(RequestParams param)
        {
            // Leaders are read through SuperviseFile, not SuperviseFileSPJG, built from the same
            // request parameters.
            Supervision.Biz.CaseManagement.Supervise.SuperviseFile SuperviseFile = new Supervision.Biz.CaseManagement.Supervise.SuperviseFile(param);
            DataSet ds = SuperviseFile.GetLeader(param);

            JsonDataSet jsDataSet = new JsonDataSet();
            // The leader DataSet is copied into a JsonDataSet, and that copy's text is what the
            // page receives.
            jsDataSet.JsonDataSetCopyDataSet(ds);

            return jsDataSet.ToString();
        }
        #endregion

        #region 取得附件列表
        /// <summary>
        /// 取得附件列表
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetSuperviseFileSPJGAttachmentList(RequestParams RP)
        {
            Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG superviseFileSPJG = new Supervision.Biz.CaseManagement.Supervise.SuperviseFileSPJG(RP);

            // The document id comes from the posted form field id. If the field is absent,
            // whatever RequestForm returns for it is passed on unchanged.
            string strSuperviseFileID = RP.RequestForm["id"];
            // Both the full request and the extracted id are handed to the attachment query.
            DataSet ds = superviseFileSPJG.GetSuperviseFileAttachmentList(RP, strSuperviseFileID);
            JsonDataSet jsDataSet = new JsonDataSet();
            jsDataSet.JsonDataSetCopyDataSet(ds);
            // The attachment list is returned as JSON text from the JsonDataSet copy.
            return jsDataSet.ToString();
        }
        #endregion
    }
}
