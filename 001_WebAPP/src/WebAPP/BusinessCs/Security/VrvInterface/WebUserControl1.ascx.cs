/*
 * Declares an empty class VrvMerger with only a parameterless constructor; it holds no state and
 * does no work.
 */
namespace WebApp.BusinessCs.Security.VrvInterface
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    /// <summary>
     ///  VrvMerger 的摘要说明。
     /// </summary>
     public class VrvMerger
    {
        public VrvMerger()
        {
        }

    }
}
