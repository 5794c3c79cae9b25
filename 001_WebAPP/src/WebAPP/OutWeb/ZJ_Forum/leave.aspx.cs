/*
 * Forum page for posting a new topic, or for replying to one when the type query value is present.
 * Page_Load checks the user-id cookie and the session, and presets the category from pagetype. In
 * reply mode it also reads the parent topic and locks its title. Button1_Click then writes either
 * a t_luntan_leave_word row or a t_luntan_restore row through db, and sends the browser back to
 * index.aspx.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Supervision.DataAccess; 
namespace WebApp.OutWeb.ZJ_Forum
{
	/// <summary>
	/// leave_book 的摘要说明。
	/// </summary>
	public partial class leave : System.Web.UI.Page
	{
        private DBFactory db = DBFactory.Local;
        private string str;
        private System.Data.OracleClient.OracleConnection conn;
        private DSTable d;
        /// <summary>
        /// Holds the DSTable whose table receives the new row in Button1_Click; each insert
        /// replaces it.
        /// </summary>
        public DSTable DataSource
        {
            get
            {
                return d;
            }

            set
            {
                d = value;
            }
        }

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // These settings ask browsers and proxies not to cache the page, so each visit reruns
            // Page_Load; the past ExpiresAbsolute and the zero Expires both mark it as already
            // stale.
            Response.Buffer = true;
            Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            // Response.Redirect ends the response here, so the cookie .Value reads below never run
            // when the cookie is missing.
            if (System.Web.HttpContext.Current.Request.Cookies["supervision_UserId"] == null)
            {
                Response.Redirect("msg.aspx?type=10");
            }
            if (System.Web.HttpContext.Current.Request.QueryString["pagetype"] != null)
            {
                // Setting DropDownList1.Text selects the item whose value equals the label. On
                // first load the items are not bound yet, so the value is held until DataBind
                // below and must then match a type_name. An unknown pagetype leaves the selection
                // alone.
                switch (System.Web.HttpContext.Current.Request.QueryString["pagetype"])
                {
                    case "bath":
                        this.DropDownList1.Text = "办案体会";
                        DropDownList1.Text = "办案体会";
                        break;
                    case "agfx":
                        this.DropDownList1.Text = "案管分析";
                        break;
                    case "ajzj":
                        this.DropDownList1.Text = "案件总结";
                        break;
                    case "ajpx":
                        this.DropDownList1.Text = "案件剖析";
                        break;
                    case "chsl":
                        this.DropDownList1.Text = "忏悔实录";
                        break;
                    case "jsjy":
                        this.DropDownList1.Text = "警示教育";
                        break;
                }
            }
            string pagetype = System.Web.HttpContext.Current.Request.QueryString["pagetype"];
            System.Web.UI.HtmlControls.HtmlGenericControl NewControl = new HtmlGenericControl("a");
            NewControl.ID = "NewControl";
            Image1Link.HRef = Image1Link.HRef + "?pagetype=" + pagetype;

            HyperLink1.NavigateUrl = "index.aspx?user=" + System.Web.HttpUtility.UrlDecode(System.Web.HttpContext.Current.Request.Cookies["supervision_UserId"].Value.ToString()+"&pagetype="+System.Web.HttpUtility.UrlDecode(pagetype));
            // TextBox1 is prefilled with the decoded supervision_UserName cookie, which must exist
            // or .Value throws.
            TextBox1.Text = System.Web.HttpUtility.UrlDecode(System.Web.HttpContext.Current.Request.Cookies["supervision_UserName"].Value.ToString());

            // button_insert runs in the browser first; if it returns false, the click does not
            // post back.
            Button1.Attributes.Add("onclick", "return button_insert()");

            if (Request.QueryString["type"] == null)
            {
                title_name.Text = "发表主题";
                title_name1.Text = "发 表 主 题";
            }
            if (Request.QueryString["type"] != null)
            {
                // The trip through Int64 keeps only a numeric id in the SQL: "12" stays "12",
                // while a non-numeric value throws FormatException and an out-of-range one throws
                // OverflowException, before any query runs.
                string id = System.Convert.ToInt64(Request.QueryString["type"].ToString()).ToString();
                // Doubling each single quote keeps pagetype inside its SQL string literal; for
                // example a'b becomes 'a''b'.
                string safePagetype = (pagetype ?? "").Replace("'", "''");
                string a1 = " select leave_word_name,author,leave_time,leave_word_content,'"+safePagetype+"' from t_luntan_leave_word where lid=" + id;
                System.Data.IDataReader edr1 = db.ExecuteReader(a1);

                // The result of Read is not tested, so a topic with this lid must exist; otherwise
                // the column reads below throw.
                edr1.Read();
                leave_name.ReadOnly = true;
                leave_name.CssClass = "input_jy";
                title_name.Text = "回复主题:";
                l_name.Text = edr1["leave_word_name"].ToString();
                title_name1.Text = "回 复 主 题";
                Label1.Visible = false;
                DropDownList1.Visible = false;
                leave_name.Text = edr1["leave_word_name"].ToString();
            }

            // The session check runs after the reply query. db is disposed before Redirect because
            // Redirect ends the response.
            if (Session["user_name"] == null)
            {
                db.Dispose();
                Response.Redirect("msg.aspx?type=4");
            }
            else
            {
                // Categories are bound only on the first request; on postback the list items come
                // back from view state, and so does the preset selection.
                if (!IsPostBack)
                {
                    string sql = "select * from t_luntan_leave_type";
                    System.Data.DataSet ds = new DataSet();
                    db.LoadDataSet(sql, ds, "t_luntan_leave_type");
                    // Text and value are both type_name, so DropDownList1.Text is the category
                    // name that Button1_Click maps to a style code.
                    DropDownList1.DataSource = ds.Tables[0].DefaultView;
                    DropDownList1.DataTextField = "type_name";
                    DropDownList1.DataValueField = "type_name";
                    DropDownList1.DataBind();
                }
                // Disabling the list keeps the user from changing the category chosen from
                // pagetype.
                DropDownList1.Enabled = false;
                db.Dispose();
            }
		}

        protected void Button1_Click(object sender, System.EventArgs e)
        {
            
                // Length counts UTF-16 characters: 65000 passes and 65001 is rejected with a
                // browser alert. The content field must be posted, or Length throws.
                if (Request.Form["content"].Length > 65000)
                {
                    Response.Write("<script language='javascript'>alert('输入的内容请勿超过2万字！当前字数为" + Request.Form["content"].Length + "。');</script>");
                    return;
                }
                else
                {
                    string title = leave_name.Text;
                    string content = Request.Form["content"];
                    string username = Session["user_name"].ToString();
                    // Formatting here and parsing with Convert.ToDateTime below gives the current
                    // time without its fractional seconds; the parse follows the server culture.
                    string time = System.DateTime.Now.ToString("yyyy-MM-dd") + " " + System.DateTime.Now.ToString("H:mm:ss");
                    string leave_word_name = TextBox1.Text;
                    string leave_post = TextBox2.Text;
                    string leave_unit = TextBox3.Text;
                    if (Request.QueryString["type"] == null)
                    {
                        string style = null;
                        // The six category names map to typeid codes "0" to "5"; any other text
                        // leaves style null.
                        if (DropDownList1.Text == "办案体会")
                        {
                            style = "0";
                        }
                        if (DropDownList1.Text == "案管分析")
                        {
                            style = "1";
                        }
                        if (DropDownList1.Text == "案件总结")
                        {
                            style = "2";
                        }
                        if (DropDownList1.Text == "案件剖析")
                        {
                            style = "3";
                        }
                        if (DropDownList1.Text == "忏悔实录")
                        {
                            style = "4";
                        }
                        if (DropDownList1.Text == "警示教育")
                        {
                            style = "5";
                        }
                        // The new topic's key comes from the SEQ_LUNTAN_LW_ID sequence and must
                        // fit in an int.
                        int lid = System.Convert.ToInt32(db.GetSequence("SEQ_LUNTAN_LW_ID"));
                        this.DataSource = new DSTable();

                        DataRow dr = this.DataSource.Tables["t_luntan_leave_word"].NewRow();
                        dr["lid"] = lid;
                        dr["leave_word_name"] = title;
                        dr["author"] = username;
                        dr["leave_time"] = System.Convert.ToDateTime(time);
                        dr["typeid"] = style;
                        dr["hits"] = 0;
                        dr["top"] = "0";
                        dr["jh"] = "0";
                        dr["name"] = leave_word_name;
                        dr["unit"] = leave_unit;
                        dr["post"] = leave_post;
                        dr["leave_word_content"] = content;
                        this.DataSource.Tables["t_luntan_leave_word"].Rows.Add(dr);
                        db.UpdateDataSet(this.DataSource, "t_luntan_leave_word");
                        // pagetype is URL-encoded and then JavaScript-escaped, so it stays inside
                        // the single-quoted location string of the script that returns to
                        // index.aspx.
                        Response.Write("<script>window.location.href = 'index.aspx?user=" + System.Web.HttpUtility.UrlDecode(Request.Cookies["supervision_UserId"].Value.ToString()) + "&pagetype=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request.QueryString["pagetype"] ?? "")) + "';</script>");
                    }
                    else
                    {
                        int rid = System.Convert.ToInt32(db.GetSequence("SEQ_LUNTAN_RID"));
                        this.DataSource = new DSTable();
                        DataRow dr = this.DataSource.Tables["t_luntan_restore"].NewRow();
                        dr["rid"] = rid;
                        // leave_word_id takes the raw type value; Page_Load already ran
                        // Convert.ToInt64 on it in the same request, so a non-numeric value never
                        // gets this far.
                        dr["leave_word_id"] = Request.QueryString["type"];
                        dr["restore_content"] = content;
                        dr["restore_time"] = System.Convert.ToDateTime(time);
                        dr["restore_user"] = username;
                        dr["restore_name"] = leave_word_name;
                        dr["unit"] = leave_unit;
                        dr["post"] = leave_post;
                        this.DataSource.Tables["t_luntan_restore"].Rows.Add(dr);
                        db.UpdateDataSet(this.DataSource, "t_luntan_restore");
                        Response.Write("<script>window.location.href = 'index.aspx?user=" + System.Web.HttpUtility.UrlDecode(Request.Cookies["supervision_UserId"].Value.ToString()) + "&pagetype=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request.QueryString["pagetype"] ?? "")) + "';</script>");
                    }
                }
        }

 
    }
}
