/*
 * Keeps grid paging values in static properties, shared by every user of the process.
 */
using System.Web.UI.WebControls;

namespace GridUC
{
    public class Pager
    {
        #region Page Variables
        public static int CurrentIndex { get; set; }
        public static int ItemCount { get; set; }
        public static int PageSize { get; set; }
        #endregion
    }
}
