// Stand-in for Wuqi.Webdiyer.AspNetPager (third-party paging control, not served by any registry):
// only the members the fax pages use. Renders numbered page links that post back and raise PageChanged.
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    [DefaultEvent("PageChanged"), ToolboxData("<{0}:AspNetPager runat=server></{0}:AspNetPager>")]
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public int RecordCount
        {
            get { return (int)(ViewState["RecordCount"] ?? 0); }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageSize
        {
            get { return (int)(ViewState["PageSize"] ?? 10); }
            set { ViewState["PageSize"] = value; }
        }

        public int CurrentPageIndex
        {
            get { return (int)(ViewState["CurrentPageIndex"] ?? 1); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int PageCount
        {
            get { return PageSize <= 0 ? 0 : (RecordCount + PageSize - 1) / PageSize; }
        }

        public string CustomInfoHTML
        {
            get { return (string)ViewState["CustomInfoHTML"] ?? ""; }
            set { ViewState["CustomInfoHTML"] = value; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int page;
            if (!int.TryParse(eventArgument, out page)) return;
            CurrentPageIndex = Math.Max(1, page);
            if (PageChanged != null) PageChanged(this, EventArgs.Empty);
        }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        protected override void RenderContents(HtmlTextWriter w)
        {
            w.Write("<span class=\"pagerinfo\">" + CustomInfoHTML + "</span> ");
            int count = PageCount, cur = CurrentPageIndex;
            // Every page number is written, with no first, previous, next or last links, unlike
            // AspNetPager, which shows those by default.
            for (int i = 1; i <= count; i++)
            {
                if (i == cur) { w.Write("<span class=\"current\">" + i + "</span> "); continue; }
                w.Write("<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, i.ToString()).Replace("\"", "&quot;") + "\">" + i + "</a> ");
            }
        }
    }
}
