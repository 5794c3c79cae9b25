/*
 * Forwards each request to a new LZTakeRecord, one instance per call, and passes RequestParams
 * unchanged. InitUI and Save stringify their results with ToString. GoNext and the set, cancel,
 * complete and exists delegate calls return LZTakeRecord's string as-is. The handlers match
 * JudgeSetting's, but this class derives from PageBase.
 */
using System.Web;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Biz.Message;
using Supervision.Biz.Common;
using Supervision.Biz.CaseDetect.LZ;
using Supervision.Common;
using Supervision.Biz.Biz.WorkFlow;

namespace WebApp
{
    public class LZTakeRecordSetting:PageBase
    {
        public string InitUI(RequestParams param)
        {
            return new LZTakeRecord().InitUI(param).ToString();
        }

        public string Save(RequestParams param)
        {
            return new LZTakeRecord().Save(param).ToString();
        }

        public string GoNext(RequestParams param)
        {
            return new LZTakeRecord().GoNext(param);
        }

        public string SetDelegate(RequestParams param)
        {
            return new LZTakeRecord().SetDelegate(param);
        }

        public string CancelDelegate(RequestParams param)
        {
            return new LZTakeRecord().CancelDelegate(param);
        }

        public string CompleteDelegate(RequestParams param)
        {
            return new LZTakeRecord().CompleteDelegate(param);
        }

        public string ExistsDelegate(RequestParams param)
        {
            return new LZTakeRecord().ExistsDelegate(param);
        }
    }
}
