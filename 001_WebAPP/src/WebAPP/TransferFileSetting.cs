/*
 * Serves a file-transfer page by creating a TransferFile from the request parameters on every call
 * and forwarding to it. DataSet results from GetLeader and the attachment query are copied into a
 * JsonDataSet and sent as JSON text; Save and InitUI are converted with ToString; GetReceiveUnit,
 * the step actions and the delegate actions return the business layer's string unchanged. No
 * fields are kept, so nothing carries over between calls except through the request or
 * TransferFile itself.
 */
using System.Data;
using Supervision.Biz.Common;
using Supervision.Biz.CaseManagement.Transfer;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    /// <summary>
    /// 文件移送
    /// </summary>
    public class TransferFileSetting : PageBase
    {
        /// <summary>
        /// 保存对象
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string SaveTransferFile(RequestParams RP)
        {
            TransferFile sExecute = new TransferFile(RP);

            SaveResult sResult = sExecute.Save(RP);

            return sResult.ToString();
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            TransferFile eSupervise = new TransferFile(param);

            string sResult = eSupervise.InitUI(param).ToString();

            return sResult;
        }

        public string GetLeader(RequestParams param)
        {
            TransferFile eLegalpersonSimple = new TransferFile(param);

            DataSet sResult = eLegalpersonSimple.GetLeader(param);

            // Only the rows are copied; no total-row count is set on this JSON.
            JsonDataSet jds = new JsonDataSet();
            jds.JsonDataSetCopyDataSet(sResult);
            return jds.ToString();
        }

        public string GetReceiveUnit(RequestParams param)
        {
            TransferFile eLegalpersonSimple = new TransferFile(param);

            // The receive-unit text is passed back as is, with no JSON conversion in this layer.
            string sResult = eLegalpersonSimple.GetReceiveUnit(param);

            return sResult;
        }

        public string GoNext(RequestParams param)
        {
            TransferFile eExecute = new TransferFile(param);
            return eExecute.GoNext(param);
        }

        public string GoBack(RequestParams param)
        {
            TransferFile eExecute = new TransferFile(param);
            return eExecute.GoBack(param);
        }

        public string SetDelegate(RequestParams param)
        {
            // Each delegate handler builds its own TransferFile, so this class keeps no record of
            // a delegation between a set and a later cancel or complete.
            TransferFile eExecute = new TransferFile(param);
            return eExecute.SetDelegate(param);
        }

        public string CancelDelegate(RequestParams param)
        {
            TransferFile eExecute = new TransferFile(param);
            return eExecute.CancelDelegate(param);
        }

        public string CompleteDelegate(RequestParams param)
        {
            TransferFile eExecute = new TransferFile(param);
            return eExecute.CompleteDelegate(param);
        }

        public string ExistsDelegate(RequestParams param)
        {
            TransferFile eExecute = new TransferFile(param);
            return eExecute.ExistsDelegate(param);
        }
        /// <summary>
        /// 查询附件
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetSuperviseFileAttachmentList(RequestParams RP)
        {
            TransferFile ePunishProcedure = new TransferFile(RP);
            // The id comes from the form field named id and is passed to
            // GetTransferFileAttachmentList along with the parameters.
            DataSet sResult = ePunishProcedure.GetTransferFileAttachmentList(RP, RP.RequestForm["id"]);


            JsonDataSet jds = new JsonDataSet();
            jds.JsonDataSetCopyDataSet(sResult);
            return jds.ToString();
        }
    }
}
