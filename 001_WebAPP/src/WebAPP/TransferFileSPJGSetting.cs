/*
 * Handles the 移送文书 page. It saves the document, builds the UI, moves the workflow forward or back,
 * and lists attachments, each through a new TransferFileSPJG built from the request. The leader
 * lookup goes through the separate TransferFile class. DataSet results are copied into a
 * JsonDataSet for serializing, and no state is shared between calls, so the methods can be
 * requested in any order.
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
    /// 移送文书
    /// </summary>
    public class TransferFileSPJGSetting : PageBase
    {
        #region SaveTransferFile(保存移送文书)
        /// <summary>
        /// 保存移送文书
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string SaveTransferFile(RequestParams RP)
        {
            Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG TransferFileSPJG = new Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG(RP);
            // Save is given the same RP as the constructor, and the SaveResult is returned as its
            // ToString text.
            Supervision.Biz.Common.SaveResult result = TransferFileSPJG.Save(RP);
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
            Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG TransferFileSPJG = new Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG(param);
            // The UI object is returned as a string.
            string strUI = TransferFileSPJG.InitUI(param).ToString();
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
            Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG TransferFileSPJG = new Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG(param);
            // The forward step's string passes through unchanged.
            return TransferFileSPJG.GoNext(param);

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
            Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG TransferFileSPJG = new Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG(param);
            // Stepping back builds its own instance and returns the business string as it is.
            return TransferFileSPJG.GoBack(param);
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
            // Leaders are read through TransferFile rather than TransferFileSPJG, both built from
            // the request parameters.
            Supervision.Biz.CaseManagement.Transfer.TransferFile TransferFile = new Supervision.Biz.CaseManagement.Transfer.TransferFile(param);
            DataSet ds = TransferFile.GetLeader(param);

            JsonDataSet jsDataSet = new JsonDataSet();
            // The leader DataSet is copied into a JsonDataSet, whose text is returned.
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
        public string GetTransferFileSPJGAttachmentList(RequestParams RP)
        {
            Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG transferFileSPJG = new Supervision.Biz.CaseManagement.Transfer.TransferFileSPJG(RP);

            // The transfer document id is taken from the posted form field id. If the field is
            // missing, the value RequestForm gives for it is passed on as it is.
            string strTransferFileID = RP.RequestForm["id"];
            // The business method here is named TransferFileAttachmentList, without the Get prefix
            // its supervise counterpart has. Both the request and the id are passed in.
            DataSet ds = transferFileSPJG.TransferFileAttachmentList(RP, strTransferFileID);
            JsonDataSet jsDataSet = new JsonDataSet();
            jsDataSet.JsonDataSetCopyDataSet(ds);
            // The attachment rows go back as JSON text from the copied JsonDataSet.
            return jsDataSet.ToString();
        }
        #endregion
    }
}
