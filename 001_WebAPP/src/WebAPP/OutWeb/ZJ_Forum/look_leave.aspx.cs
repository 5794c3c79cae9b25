/*
 * Renders a forum post search page whose category is fixed by the pagetype query value. Page_Load
 * disables caching, builds return links from the supervision_UserId cookie and pagetype,
 * preselects and locks the category, and on first load fills the category list. The search, paging
 * and sorting handlers run after Page_Load on postbacks. They query t_luntan_leave_word for titles
 * containing the keyword in that category and bind the rows to the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Supervision.DataAccess;

namespace WebApp.OutWeb.ZJ_Forum
{
    /// <summary>
    /// 搜索贴子
    /// </summary>
    public class look_leave : Page
    {
        /// <summary>
        /// pagetype is read from the query string on every Page_Load, which runs before the click,
        /// paging and sort handlers that embed it in their queries.
        /// </summary>
        private string pagetype;
        private DBFactory db = DBFactory.Local;

        protected HtmlForm form1;
        protected WebUserControl WebUserControl1;
        protected HyperLink HyperLink1;
        protected Label title_name;
        protected HtmlAnchor Image1Link;
        protected Image Image1;
        protected TextBox leave_name;
        protected DropDownList leave_type;
        protected Button Button1;
        protected GridView GridView1;
        protected WebUserControl2 WebUserControl2_1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // These settings mark the response as already expired and uncacheable, so the browser
            // requests the page again on each visit.
            Response.Buffer = true;
            Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            // The supervision_UserId cookie must be present, or reading its Value throws. Here the
            // whole concatenated string, including the pagetype, is URL-decoded.
            HyperLink1.NavigateUrl = "index.aspx?user=" + HttpUtility.UrlDecode(HttpContext.Current.Request.Cookies["supervision_UserId"].Value + "&pagetype=" + HttpContext.Current.Request.QueryString["pagetype"]);

            // Maps each known pagetype code to its category name and selects it. An unrecognized
            // code leaves the selection unchanged.
            switch (HttpUtility.UrlDecode(HttpContext.Current.Request.QueryString["pagetype"]))
            {
                case "bath":
                    leave_type.Text = "办案体会";
                    break;
                case "agfx":
                    leave_type.Text = "案管分析";
                    break;
                case "ajzj":
                    leave_type.Text = "案件总结";
                    break;
                case "ajpx":
                    leave_type.Text = "案件剖析";
                    break;
                case "chsl":
                    leave_type.Text = "忏悔实录";
                    break;
                case "jsjy":
                    leave_type.Text = "警示教育";
                    break;
            }

            pagetype = HttpContext.Current.Request.QueryString["pagetype"];
            Image1Link.HRef = Image1Link.HRef + "?user=" + HttpUtility.UrlDecode(HttpContext.Current.Request.Cookies["supervision_UserId"].Value) + "&pagetype=" + pagetype;
            title_name.Text = "搜索贴子";
            // Only on first load is the list bound from t_luntan_leave_type, with type_name as
            // both text and value. The bind call here shows nothing because the keyword box starts
            // empty.
            if (!IsPostBack)
            {
                string sql = "select * from t_luntan_leave_type";
                DataSet ds = new DataSet();
                db.LoadDataSet(sql, ds, "t_luntan_leave_type");
                leave_type.DataSource = ds.Tables[0].DefaultView;
                leave_type.DataTextField = "type_name";
                leave_type.DataValueField = "type_name";
                leave_type.DataBind();
                bind();
            }
            leave_type.Enabled = false;
            db.Dispose();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void bind()
        {
            // An empty keyword skips the query entirely and leaves the grid as it was.
            if (leave_name.Text != "")
            {
                // Translates the category name into its numeric typeid, 0 through 5, in the same
                // order as the pagetype switch.
                string typeid = null;
                if (leave_type.Text == "办案体会")
                {
                    typeid = "0";
                }
                if (leave_type.Text == "案管分析")
                {
                    typeid = "1";
                }
                if (leave_type.Text == "案件总结")
                {
                    typeid = "2";
                }
                if (leave_type.Text == "案件剖析")
                {
                    typeid = "3";
                }
                if (leave_type.Text == "忏悔实录")
                {
                    typeid = "4";
                }
                if (leave_type.Text == "警示教育")
                {
                    typeid = "5";
                }
                // Single quotes in pagetype and the keyword are doubled, so O'Neil becomes like
                // '%O''Neil%'. pagetype is also returned as a constant pagetype column on every
                // row.
                string sql = "select lid,leave_word_name,author,leave_time,typeid,hits,top,jh,name,unit,post,leave_word_content,'" + SqlEscape(pagetype) + "'as pagetype from t_luntan_leave_word where leave_word_name like '%" + SqlEscape(leave_name.Text) + "%' and typeid =" + typeid;
                DataSet ds = new DataSet();
                db.LoadDataSet(sql, ds, "t_luntan_leave_word");
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
                if (GridView1.Rows.Count == 0)
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "", "alert('关于该关键字的主题不存在!');", true);
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            bind();
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging reruns bind, which binds the unsorted table, so a sort applied earlier is not
            // kept on the new page.
            GridView1.PageIndex = e.NewPageIndex;
            bind();
        }

        /// <summary>
        /// 排序方向
        /// </summary>
        public SortDirection GridViewSortDirection
        {
            // The direction defaults to Ascending the first time and lives in view state, so it
            // survives postbacks. One direction is shared by every column.
            get
            {
                if (ViewState["sortDirection"] == null)
                    ViewState["sortDirection"] = SortDirection.Ascending;
                return (SortDirection)ViewState["sortDirection"];
            }
            set
            {
                ViewState["sortDirection"] = value;
            }
        }

        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string sortExpression = e.SortExpression;
            // Flips the stored direction before sorting, so the first click on any column sorts
            // descending and the next click sorts ascending.
            if (GridViewSortDirection == SortDirection.Ascending)
            {
                GridViewSortDirection = SortDirection.Descending;
                SortGridView(sortExpression, "DESC");
            }
            else
            {
                GridViewSortDirection = SortDirection.Ascending;
                SortGridView(sortExpression, "ASC");
            }
        }

        /// <summary>
        /// Repeats bind's query, then sorts in memory through a DataView using the column's sort
        /// expression and ASC or DESC.
        /// </summary>
        private void SortGridView(string sortExpression, string direction)
        {
            if (leave_name.Text != "")
            {
                string typeid = null;
                if (leave_type.Text == "办案体会")
                {
                    typeid = "0";
                }
                if (leave_type.Text == "案管分析")
                {
                    typeid = "1";
                }
                if (leave_type.Text == "案件总结")
                {
                    typeid = "2";
                }
                if (leave_type.Text == "案件剖析")
                {
                    typeid = "3";
                }
                if (leave_type.Text == "忏悔实录")
                {
                    typeid = "4";
                }
                if (leave_type.Text == "警示教育")
                {
                    typeid = "5";
                }
                string sql = "select lid,leave_word_name,author,leave_time,typeid,hits,top,jh,name,unit,post,leave_word_content,'" + SqlEscape(pagetype) + "'as pagetype from t_luntan_leave_word where leave_word_name like '%" + SqlEscape(leave_name.Text) + "%' and typeid =" + typeid;
                DataSet ds = new DataSet();
                db.LoadDataSet(sql, ds, "t_luntan_leave_word");
                DataTable dt = ds.Tables[0];
                DataView dv = new DataView(dt);
                dv.Sort = sortExpression + " " + direction;
                GridView1.DataSource = dv;
                GridView1.DataBind();
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside SQL string literals. Null passes through
        /// and becomes an empty string when concatenated.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
