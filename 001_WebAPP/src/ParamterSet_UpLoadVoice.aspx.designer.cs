public partial class ParamterSet_UpLoadVoice
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.RadioButtonList rbtnVoiceType;
    protected global::System.Web.UI.WebControls.CheckBox ChkSendVoice;
    protected global::System.Web.UI.WebControls.CheckBox ChkRecVoice;
    protected global::System.Web.UI.WebControls.FileUpload voiceFileUpload;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.WebControls.TextBox txtFileName;
    protected global::System.Web.UI.WebControls.TextBox txtFileContent;
    protected global::System.Web.UI.WebControls.DropDownList DropDownListVoiceType;
    protected global::System.Web.UI.WebControls.Button btnBeen;
    protected global::System.Web.UI.WebControls.DropDownList DropDownListRec;
    protected global::System.Web.UI.WebControls.Button btnModify;
    protected global::System.Web.UI.WebControls.DropDownList DropDownListSend;
    protected global::System.Web.UI.WebControls.Button Text1;
    protected global::System.Web.UI.WebControls.Label lblInfo;
    protected global::System.Web.UI.WebControls.GridView FaxVoiceList;
}
