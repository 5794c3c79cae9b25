/*
 * Lets an operator add or edit an extension user for the company held in the session, and answers
 * client-side checks on whether values are free. Page_Load reads the "abc" query value into
 * HiddenField1. Any value other than "0" or empty selects edit mode, which loads one record and
 * fills the form. Otherwise the page is in add mode and the form is cleared. BtnOk_Click sends the
 * trimmed fields, with an MD5 password hash, to Fax_Extension_Register as a Hashtable.
 * btnModify_Click builds an Extension_ViewInf keyed by HiddenField1 and calls
 * Update_Extension_View. Three Ajax methods report whether an extension, account or email is still
 * available.
 */
using System;
using System.Data;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Web.Security;
using System.Collections;
using System.Data.SqlClient;

using Common;

public class Extension_Extension : BasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected TextBox txtExtension;
    protected Button btnCheckExtension;
    protected TextBox txtUserAccountNo;
    protected Button btnCheckUserAccount;
    protected TextBox txtUserPassword;
    protected TextBox txtRepeatUserPassword;
    protected TextBox txtUserName;
    protected DropDownList selSex;
    protected TextBox txtIdentityCard;
    protected TextBox txtPostCode;
    protected TextBox txtEmail;
    protected LinkButton LinkBtnEmail;
    protected TextBox txtHomePhone;
    protected TextBox txtMobile;
    protected TextBox txtJobPhone;
    protected TextBox txtFax;
    protected TextBox txtAddress;
    protected TextBox tbxRemark;
    protected HiddenField HiddenField1;
    protected HiddenField hdAccountID;
    protected HiddenField hdPassWord;
    protected HiddenField hdEmail;
    protected Label lblError;
    protected Button BtnOk;
    protected Button btnModify;
    protected Button btnClose;
   
    /// <summary>
    /// Shared business object used by Page_Load, btnModify_Click and the Ajax checks; BtnOk_Click
    /// creates its own instance instead.
    /// </summary>
    private Fax.BLL.ExtensionUser extensionUser = new Fax.BLL.ExtensionUser();
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so client script can reach the
        // AjaxMethod-marked methods of this type.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Extension_Extension));
        if (!IsPostBack)
        {
            // HiddenField1 stores this value so btnModify_Click can read the record key on
            // postback.
            string abc = Request.QueryString["abc"].ToString();
            HiddenField1.Value = abc;
            // Any other value must parse as an Int32 at the GetExtensionModel call, or
            // Convert.ToInt32 throws.
            if (abc != "0" && abc != "")
            {
                // Edit mode hides the availability checks and the add button, so only modify can
                // submit.
                btnCheckExtension.Visible = false;
                btnCheckUserAccount.Visible = false;
                BtnOk.Visible = false;
                btnModify.Visible = true;
                // The lookup is scoped by the company id from the session, so a key from another
                // company finds no row.
                DataSet temp_ds = extensionUser.GetExtensionModel(Convert.ToInt32(abc), SessionInfo.getCompID());
                if (temp_ds.Tables[0].Rows.Count > 0)
                {
                    // Columns are read by position, so this mapping depends on the column order
                    // the query returns; reordering them silently swaps fields.
                    string temp_Extension = temp_ds.Tables[0].Rows[0][0].ToString();
                    string temp_UserAccountNo = temp_ds.Tables[0].Rows[0][1].ToString();
                    string temp_UserName = temp_ds.Tables[0].Rows[0][2].ToString();
                    string temp_UserPassword = temp_ds.Tables[0].Rows[0][3].ToString();
                    // Keeps the stored password value so btnModify_Click can send it back
                    // unchanged when the password box is left blank.
                    this.hdPassWord.Value = temp_ds.Tables[0].Rows[0][3].ToString();
                    string temp_IdentityCard = temp_ds.Tables[0].Rows[0][4].ToString();
                    string temp_Address = temp_ds.Tables[0].Rows[0][5].ToString();
                    string temp_PostCode = temp_ds.Tables[0].Rows[0][6].ToString();
                    string temp_Mobile = temp_ds.Tables[0].Rows[0][7].ToString();
                    string temp_HomePhone = temp_ds.Tables[0].Rows[0][8].ToString();
                    string temp_JobPhone = temp_ds.Tables[0].Rows[0][9].ToString();
                    string temp_Sex = temp_ds.Tables[0].Rows[0][10].ToString();
                    string temp_Fax = temp_ds.Tables[0].Rows[0][11].ToString();
                    string temp_Email = temp_ds.Tables[0].Rows[0][12].ToString();
                    string temp_Remark = temp_ds.Tables[0].Rows[0][13].ToString();

                    this.txtExtension.Text = temp_Extension;
                    this.txtUserAccountNo.Text = temp_UserAccountNo;
                    // Extension and account are locked in edit mode; btnModify_Click sends the
                    // extension text but never the account.
                    txtUserAccountNo.Enabled = false;
                    txtExtension.Enabled = false;
                    this.txtUserPassword.Text = temp_UserPassword;
                    this.txtRepeatUserPassword.Text = temp_UserPassword;
                    this.txtUserName.Text = temp_UserName;

                    // Only "2" selects the second item; any other value, for example "1", leaves
                    // the dropdown's default selection.
                    if (temp_Sex == "2")
                    {
                        this.selSex.Items[1].Selected = true;
                    }
                    this.txtIdentityCard.Text = temp_IdentityCard;
                    txtEmail.Text = temp_Email;
                    // Keeps the loaded address beside the editable one, so the original email
                    // stays available after the user edits the field.
                    hdEmail.Value = temp_Email;
                    this.txtPostCode.Text = temp_PostCode;
                    this.txtHomePhone.Text = temp_HomePhone;
                    this.txtMobile.Text = temp_Mobile;
                    this.txtJobPhone.Text = temp_JobPhone;
                    this.txtFax.Text = temp_Fax;
                    this.txtAddress.Text = temp_Address;
                    this.tbxRemark.Text = temp_Remark;

                }
                else
                {
                    // No row found: the fields are re-enabled, but add stays hidden and modify
                    // stays visible from the settings above.
                    txtUserAccountNo.Enabled = true;
                    txtExtension.Enabled = true;
                }
            }
            else
            {
                txtUserAccountNo.Enabled = true;
                txtExtension.Enabled = true;
                BtnOk.Visible = true;
                btnModify.Visible = false;
                this.txtExtension.Text = "";
                this.txtUserAccountNo.Text = "";
                this.txtUserPassword.Text = "";
                this.txtUserName.Text = "";
                // Add mode resets sex to the first item.
                this.selSex.Items[0].Selected = true;
                this.txtIdentityCard.Text = "";
                txtEmail.Text = "";
                this.txtPostCode.Text = "";
                this.txtHomePhone.Text = "";
                this.txtMobile.Text = "";
                this.txtJobPhone.Text = "";
                this.txtFax.Text = "";
                this.txtAddress.Text = "";
                this.tbxRemark.Text = "";
            }
        }
    }

    protected void BtnOk_Click(object sender, EventArgs e)
    {
        ///增加新的分机信息
        int inputOperatorID = SessionInfo.getSeqNoE();
        int compID = SessionInfo.getCompID();

        string extension = txtExtension.Text.Trim();
        string userAccount = txtUserAccountNo.Text.Trim();
        // The password is trimmed, then hashed with MD5 into a hex string; an empty password is
        // hashed as well.
        string userPassword = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(txtUserPassword.Text.Trim(), "md5");
        string userName = txtUserName.Text.Trim();
        // The selected item's value must be an integer or Convert throws.
        int sex = Convert.ToInt32(this.selSex.SelectedItem.Value);
        string identityCard = txtIdentityCard.Text.Trim();
        string email = txtEmail.Text.Trim();
        string postCode = txtPostCode.Text.Trim();
        string homePhone = txtHomePhone.Text.Trim();
        string mobile = txtMobile.Text.Trim();
        string jobPhone = txtJobPhone.Text.Trim();
        string address = txtAddress.Text.Trim();
        string fax = txtFax.Text.Trim();
        string remark = tbxRemark.Text.Trim();
        Hashtable pms = new Hashtable();
        // Keys must match the names Fax_Extension_Register expects; OptSeqNo is the operator id
        // from the session.
        pms.Add("OptSeqNo", inputOperatorID);
        pms.Add("CompID", compID);
        pms.Add("Extension", extension);
        pms.Add("UserAccount", userAccount);
        pms.Add("UserPassword", userPassword);
        pms.Add("LinkMan", userName);
        pms.Add("Sex", sex);
        pms.Add("IdCardNo", identityCard);
        pms.Add("Email", email);
        pms.Add("PostCode", postCode);
        pms.Add("HomePhone", homePhone);
        pms.Add("Mobile", mobile);
        pms.Add("JobPhone", jobPhone);
        pms.Add("Address", address);
        pms.Add("Fax", fax);
        pms.Add("Remark", remark);
        int retCode = 0;
        string strErr = "";
        Fax.BLL.ExtensionUser extensionUser = new Fax.BLL.ExtensionUser();
        extensionUser.Fax_Extension_Register(pms, out retCode, out strErr);
        // Only retCode 1 counts as success; any other code logs strErr and leaves the window open.
        if (retCode == 1)
        {
            // Sets returnValue to 1 and closes the window, so the opener can tell that the add
            // succeeded.
            this.ClientScript.RegisterStartupScript(this.GetType(), "add", "<script>window.alert('增加分机成功！');window.returnValue=1;window.close();</script>");
        }
        else
        {
            log.Error(strErr);
            this.ClientScript.RegisterStartupScript(this.GetType(), "add", "<script>window.alert('增加分机失败！');</script>");
        }
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        ///修改分机资料信息
        int seqNo = 0;
        Fax.Model.Extension_ViewInf model = new Fax.Model.Extension_ViewInf();
        if (HiddenField1.Value != "")
        {
            // An empty HiddenField1 leaves seqNo at 0.
            seqNo = Convert.ToInt32(HiddenField1.Value);
        }
        model.SeqNo = seqNo;
        // Unlike the add path, text fields here are not trimmed.
        model.Extension = this.txtExtension.Text;

        model.UserName = txtUserName.Text;

        // A blank box keeps the hash saved in hdPassWord; any non-blank text is trimmed and hashed
        // as a new password.
        if (this.txtUserPassword.Text.Trim() != "")
        {
            model.UserPassword = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(this.txtUserPassword.Text.Trim(), "md5");
        }
        else
        {
            model.UserPassword = this.hdPassWord.Value;
        }
        model.IdentityCard = txtIdentityCard.Text;
        model.Address = txtAddress.Text;
        model.PostCode = txtPostCode.Text;
        model.Mobile = txtMobile.Text;
        model.HomePhone = txtHomePhone.Text;
        model.JobPhone = txtJobPhone.Text;
        // SelectedValue must parse as an integer.
        model.Sex = Convert.ToInt32(selSex.SelectedValue);
        model.Fax = txtFax.Text;
        model.Email = txtEmail.Text;
        model.Remark = tbxRemark.Text;
        // Only 1 counts as success; on failure the window still closes, with returnValue 0.
        int result = extensionUser.Update_Extension_View(model, SessionInfo.getCompID());
        if (result == 1)
        {
            this.ClientScript.RegisterStartupScript(this.GetType(), "modify", "<script>window.alert('修改分机资料成功！');window.returnValue=1;window.close();</script>");
        }
        else
        {
            // Both outcomes register the same key "modify", but only one branch runs per click.
            this.ClientScript.RegisterStartupScript(this.GetType(), "modify", "<script>window.alert('修改分机资料失败！');window.returnValue=0;window.close();</script>");
        }
    }
    [AjaxPro.AjaxMethod(AjaxPro.HttpSessionStateRequirement.Read)]
    public bool btnCheckExtension_Click(string Extension)
    {
        // The session's line number scopes the extension lookup.
        string lineNum = SessionInfo.getLineNum();
        int result = extensionUser.Get_Fax_UserFaxNumber_Exists(lineNum, Extension);
        // A count of one or more means the extension is taken, so false; 0 returns true, meaning
        // available.
        if (result >= 1)
            return false;
        else
            return true;
    }
    [AjaxPro.AjaxMethod(AjaxPro.HttpSessionStateRequirement.Read)]
    public bool btnCheckUserAccount_Click(string UserAccount)
    {
        // The account lookup gets only the account text, with no company or line scope.
        int result = extensionUser.Get_IB_SerUser_Exists(UserAccount);
        if (result >= 1)
            return false;
        else
            return true;
    }
    [AjaxPro.AjaxMethod(AjaxPro.HttpSessionStateRequirement.Read)]
    public bool LinkBtnEmail_Click(string newEmail, string oldEmail)
    {
        // Only 1 means a repeat was found, so false; any other number, including the 0 returned
        // for an unchanged or empty email, gives true.
        int number = GetEmailState(newEmail, oldEmail);
        if (number == 1)
            return false;
        else
            return true;
    }

    /// <summary>
    /// 邮箱存在状态  是否可用
    /// </summary>
    /// <returns></returns>
    [AjaxPro.AjaxMethod(AjaxPro.HttpSessionStateRequirement.Read)]
    private int GetEmailState(string newEmail, string oldEmail)
    {
        // Reports through number, which stays 0 unless FaxUserInfoEmailRepeat sets it.
        Fax.BLL.UserParameter_SetBl mer_UserParameter = new Fax.BLL.UserParameter_SetBl();
        Fax.Model.Fax_UserInfoInf mod = new Fax.Model.Fax_UserInfoInf();
        int number = 0;
        // Empty or unchanged emails skip the lookup, so they count as available and the record's
        // own address is not flagged as a repeat.
        if (newEmail != "")
        {
            if (oldEmail != newEmail)
            {
                mod.Email = newEmail;
                mer_UserParameter.FaxUserInfoEmailRepeat(mod, out number);
            }
        }
        return number;
    }
}
