/*
 * Forwards basic-search grid requests to the business-layer BasicSearch class, creating a new
 * instance on each call and returning its string result unchanged; the posted queryJson filter and
 * the start and limit values travel as raw strings.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Supervision.Common.Web;

namespace WebApp
{
    public partial class BasicSearch
    {
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Search(RequestParams param)
        {
            // Nothing is parsed here, so the format of start and limit is whatever the client
            // posted.
            return new Supervision.Biz.BasicInfo.BasicSearch().Search(
                param.RequestForm["queryJson"],
                param.RequestForm["start"],
                param.RequestForm["limit"]);
        }   

        public string GetListData(RequestParams param)
        {
            // Same call and arguments as Search, so both names give identical output for the same
            // form.
            return new Supervision.Biz.BasicInfo.BasicSearch().Search(
                param.RequestForm["queryJson"],
                param.RequestForm["start"],
                param.RequestForm["limit"]);
        }   

        public string SearchCount(RequestParams param)
        {
            // Receives the filter only, without start or limit.
            return new Supervision.Biz.BasicInfo.BasicSearch().SearchCount(
                param.RequestForm["queryJson"]);
        }    
    }
}
