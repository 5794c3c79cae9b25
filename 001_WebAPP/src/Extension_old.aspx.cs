/*
 * Creates or edits a fax extension user for the company held in session. Page_Load reads the abc
 * query value: "0" or empty sets up a blank add form, and any other value is a record id whose row
 * fills the form and locks the extension and account fields. BtnOk_Click builds a set of model
 * objects, many copied from the company's own records, puts them into one Hashtable under fixed
 * keys and passes it to Fax_ClientInsert. btnModify_Click sends the edited fields to
 * Update_Extension_View. Three AjaxPro methods let client script check whether an extension,
 * account name or email is already taken, each returning true when the value is free.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxPro;
using Fax.Model;
using Fax.BLL;
using Tool;

public partial class Extension_Extension_old : BasePage
{
    /// <summary>
    /// One business-layer object per page instance, shared by the load, click and Ajax handlers for
    /// every lookup, insert and update.
    /// </summary>
    ExtensionUser extensionUser = new ExtensionUser();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the type named Extension_Extension with AjaxPro so client script gets proxies
        // for its [AjaxMethod] members; it runs on every request, postbacks included.
        Utility.RegisterTypeForAjax(typeof(Extension_Extension));

        if (!IsPostBack)
        {


            // abc carries the mode. "0" or empty means add, and any other value is the record id
            // to edit. It is copied to HiddenField1 because btnModify_Click reads the id from
            // there on postback.
            string abc = Request.QueryString["abc"].ToString();
            HiddenField1.Value = abc;
            // Edit mode: the existence-check buttons and the add button are hidden so only the
            // modify button can submit.
            if (abc != "0" && abc != "")
            {
                btnCheckExtension.Visible = false;
                btnCheckUserAccount.Visible = false;
                BtnOk.Visible = false;
                btnModify.Visible = true;
                // The row is read by column position, so columns 0 to 13 must come back in the
                // order used below: extension, account, name, password, identity card, address,
                // post code, mobile, home phone, job phone, sex, fax, email, remark.
                DataSet ds = extensionUser.GetExtensionModel(Convert.ToInt32(abc), SessionInfo.getCompID());
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string Extension = ds.Tables[0].Rows[0][0].ToString();
                    string UserAccount = ds.Tables[0].Rows[0][1].ToString();
                    string UserName = ds.Tables[0].Rows[0][2].ToString();
                    string UserPassword = ds.Tables[0].Rows[0][3].ToString();
                    // The stored password value is kept in a hidden field so btnModify_Click can
                    // send it back unchanged when the password box is left blank.
                    hdPassWord.Value = ds.Tables[0].Rows[0][3].ToString();
                    string IdentityCard = ds.Tables[0].Rows[0][4].ToString();
                    string Address = ds.Tables[0].Rows[0][5].ToString();
                    string PostCode = ds.Tables[0].Rows[0][6].ToString();
                    string Mobile = ds.Tables[0].Rows[0][7].ToString();
                    string HomePhone = ds.Tables[0].Rows[0][8].ToString();
                    string JobPhone = ds.Tables[0].Rows[0][9].ToString();
                    string Sex = ds.Tables[0].Rows[0][10].ToString();
                    string Fax = ds.Tables[0].Rows[0][11].ToString();
                    string Email = ds.Tables[0].Rows[0][12].ToString();
                    string Remark = ds.Tables[0].Rows[0][13].ToString();
                    txtExtension.Text = Extension;
                    txtUserAccountNo.Text = UserAccount;
                    txtUserAccountNo.Enabled = false;
                    txtExtension.Enabled = false;
                    txtUserPassword.Text = UserPassword;
                    txtRepeatUserPassword.Text = UserPassword;
                    txtUserName.Text = UserName;
                    // Only the value "2" changes the selection, to the second list item; any other
                    // value leaves the list's default item selected.
                    if (Sex == "2")
                    {
                        selSex.Items[1].Selected = true;
                    }
                    txtIdentityCard.Text = IdentityCard;
                    txtEmail.Text = Email;
                    // The loaded email is also kept in a hidden field, apart from the editable
                    // box.
                    hdEmail.Value = Email;
                    txtPostCode.Text = PostCode;
                    txtHomePhone.Text = HomePhone;
                    txtMobile.Text = Mobile;
                    txtJobPhone.Text = JobPhone;
                    txtFax.Text = Fax;
                    txtAddress.Text = Address;
                    tbxRemark.Text = Remark;


                }
                else
                {
                    // No row for this id: the key fields are unlocked, but the form stays in edit
                    // mode with only the modify button visible.
                    txtUserAccountNo.Enabled = true;
                    txtExtension.Enabled = true;

                }
            }
            else
            {
                // Add mode: key fields are editable, only the add button shows, and every field is
                // cleared, with the first sex item selected.
                txtUserAccountNo.Enabled = true;
                txtExtension.Enabled = true;
                this.BtnOk.Visible = true;
                this.btnModify.Visible = false;
                txtExtension.Text = "";
                txtUserAccountNo.Text = "";
                txtUserPassword.Text = "";
                txtUserName.Text = "";
                selSex.Items[0].Selected = true;
                txtIdentityCard.Text = "";
                txtEmail.Text = "";
                txtPostCode.Text = "";
                txtHomePhone.Text = "";
                txtMobile.Text = "";
                txtJobPhone.Text = "";
                txtFax.Text = "";
                txtAddress.Text = "";
                tbxRemark.Text = "";

            }
        }
    }
    protected void BtnOk_Click(object sender, EventArgs e)
    {
        #region 增加


        // Every object below is added under a fixed string key, and Fax_ClientInsert receives only
        // this table, so the key names must stay exactly as written.
        Hashtable Hashmain = new Hashtable(); //主Hashtable将所有要插入数据可哈希表添加到此Hashtable中
        int SeqNo_People = SessionInfo.getSeqNoE();//操作人
        string Extension_InsideLines = SessionInfo.getLineNum(); //内线电话
        int CompID_InsideLines = SessionInfo.getCompID();//当前企业的序列号
        string AreaCode = SessionInfo.getAreacode();//地区
        DateTime dt = SessionInfo.getEnddate();//服务时间


        //新増分机
        string ExtensionNumber = txtExtension.Text.Trim();
        string UserAccount = txtUserAccountNo.Text.Trim();

        // The company's own system-user record is the template the new extension inherits its
        // account, application code, level, state and client type from.
        IB_SysUserInf _IB_SysUsernew_old = extensionUser.Get_IB_SysUser_Model(CompID_InsideLines);

        string iAppCode_old = _IB_SysUsernew_old.IAppCode.ToString();

        Agent.IntelModel.IB_SysUserInf _IB_SysUser = new Agent.IntelModel.IB_SysUserInf();
        _IB_SysUser.AccountID = _IB_SysUsernew_old.AccountID;  //分机用户继承当前企业的账户

        int i_account = _IB_SysUsernew_old.AccountID;
        _IB_SysUser.IAppCode = iAppCode_old;
        _IB_SysUser.ParentSeqNo = CompID_InsideLines;
        _IB_SysUser.SeqNo = _IB_SysUsernew_old.SeqNo;
        // The service path extends the company's path with the company id; a parent path "1-7" and
        // company id 12 give "1-7-12".
        _IB_SysUser.ServicePath = _IB_SysUsernew_old.ServicePath + "-" + CompID_InsideLines.ToString();
        _IB_SysUser.UserLevel = _IB_SysUsernew_old.UserLevel;
        _IB_SysUser.UserState = _IB_SysUsernew_old.UserState;
        _IB_SysUser.UserClass = 6;
        _IB_SysUser.CreateDate = DateTime.Now;
        _IB_SysUser.ModifyedDate = DateTime.Now;
        _IB_SysUser.ClientType = _IB_SysUsernew_old.ClientType;

        // A second system-user object is added later under "iB_SysUserInf4"; the numeric suffixes
        // keep the two keys apart.
        Hashmain.Add("iB_SysUserInf1", _IB_SysUser);

        Agent.IntelModel.IB_AccountInf _IB_AccountInf = new Agent.IntelModel.IB_AccountInf();
        _IB_AccountInf.SeqNo = 0;//增加用户，后面会赋值
        _IB_AccountInf.PayID = 0;
        _IB_AccountInf.State = 1;
        _IB_AccountInf.IsFreeze = 0;
        _IB_AccountInf.FreezeByModleID = 0;
        _IB_AccountInf.ModifyTime = DateTime.Now;
        _IB_AccountInf.Money = 0;
        _IB_AccountInf.OutMoney = 0;
        _IB_AccountInf.Balance = 0;
        _IB_AccountInf.DonatedBalance = 0;
        _IB_AccountInf.AddedBalance = 0;
        _IB_AccountInf.AddedDonatedBalance = 0;

        Hashmain.Add("iB_AccountInf", _IB_AccountInf);
        Agent.IntelModel.IB_AccountInfoInf _IB_AccountInfoInf = new Agent.IntelModel.IB_AccountInfoInf();

        _IB_AccountInfoInf.CreateDate = DateTime.Now;
        _IB_AccountInfoInf.AccountID = 0;//增加账户，后面会赋值
        _IB_AccountInfoInf.Deposit = 0;
        _IB_AccountInfoInf.BankID = 0;
        _IB_AccountInfoInf.BankAccount = "0";
        _IB_AccountInfoInf.CreditGradeID = 0;

        Hashmain.Add("iB_AccountInfoInf", _IB_AccountInfoInf);
        Agent.IntelModel.IB_SerUserInf _IB_SerUserInf = new Agent.IntelModel.IB_SerUserInf();

        _IB_SerUserInf.SeqNo = 0;
        _IB_SerUserInf.CompID = CompID_InsideLines;
        _IB_SerUserInf.RoleAdditional = "0";
        _IB_SerUserInf.RoleGroup = "0";
        _IB_SerUserInf.PasswordState = true;
        _IB_SerUserInf.CreatedTime = DateTime.Now;
        _IB_SerUserInf.LastModifyedTime = DateTime.Now;
        _IB_SerUserInf.LoginTime = DateTime.Now;
        _IB_SerUserInf.CreatedUserID = SeqNo_People;
        _IB_SerUserInf.LastModifyUserID = SeqNo_People;
        _IB_SerUserInf.State = 1;
        _IB_SerUserInf.IsLogin = 0;
        _IB_SerUserInf.UserAccount = txtUserAccountNo.Text.Trim();
        // The password is stored as its MD5 digest, which HashPasswordForStoringInConfigFile
        // returns as an uppercase hex string.
        _IB_SerUserInf.UserPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(txtUserPassword.Text.Trim(), "md5");
        _IB_SerUserInf.UserName = txtUserName.Text.Trim();

        Hashmain.Add("iB_SerUserInf", _IB_SerUserInf);

        Agent.IntelModel.IB_SerUserInfoInf _IB_SerUserInfoInf = new Agent.IntelModel.IB_SerUserInfoInf();

        _IB_SerUserInfoInf.SeqNo = 0;
        _IB_SerUserInfoInf.SerID = CompID_InsideLines;
        _IB_SerUserInfoInf.PostCode = txtPostCode.Text;
        _IB_SerUserInfoInf.Address = txtAddress.Text;
        _IB_SerUserInfoInf.IdentityCard = txtIdentityCard.Text.Trim();
        _IB_SerUserInfoInf.IdentityCardFile = "";
        _IB_SerUserInfoInf.Mobile = txtMobile.Text.Trim();
        _IB_SerUserInfoInf.HomePhone = txtHomePhone.Text.Trim();
        _IB_SerUserInfoInf.JobPhone = txtJobPhone.Text.Trim();
        // Sex comes from the selected list item's value, so every item value must parse as an
        // integer or Convert.ToInt32 throws.
        _IB_SerUserInfoInf.Sex = Convert.ToInt32(selSex.SelectedItem.Value);
        _IB_SerUserInfoInf.Fax = txtFax.Text.Trim();
        _IB_SerUserInfoInf.Birthday = DateTime.Now;
        _IB_SerUserInfoInf.Email = txtEmail.Text.Trim();
        _IB_SerUserInfoInf.Marriage = 0;
        _IB_SerUserInfoInf.Remark = tbxRemark.Text.Trim();
        _IB_SerUserInfoInf.Native = "0";
        _IB_SerUserInfoInf.InternalCode = "0";
        _IB_SerUserInfoInf.Education = 0;
        _IB_SerUserInfoInf.TechnicalPost = "0";
        _IB_SerUserInfoInf.AreaID = 0;

        Hashmain.Add("iB_SerUserInfoInf", _IB_SerUserInfoInf);

        Agent.IntelModel.IB_SysUserInf _IB_SysUserInf = new Agent.IntelModel.IB_SysUserInf();
        // The company's fax parameters decide which account this object and the fax parameter
        // object further down are charged to.
        Fax_ParameterInf _Fax_ParameterInfnew = extensionUser.get_Fax_Parameter_Model(CompID_InsideLines);

        // AccountFlag -2 gives account 0, -1 gives the company's own account, and any other value
        // is used as the account id itself; a flag of 1234 sets AccountID to 1234.
        int iFlagIBParam_new = _Fax_ParameterInfnew.AccountFlag;

        // This object carries the operator's sequence number from session, unlike the first
        // system-user object, which uses the company record's.
        _IB_SysUserInf.SeqNo = SeqNo_People;
        if (iFlagIBParam_new == -2)
        {
            _IB_SysUserInf.AccountID = 0;
        }
        else if (iFlagIBParam_new == -1)
        {
            _IB_SysUserInf.AccountID = i_account;
        }
        else
        {
            _IB_SysUserInf.AccountID = iFlagIBParam_new;
        }
        Hashmain.Add("iB_SysUserInf4", _IB_SysUserInf);

        Agent.IntelModel.IB_ServePermissionInf _IB_ServePermissionInf = new Agent.IntelModel.IB_ServePermissionInf();

        _IB_ServePermissionInf.SeqNo = 0;
        _IB_ServePermissionInf.SerFlag = 5;
        _IB_ServePermissionInf.BeginDate = DateTime.Now;
        _IB_ServePermissionInf.EndDate = dt;
        _IB_ServePermissionInf.State = 1;
        _IB_ServePermissionInf.ApplyDate = DateTime.Now;
        _IB_ServePermissionInf.LastModifyedTime = DateTime.Now;
        _IB_ServePermissionInf.LastModifyedUserID = SeqNo_People;

        Hashmain.Add("iB_ServePermissionInf", _IB_ServePermissionInf);
        Agent.IntelModel.IB_NumberPoolInf _IB_NumberPoolInf = new Agent.IntelModel.IB_NumberPoolInf();

        _IB_NumberPoolInf.State = 0; //话机正常状态
        _IB_NumberPoolInf.Dates = DateTime.Now;
        // The number-pool entry is for the company's inside line, the same line the new extension
        // number is attached to.
        _IB_NumberPoolInf.PhoneNo = Extension_InsideLines;
        Hashmain.Add("iB_NumberPoolInf", _IB_NumberPoolInf);
        Agent.IntelModel.Fax_UserInfoInf _Fax_UserInfoInf = new Agent.IntelModel.Fax_UserInfoInf();
        // The company's fax user record is loaded only so the new extension can take over its
        // priority.
        Agent.IntelModel.Fax_UserInfoInf _Fax_UserInfoInfnew = extensionUser.get_Fax_UserInfoInf_Model(CompID_InsideLines);

        _Fax_UserInfoInf.SeqNo = 0;  //增加企业时自动生成
        _Fax_UserInfoInf.SendVoice = "";
        _Fax_UserInfoInf.RecvVoice = "";
        _Fax_UserInfoInf.SellUName = "";
        string email = this.txtEmail.Text;
        _Fax_UserInfoInf.IsEmail = 5;
        string mobile = this.txtMobile.Text;
        _Fax_UserInfoInf.IsSms = 5;
        _Fax_UserInfoInf.Mobile = mobile;
        _Fax_UserInfoInf.Email = email;
        _Fax_UserInfoInf.ResendTimes = 0;
        _Fax_UserInfoInf.ResendDelay = 0;
        _Fax_UserInfoInf.Sender = "";
        _Fax_UserInfoInf.LocalCSID = "";
        _Fax_UserInfoInf.Priority = _Fax_UserInfoInfnew.Priority;  //优先级继承企业的
        _Fax_UserInfoInf.SenderCompany = "";
        _Fax_UserInfoInf.IsProbational = 0;
        _Fax_UserInfoInf.UserType = 4; //分机用户
        _Fax_UserInfoInf.State = 0; //用户状态
        _Fax_UserInfoInf.AppCode = iAppCode_old;


        Hashmain.Add("fax_UserInfoInf", _Fax_UserInfoInf);
        Agent.IntelModel.Fax_UserFaxNumberInf _Fax_UserFaxNumberInf = new Agent.IntelModel.Fax_UserFaxNumberInf();

        _Fax_UserFaxNumberInf.SeqNo = 0;
        _Fax_UserFaxNumberInf.Extension = this.txtExtension.Text.Trim();
        _Fax_UserFaxNumberInf.LineNum = Extension_InsideLines;//内线电话
        _Fax_UserFaxNumberInf.SerFlag = 5;
        _Fax_UserFaxNumberInf.AreaCode = AreaCode;
        // The length is stored next to the code; an area code of "010" gives 3.
        _Fax_UserFaxNumberInf.AreaCodeLen = AreaCode.Length;
        _Fax_UserFaxNumberInf.BeginDate = DateTime.Now;
        // The extension's service ends on the session end date, the same date used for the service
        // permission above.
        _Fax_UserFaxNumberInf.EndDate = dt;
        _Fax_UserFaxNumberInf.State = 1;


        Hashmain.Add("fax_UserFaxNumberInf", _Fax_UserFaxNumberInf);
        Agent.IntelModel.Fax_ParameterInf _Fax_ParameterInf = new Agent.IntelModel.Fax_ParameterInf();

        _Fax_ParameterInf.CompID = 0;
        _Fax_ParameterInf.MaxSubFaxNum = 0;
        _Fax_ParameterInf.ModifyedTime = DateTime.Now;
        _Fax_ParameterInf.BlackList = "";
        _Fax_ParameterInf.State = 1;

        // Same account mapping as for the system-user object above, so both records point to the
        // same account.
        if (iFlagIBParam_new == -2)
        {
            _Fax_ParameterInf.AccountFlag = 0;
        }
        else if (iFlagIBParam_new == -1)
        {
            _Fax_ParameterInf.AccountFlag = i_account;
        }
        else
        {
            _Fax_ParameterInf.AccountFlag = iFlagIBParam_new;
        }

        Hashmain.Add("fax_ParameterInf", _Fax_ParameterInf);
        Agent.IntelModel.IB_RentFeeInf _IB_RentFeeInfnew = new Agent.IntelModel.IB_RentFeeInf();

        // The company's rent fee record is copied field by field, including its SeqNo and PhoneNo.
        IB_RentFeeInf _IB_RentFeeInfold = extensionUser.Get_IB_RentFee_Model(CompID_InsideLines);

        _IB_RentFeeInfnew.CycleID = _IB_RentFeeInfold.CycleID;
        // Both fees go through ModelConfig.blance_ToDB_10000 and are cast to int, which drops any
        // fractional part.
        _IB_RentFeeInfnew.Fee = (int)ModelConfig.blance_ToDB_10000(_IB_RentFeeInfold.Fee);
        _IB_RentFeeInfnew.ModifyedTime = DateTime.Now;
        _IB_RentFeeInfnew.ModifyedUserID = _IB_RentFeeInfold.ModifyedUserID;
        _IB_RentFeeInfnew.Percents = _IB_RentFeeInfold.Percents;
        _IB_RentFeeInfnew.PhoneNo = _IB_RentFeeInfold.PhoneNo;
        _IB_RentFeeInfnew.SeqNo = _IB_RentFeeInfold.SeqNo;
        _IB_RentFeeInfnew.SerFlag = _IB_RentFeeInfold.SerFlag;
        _IB_RentFeeInfnew.StandardFee = (int)ModelConfig.blance_ToDB_10000(_IB_RentFeeInfold.StandardFee);
 
        Hashmain.Add("iB_RentFeeInf", _IB_RentFeeInfnew);
        IList<Agent.IntelModel.IB_SerFeeInf> lst = new List<Agent.IntelModel.IB_SerFeeInf>();

        Agent.IntelModel.IB_SerFeeInf _IB_SerFeeInf = new Agent.IntelModel.IB_SerFeeInf();
        // Fee records are read with service flag 5. This first one, fee type 1, keeps the fee type
        // stored on the company's record.
        IB_SerFeeInf _IB_SerFeeInfold = extensionUser.Get_IB_SerFee_Model(CompID_InsideLines, 5, 1);
        _IB_SerFeeInf.FeeType = _IB_SerFeeInfold.FeeType;
        _IB_SerFeeInf.ModifyedTime = DateTime.Now;
        _IB_SerFeeInf.ModifyedUserID = SeqNo_People;
        _IB_SerFeeInf.Percents = _IB_SerFeeInfold.Percents;
        _IB_SerFeeInf.RuleID = _IB_SerFeeInfold.RuleID;
        _IB_SerFeeInf.SeqNo = 0;
        _IB_SerFeeInf.SerFlag = _IB_SerFeeInfold.SerFlag;
        lst.Add(_IB_SerFeeInf);
        // Fee types requested by the loop: at k = 0 the call asks for type 2; at k = 1 and 2, 3+k
        // asks for 4 and 5. Each new record's FeeType is then taken from this array, so it matches
        // the type requested.
        int[] _ibOldFeeType = { 2, 4, 5 };
        for (int k = 0; k < 3; k++)
        {
            if (k == 0)
            {
                _IB_SerFeeInfold = extensionUser.Get_IB_SerFee_Model(CompID_InsideLines, 5, 2);
            }
            else
            {
                // k = 1 gives 3+1 = 4 and k = 2 gives 3+2 = 5, matching _ibOldFeeType[1] and
                // _ibOldFeeType[2].
                _IB_SerFeeInfold = extensionUser.Get_IB_SerFee_Model(CompID_InsideLines, 5, 3+k);
            }
            _IB_SerFeeInf = new Agent.IntelModel.IB_SerFeeInf();
            _IB_SerFeeInf.FeeType = _ibOldFeeType[k];
            _IB_SerFeeInf.ModifyedTime = DateTime.Now;
            _IB_SerFeeInf.ModifyedUserID = SeqNo_People;
            _IB_SerFeeInf.Percents = _IB_SerFeeInfold.Percents;
            _IB_SerFeeInf.RuleID = _IB_SerFeeInfold.RuleID;
            _IB_SerFeeInf.SeqNo = 0;
            _IB_SerFeeInf.SerFlag = _IB_SerFeeInfold.SerFlag;
            lst.Add(_IB_SerFeeInf);
        }

        // The second loop requests 31 + k for k = 0 to 3, that is 31, 32, 33 and 34, matching this
        // array entry for entry.
        int[] _ibOldFeeType2 = { 31, 32, 33, 34 };
        for (int k = 0; k < 4; k++)
        {
            _IB_SerFeeInfold = extensionUser.Get_IB_SerFee_Model(CompID_InsideLines, 5, 31 + k);
            _IB_SerFeeInf = new Agent.IntelModel.IB_SerFeeInf();
            _IB_SerFeeInf.FeeType = _ibOldFeeType2[k];
            _IB_SerFeeInf.ModifyedTime = DateTime.Now;
            _IB_SerFeeInf.ModifyedUserID = SeqNo_People;
            _IB_SerFeeInf.Percents = _IB_SerFeeInfold.Percents;
            _IB_SerFeeInf.RuleID = _IB_SerFeeInfold.RuleID;
            _IB_SerFeeInf.SeqNo = 0;
            _IB_SerFeeInf.SerFlag = _IB_SerFeeInfold.SerFlag;
            lst.Add(_IB_SerFeeInf);
        }

        // Fee type 6 copies the company's rule but sets Percents to 100 rather than copying it,
        // unlike every other fee record.
        Agent.IntelModel.IB_SerFeeInf _IB_SerFeeInf2 = new Agent.IntelModel.IB_SerFeeInf();
        _IB_SerFeeInfold = extensionUser.Get_IB_SerFee_Model(CompID_InsideLines, 5, 6);
        _IB_SerFeeInf2.FeeType = _IB_SerFeeInfold.FeeType;
        _IB_SerFeeInf2.ModifyedTime = DateTime.Now;
        _IB_SerFeeInf2.ModifyedUserID = SeqNo_People;
        _IB_SerFeeInf2.Percents = 100;
        _IB_SerFeeInf2.RuleID = _IB_SerFeeInfold.RuleID;
        _IB_SerFeeInf2.SeqNo = 0;
        _IB_SerFeeInf2.SerFlag = _IB_SerFeeInfold.SerFlag;
       lst.Add(_IB_SerFeeInf2);
        // The list holds nine fee records in all: type 1, types 2, 4 and 5, types 31 to 34, and
        // type 6.
        Hashmain.Add("iB_SerFeeInfList", lst);

        Agent.IntelModel.IB_SerApplyLogInf _IB_SerApplyLogInf = new Agent.IntelModel.IB_SerApplyLogInf();

        _IB_SerApplyLogInf.SeqNo = 0;
        _IB_SerApplyLogInf.ApplyDate = DateTime.Now;
        _IB_SerApplyLogInf.SerFlag = 5;
        _IB_SerApplyLogInf.ActionFlag = 1;
        _IB_SerApplyLogInf.Remark = tbxRemark.Text.Trim();

        Hashmain.Add("iB_SerApplyLogInf", _IB_SerApplyLogInf);

        // A return value of 1 means success; any other value is handled as a failure.
        int i = extensionUser.Fax_ClientInsert(4, 4, Hashmain);
        if (i == 1)
        {
            // On success the script sets window.returnValue to 1 and closes the window; on failure
            // the window stays open with the form as entered.
            ClientScript.RegisterStartupScript(this.GetType(), "add", "<script>window.alert('增加分机成功！');window.returnValue=1;window.close();</script>");
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "add", "<script>window.alert('增加分机失败！');</script>");

        }
        #endregion

    }
    protected void btnModify_Click(object sender, EventArgs e)
    {
        int id = 0;
        Extension_ViewInf View = new Extension_ViewInf();
        // An empty hidden field gives id 0, which is passed to the update as is.
        if (this.HiddenField1.Value != "")
        {
            id = Convert.ToInt32(HiddenField1.Value);
        }
        View.SeqNo = id;
        View.Extension = this.txtExtension.Text;//分机
        View.UserName = this.txtUserName.Text;//分机用户名
        //密码
        if (txtUserPassword.Text.Trim() != "")
        {
            View.UserPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(this.txtUserPassword.Text.Trim(), "md5");
        }
        else
        {
            View.UserPassword = hdPassWord.Value;
        }
        View.IdentityCard = this.txtIdentityCard.Text;
        View.Address = this.txtAddress.Text;
        View.PostCode = this.txtPostCode.Text;
        View.Mobile = this.txtMobile.Text;
        View.HomePhone = this.txtHomePhone.Text;
        View.JobPhone = this.txtJobPhone.Text;
        View.Sex = Convert.ToInt32(this.selSex.SelectedValue);
        View.Fax = this.txtFax.Text;
        View.Email = this.txtEmail.Text;
        View.Remark = this.tbxRemark.Text;

        // The update is scoped to the session company; 1 means success. Both outcomes close the
        // window, with returnValue 1 on success and 0 on failure.
        int i = extensionUser.Update_Extension_View(View, SessionInfo.getCompID());
        if (i == 1)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "modify", "<script>window.alert('修改分机资料成功！');window.returnValue=1;window.close();</script>");

        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "modify", "<script>window.alert('修改分机资料失败！');window.returnValue=0;window.close();</script>");

        }

    }
    /// <summary>
    /// Returns true when the extension is free: a count of 0 numbers on the company's inside line,
    /// while a count of 1 or more returns false.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public bool btnCheckExtension_Click(string Extension)
    {
        string InsideLines = SessionInfo.getLineNum(); //内线电话
        int a = extensionUser.Get_Fax_UserFaxNumber_Exists(InsideLines, Extension);
        if (a >= 1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// The account check passes only the account name, with no company id, and returns true only
    /// when the count is 0.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public bool btnCheckUserAccount_Click(string UserAccount)
    {
        int a = extensionUser.Get_IB_SerUser_Exists(UserAccount);
        if (a >= 1)
        {
            return false;
        }
        else
        {
            return true;
        }

    }

    #region 邮箱校验
    /// <summary>
    /// Returns false when GetEmailState reports 1 and true for any other state, including 0 when no
    /// check was made.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public bool LinkBtnEmail_Click(string newEmail, string oldEmail)
    {
        int i = GetEmailState(newEmail, oldEmail);
        if (i == 1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    private int GetEmailState(string newEmail, string oldEmail)
    {
        UserParameter_SetBl bll = new UserParameter_SetBl();
        Fax_UserInfoInf _Fax_UserInfoInf = new Fax_UserInfoInf();
        int result = 0;

        if (newEmail != "" && oldEmail != newEmail)
        {
            _Fax_UserInfoInf.Email = newEmail;
            // FaxUserInfoEmailRepeat reports through the ref parameter; LinkBtnEmail_Click reads a
            // value of 1 as the email being in use.
            bll.FaxUserInfoEmailRepeat(_Fax_UserInfoInf, ref result);
        }
        return result;
    }
    #endregion
}
