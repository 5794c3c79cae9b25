/*
 * Thin request wrapper over JudgeReportPreAudit. Each method creates a fresh JudgeReportPreAudit,
 * passes the RequestParams through unchanged and returns the result as a string, so no state
 * survives between calls. InitUI and Save convert their result with ToString, and the other six
 * return the business object's string as is. Every method has the string(RequestParams) shape that
 * LoadExportExcel passes to PageInvokeMethod.InvokeMethod.
 */
using Supervision.Biz;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.DataAccess;
using Supervision.Biz.CaseDetect.Judge;
using Supervision.Biz.Common;
namespace WebApp
{
    public class JudgeReportPreAuditSetting
    {
        public string InitUI(RequestParams param)
        {
            JudgeReportPreAudit rep = new JudgeReportPreAudit();
            return rep.InitUI(param).ToString();
        }

        public string Save(RequestParams param)
        {
            JudgeReportPreAudit rep = new JudgeReportPreAudit();
            return rep.Save(param).ToString();
        }

        public string GoNext(RequestParams param)
        {
            JudgeReportPreAudit rep = new JudgeReportPreAudit();
            return rep.GoNext(param);
        }

        public string GoBack(RequestParams param)
        {
            JudgeReportPreAudit rep = new JudgeReportPreAudit();
            return rep.GoBack(param);
        }

        public string SetDelegate(RequestParams param)
        {
            JudgeReportPreAudit rep = new JudgeReportPreAudit();
            return rep.SetDelegate(param);
        }
        /// <summary>
        /// The four delegate methods differ only in which JudgeReportPreAudit method they forward
        /// to.
        /// </summary>
        public string CancelDelegate(RequestParams param)
        {
            JudgeReportPreAudit rep = new JudgeReportPreAudit();
            return rep.CancelDelegate(param);
        }

        public string CompleteDelegate(RequestParams param)
        {
            JudgeReportPreAudit rep = new JudgeReportPreAudit();
            return rep.CompleteDelegate(param);
        }

        public string ExistsDelegate(RequestParams param)
        {
            JudgeReportPreAudit rep = new JudgeReportPreAudit();
            return rep.ExistsDelegate(param);
        }
    }
}
