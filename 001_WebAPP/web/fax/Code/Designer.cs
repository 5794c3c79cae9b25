// Control fields of the pages that have no designer file; the markup in this web root declares the same IDs.
namespace InterfaceWeb.AccountManage
{
    public partial class AccountQue
    {
        /// <summary>
        /// Declares the server control fields that the listed Web Forms pages use from their
        /// code-behind, grouped by page class. Each block is a partial class that merges with that
        /// page's code-behind, so its namespace and class name must match the page exactly. Each
        /// field name must equal a control ID in the page markup, and its type must match that
        /// control's type. The classes declare only fields and hold no logic.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList DDLProductlist;
        protected global::System.Web.UI.WebControls.HiddenField HidSeqNo;
        protected global::System.Web.UI.WebControls.Literal LTAccount;
    }
}
namespace WebAPP.ElecSignature
{
    public partial class AddSignature
    {
        /// <summary>
        /// HiddenField values travel with each postback, so this and the other hidden fields keep
        /// state between requests.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hd_sealId;
        /// <summary>
        /// HtmlControls types stand for plain HTML elements marked to run on the server, unlike the
        /// WebControls fields next to them.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbl_title;
        protected global::System.Web.UI.HtmlControls.HtmlImage previewImg;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell td_1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_2;
        protected global::System.Web.UI.WebControls.TextBox txt_sealName;
        protected global::System.Web.UI.WebControls.TextBox txt_seqlRemark;
        /// <summary>
        /// FileUpload exposes the posted file to the code-behind only on a postback with a
        /// multipart form.
        /// </summary>
        protected global::System.Web.UI.WebControls.FileUpload upImgFile;
    }
}
public partial class Extension_ExtensionIndex
{
    /// <summary>
    /// The AspNetPager type comes from the Wuqi.Webdiyer library used by every paged list in this
    /// file.
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.HiddenField HiddenFieldAccountFlag;
    /// <summary>
    /// Renders one template per item of its data source.
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater Rpt_ExtList;
    protected global::System.Web.UI.WebControls.Label lblMessage;
}
public partial class GroupSendFax_Audit
{
    /// <summary>
    /// The GroupSendFax_Audit page pairs this pager with a GridView and a hidden total-rows field.
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.GridView GroupSendList;
    protected global::System.Web.UI.WebControls.Literal TipDiv;
    protected global::System.Web.UI.WebControls.HiddenField hdTotalRows;
}
public partial class MoreService_IBUserStockList
{
    /// <summary>
    /// MoreService_IBUserStockList and Extension_IBUserStockList are separate classes, even though
    /// both end in IBUserStockList.
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.Repeater Rpt_UserStockList;
    protected global::System.Web.UI.WebControls.DropDownList ddl_dateSpan;
    protected global::System.Web.UI.WebControls.Literal lt_notes;
}
public partial class Extension_IBUserStockList
{
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    /// <summary>
    /// Month and year are picked through two separate lists on this page.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList DropDownListMonth;
    protected global::System.Web.UI.WebControls.DropDownList DropDownListYear;
    protected global::System.Web.UI.WebControls.GridView GridViewUserStockList;
}
public partial class SendFax_NewAddressBook
{
    /// <summary>
    /// The address book page has no pager field, unlike the group contact page below.
    /// </summary>
    protected global::System.Web.UI.WebControls.DataList DataListGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlsearchType;
    /// <summary>
    /// HtmlInputText is a plain input element run on the server, not a TextBox.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtSearch;
}
public partial class SendFax_GroupContactor
{
    /// <summary>
    /// Same field names as other pages, but each page class needs its own declarations.
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.Literal TipDiv;
    protected global::System.Web.UI.WebControls.DropDownList ddlGroup;
    protected global::System.Web.UI.WebControls.GridView gvGroupList;
}
public partial class SendFax_GroupSendFaxDetail
{
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected global::System.Web.UI.WebControls.GridView GroupSendDetailList;
    protected global::System.Web.UI.WebControls.Literal TipDiv;
    /// <summary>
    /// One of two HiddenField values this page keeps across postbacks.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hdIsDelete;
    protected global::System.Web.UI.WebControls.HiddenField hdTotalRows;
}
public partial class User_home
{
    /// <summary>
    /// Numbered labels, with the numbers as they stand.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.Label Label6;
    protected global::System.Web.UI.WebControls.Label Label7;
    protected global::System.Web.UI.WebControls.Label Label8;
    protected global::System.Web.UI.WebControls.Label Label9;
    protected global::System.Web.UI.WebControls.Label Label10;
    protected global::System.Web.UI.WebControls.Label Label11;
    /// <summary>
    /// A Literal writes its text with no wrapping element, while a Label writes a span.
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal LiteralUserAccount;
    protected global::System.Web.UI.WebControls.Label lbl_mark;
    protected global::System.Web.UI.WebControls.Literal lt_Balance;
    protected global::System.Web.UI.WebControls.Literal lt_Open_Date;
    protected global::System.Web.UI.WebControls.Literal lt_RecvNew;
    protected global::System.Web.UI.WebControls.Literal lt_SendMulit;
    protected global::System.Web.UI.WebControls.Literal lt_SendSingle;
    protected global::System.Web.UI.WebControls.Literal lt_Term_Date;
    /// <summary>
    /// A Panel can hide or show a group of controls as a whole.
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel panelShow;
}
