/*
 * Serves a forum member's profile page, backed by an Access database, where the member can view
 * and edit their details and change their password. Page_Load opens one OleDb connection per
 * request and Page_Unload closes it, so every handler uses that shared open connection. On the
 * first load, bind fills the avatar list from an image folder and fills the profile fields for the
 * user stored in Session["user_name"]. Choosing an avatar saves the file name in Session["img"],
 * and Button1_Click reads it back when saving.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.IO;
using System.Text.RegularExpressions;
using Supervision.Common;

namespace WebApp.OutWeb.ZJ_Forum
{
public partial class msg_user : System.Web.UI.Page
{
    /// <summary>
    /// Opened in Page_Load and closed in Page_Unload, so it is only usable while the current
    /// request is running.
    /// </summary>
    private OleDbConnection con;

    /// <summary>
    /// Passes "1990/5/12", and also any text that contains such a date between word boundaries;
    /// month and day ranges are not checked, so "2000/99/99" passes too.
    /// </summary>
    public bool birthday_date(string input)
    {
        return Regex.IsMatch(input, @"\b(?<year>\d{4,4})/(?<month>\d{1,2})/(?<day>\d{1,2})\b");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Server.MapPath resolves the .mdb path relative to this page's folder.
        string strConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Server.MapPath("database/db.mdb");
        con = new OleDbConnection(strConnection);
        con.Open();

        // On postbacks the fields keep the user's edits instead of being reloaded from the
        // database.
        if (!IsPostBack)
        {
            bind();
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (con != null)
        {
            con.Close();
        }
    }

    public void bind()
    {
        // Without a logged-in user name the page redirects with type=4 and fills nothing.
        if (Session["user_name"] == null)
        {
            Response.Redirect("msg.aspx?type=4");
        }
        else
        {
            DataTable dt_ddl = new DataTable();
            dt_ddl.Columns.Add(new DataColumn("Name", typeof(string)));
            string rootPath = Server.MapPath("images/head_images");
            DirectoryInfo rootDir = new DirectoryInfo(rootPath);
            // Adds one list entry for every file in head_images, whatever its type.
            foreach (FileInfo f in rootDir.GetFiles())
            {
                DataRow dr = dt_ddl.NewRow();
                dr[0] = f;
                dt_ddl.Rows.Add(dr);
            }
            DropDownList1.DataSource = dt_ddl;
            DropDownList1.DataTextField = "Name";   //设置显示
            DropDownList1.DataBind();

            title.Text = "会员资料查询与修改";
            Label1.Text = Session["user_name"].ToString();

            // Loads every matching leave_word row only to count them; the row count becomes the
            // number shown in leave_nb.
            string check_count = "select * from [leave_word] where [author] = ?";
            OleDbDataAdapter sda = new OleDbDataAdapter(check_count, con);
            sda.SelectCommand.Parameters.AddWithValue("@author", Session["user_name"].ToString());
            DataSet das = new DataSet();
            sda.Fill(das);
            leave_nb.Text = Convert.ToString(das.Tables[0].Rows.Count);

            string sql = "select * from [user] where [user_name]=?";
            OleDbCommand com = new OleDbCommand(sql, con);
            com.Parameters.AddWithValue("@user_name", Session["user_name"].ToString());
            OleDbDataReader dr1 = com.ExecuteReader();
            // Reads only the first row for this user name into the labels and text boxes.
            dr1.Read();

            register_time.Text = dr1["register_time"].ToString();
            E_mail.Text = dr1["Email"].ToString();
            birthday.Text = dr1["birthday"].ToString();
            job.Text = dr1["job"].ToString();
            honor.Text = dr1["honor"].ToString();
            dr1.Close();
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string url;
        // Session["img"] is set only by DropDownList1_SelectedIndexChanged, so with no avatar
        // chosen this session the saved head_url is 01.gif.
        if (Session["img"] == null)
        {
            url = @"images\head_images\01.gif";
        }
        else
        {
            url = @"images\head_images\" + Session["img"];
        }
        string honor1 = honor.Text;
        // An empty honor is saved as the default title instead of a blank.
        if (honor.Text == "")
        {
            honor1 = "菜鸟上路";
        }

        /*修改密码*/
        string sql_update2 = "update [user] set [Pass_word] = ? where [user_name] = ? and [Pass_word] = ?";
        /*修改资料*/
        string sql_update = "update [user] set [head_url]=?, [honor]=?, [sex]=?, [birthday]=? where [user_name]=?";

        // Always runs, but old_ok is only used when a password field is filled in.
        string sql_check = "select * from [user] where [user_name] = ? and [Pass_word] = ?";
        OleDbCommand com_check = new OleDbCommand(sql_check, con);
        com_check.Parameters.AddWithValue("@user_name", Label1.Text);
        com_check.Parameters.AddWithValue("@Pass_word", old_ps.Text);
        OleDbDataReader dr_check = com_check.ExecuteReader();
        bool old_ok = dr_check.Read();
        dr_check.Close();

        //判断修改密码是否存在数据或有错误
        if (old_ps.Text != "" || Pass_word1.Text != "" || Pass_word2.Text != "")
        {
            // For example, old "abc", new "", confirm "x" shows this alert, and so does old "",
            // new "a", confirm "".
            if ((old_ps.Text != "" && Pass_word1.Text == "") || Pass_word2.Text == "")
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('请输入新密码!');", true);
                return;
            }
            if (!old_ok)
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('原始密码错误!');", true);
                return;
            }
            if (Pass_word1.Text != Pass_word2.Text)
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('两次输入密码不一致!');", true);
                return;
            }
            // Accepts lengths from 6 to 20 inclusive.
            if (Pass_word1.Text.Length < 6 || Pass_word1.Text.Length > 20)
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('新密码不得小于6位字符或大于20位字符!');", true);
                return;
            }
        }
        //判断完毕
        //判断修改资料是否存在数据
        if (old_ps.Text == "" && Pass_word1.Text == "" && Pass_word2.Text == "")
        {

            if (!birthday_date(birthday.Text))
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('请正确填写您的生日!');", true);
            }
            else
            {
                OleDbCommand com = new OleDbCommand(sql_update, con);
                com.Parameters.AddWithValue("@head_url", url);
                com.Parameters.AddWithValue("@honor", honor1);
                com.Parameters.AddWithValue("@sex", sex.Text);
                com.Parameters.AddWithValue("@birthday", birthday.Text);
                com.Parameters.AddWithValue("@user_name", Label1.Text);
                // Redirects only after the update runs; if the birthday is invalid, the alert is
                // shown and nothing is written.
                com.ExecuteNonQuery();
                Response.Redirect("msg.aspx?type=7");
            }
        }
        else
        {

            // This branch is reached only after the password checks above have passed.
            if (!birthday_date(birthday.Text))
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('请正确填写您的生日!');", true);
            }
            else
            {

                OleDbCommand com = new OleDbCommand(sql_update, con);
                com.Parameters.AddWithValue("@head_url", url);
                com.Parameters.AddWithValue("@honor", honor1);
                com.Parameters.AddWithValue("@sex", sex.Text);
                com.Parameters.AddWithValue("@birthday", birthday.Text);
                com.Parameters.AddWithValue("@user_name", Label1.Text);
                com.ExecuteNonQuery();
                // The WHERE clause repeats the old password, so the row changes only if it still
                // matches at the moment of the update.
                OleDbCommand com1 = new OleDbCommand(sql_update2, con);
                com1.Parameters.AddWithValue("@new_pass_word", Pass_word1.Text);
                com1.Parameters.AddWithValue("@user_name", Label1.Text);
                com1.Parameters.AddWithValue("@old_pass_word", old_ps.Text);
                com1.ExecuteNonQuery();
                // type=8 marks a save that included a password change, unlike type=7.
                Response.Redirect("msg.aspx?type=8");

            }
        }
        //判断完毕

    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // DataValueField is not set, so SelectedValue is the displayed file name.
        Session["img"] = DropDownList1.SelectedValue.ToString();
        // Shows a preview straight away; the choice is only saved when Button1 is clicked.
        Image1.ImageUrl =  @"images\head_images\" + Session["img"];
        Image1.Visible = true;
    }
}
}
