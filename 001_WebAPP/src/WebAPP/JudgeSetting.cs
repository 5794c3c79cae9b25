/*
 * Exposes the judge-stage handlers. Each one takes RequestParams, creates a fresh Judge and
 * forwards the request to the Judge method of the same name. InitUI and Save convert Judge's
 * result with ToString, while GoNext and the four delegate calls return Judge's string directly.
 */
using Supervision.Common.Web;
using Supervision.Common;
using Supervision.Biz.Common;
using Supervision.Common.Web.JSON;
using Supervision.Biz.CaseDetect.Judge;

namespace WebApp
{
    public class JudgeSetting
    {
        public string InitUI(RequestParams param)
        {
            Judge judge = new Judge();
            return judge.InitUI(param).ToString();
        }
        public string Save(RequestParams param)
        {
            Judge judge = new Judge();
            return judge.Save(param).ToString();
        }
        public string GoNext(RequestParams param)
        {
            Judge entity = new Judge();
            return entity.GoNext(param);
        }

        /// <summary>
        /// SetDelegate, CancelDelegate, CompleteDelegate and ExistsDelegate pass the request
        /// straight through, and this class keeps no state between calls.
        /// </summary>
        public string SetDelegate(RequestParams param)
        {
            Judge entity = new Judge();
            return entity.SetDelegate(param);
        }

        public string CancelDelegate(RequestParams param)
        {
            Judge entity = new Judge();
            return entity.CancelDelegate(param);
        }

        public string CompleteDelegate(RequestParams param)
        {
            Judge entity = new Judge();
            return entity.CompleteDelegate(param);
        }

        public string ExistsDelegate(RequestParams param)
        {
            Judge entity = new Judge();
            return entity.ExistsDelegate(param);
        }


    }
}
