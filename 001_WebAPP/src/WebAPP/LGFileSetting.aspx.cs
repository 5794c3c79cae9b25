/*
 * Drives the LG file page. GetNode picks the business class for the menu entry the user chose and
 * returns its initial UI. The other handlers save, delete or cancel an extension through LGFile,
 * or look up a person through LGTakeAudit. The generic InitUI<T> lets one line serve all five form
 * types, as long as each derives from LGEntity and has a parameterless constructor.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient; 
using Supervision.Common.Web.JSON;
using Supervision.Biz.CaseDetect;
using Supervision.Biz.CaseDetect.LG;
using Supervision.Common.Web;
using Supervision.Biz.Common;

namespace WebApp
{
    public partial class LGFileSetting : System.Web.UI.Page
    {
        public string GetNode(RequestParams param)
        {
            string uijson = "";
            // The lgmenu value must match one of the five labels below exactly, including the
            // curly quotation marks. Any other value, or a missing one, matches no case and leaves
            // the empty string as the reply.
            switch (param.RequestForm["lgmenu"])
            {
                case "使用“两规”措施呈批表":
                    // The cases differ only in the type argument. Another form needs one more case
                    // and a type that meets the LGEntity and new() constraints.
                    uijson = InitUI<LGTakeAudit>(param);
                    break;
                case "使用“两规”措施备案表":
                    uijson = InitUI<LGTakeRecord>(param);
                    break;
                case "延长“两规”措施呈批表":
                    uijson = InitUI<LGExtendAudit>(param);
                    break;
                case "延长“两规”措施备案表":
                    uijson = InitUI<LGExtendRecord>(param);
                    break;
                case "解除“两规”措施备案表":
                    uijson = InitUI<LGRelieveRecord>(param);
                    break;
            }
            return uijson;
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private string InitUI<T>(RequestParams param) where T : LGEntity, new()
        {
            // The new() constraint is what lets this create T without naming the concrete type.
            // InitUI is reachable only because T is constrained to LGEntity.
            return new T().InitUI(param).ToString();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        {
            // Saving goes through LGFile, whichever form type GetNode showed.
            SaveResult ret = new LGFile().Save(param);
            return ret.ToString();
        }

        /// <summary>
        /// 获得人员各信息
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GetPersonInfo(RequestParams param)
        {
            // Only the personid form field is used.
            return new LGTakeAudit().GetPersonInfo(param.RequestForm["personid"]);
        }

        /// <summary>
        /// 删除两规措施
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Delete(RequestParams param)
        {
            return new LGFile().Delete(param);
        }

        /// <summary>
        /// 取消当前的两规措施延长
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CancelExtend(RequestParams param)
        {
            return new LGFile().CancelExtend(param);
        }
    }
}
