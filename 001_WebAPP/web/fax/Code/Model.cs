// Fax.Model: one class per table row or query the pages fill and read (missing from the first commit).
using System;

namespace Fax.Model
{
    /// <summary>
    /// Sign-in record of a user, joining user, line and company fields, with Theme as an int.
    /// Begindate and Enddate are non-nullable, so a value that is never set stays
    /// DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class Fax_LoginInf
    {
        public int Seqno { get; set; }
        public int CompID { get; set; }
        public int UserType { get; set; }
        public string Useraccount { get; set; }
        public string Userpassword { get; set; }
        public string Linenum { get; set; }
        public string Extension { get; set; }
        public string Areacode { get; set; }
        public System.DateTime Begindate { get; set; }
        public System.DateTime Enddate { get; set; }
        public string Iappcode { get; set; }
        public string Servicepath { get; set; }
        public int Parentserviceid { get; set; }
        public string Companyno { get; set; }
        public string CompanyName { get; set; }
        public int Theme { get; set; }
    }

    /// <summary>
    /// One sent fax: the target number, receiver and sender details, cover page, header and footer,
    /// the file paths, and the retry settings (ResendTimes, ResendDelay) beside status fields Sts
    /// and AuditingFlag. [Serializable] lets the runtime serializer store it, for example in
    /// session state.
    /// </summary>
    [Serializable]
    public class Fax_Send_BillInf
    {
        public int SysID { get; set; }
        public string BatchNo { get; set; }
        public string IAppCode { get; set; }
        public int SeqNo { get; set; }
        public int CompID { get; set; }
        public string AreaID { get; set; }
        public int NodeID { get; set; }
        public string CallerNum { get; set; }
        public string FaxNum { get; set; }
        public string Receiver { get; set; }
        public string ReceiverCompany { get; set; }
        public string Sender { get; set; }
        public string SenderCompany { get; set; }
        public string Subject { get; set; }
        public string CoverPage { get; set; }
        public int CoverPageFlag { get; set; }
        public int HasHeader { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
        public string FaxFile { get; set; }
        public string UserFile { get; set; }
        public int FileType { get; set; }
        public int Priority { get; set; }
        public int ResendTimes { get; set; }
        public int ResendDelay { get; set; }
        public System.DateTime SendTime { get; set; }
        public System.DateTime SubmitTime { get; set; }
        public int Sts { get; set; }
        public int AuditingFlag { get; set; }
        public string MobileList { get; set; }
        public string EmailList { get; set; }
        public string LocalCSID { get; set; }
        public string RemoteCSID { get; set; }
        public string RefID { get; set; }
        public string TranServerName { get; set; }
    }

    /// <summary>
    /// Group-send job. Unlike Fax_Send_BillInf it has no SysID, FaxNum or receiver fields. AddID,
    /// isAddrText and addrTextPath take their place, and the other fields repeat those of the
    /// single send.
    /// </summary>
    [Serializable]
    public class Fax_Send_Job_BillInf
    {
        public string BatchNo { get; set; }
        public string IAppCode { get; set; }
        public int SeqNo { get; set; }
        public int CompID { get; set; }
        public int AddID { get; set; }
        public int isAddrText { get; set; }
        public string addrTextPath { get; set; }
        public string CallerNum { get; set; }
        public string Subject { get; set; }
        public string CoverPage { get; set; }
        public int HasHeader { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
        public string FaxFile { get; set; }
        public string UserFile { get; set; }
        public int ResendTimes { get; set; }
        public int ResendDelay { get; set; }
        public System.DateTime SendTime { get; set; }
        public System.DateTime SubmitTime { get; set; }
        public int Sts { get; set; }
        public int AuditingFlag { get; set; }
        public string MobileList { get; set; }
        public string EmailList { get; set; }
        public string LocalCSID { get; set; }
        public string RemoteCSID { get; set; }
        public string RefID { get; set; }
        public string TranServerName { get; set; }
    }

    /// <summary>
    /// Query shape for the sent list. BeginTime and EndTime are strings rather than DateTime, and
    /// the same object carries the filters (ClsID, Sts, number, receiver, subject, extension,
    /// account, line) together with the paging values PageIndex, PageSize and IsTotal.
    /// </summary>
    [Serializable]
    public class SingleGroupSendData
    {
        public string BatchNo { get; set; }
        public string BeginTime { get; set; }
        public string EndTime { get; set; }
        public int ClsID { get; set; }
        public int Sts { get; set; }
        public string FaxNum { get; set; }
        public string Receiver { get; set; }
        public string ReceiverCompany { get; set; }
        public string Subject { get; set; }
        public string Extension { get; set; }
        public string UserAccount { get; set; }
        public string Linenum { get; set; }
        public string IAppCode { get; set; }
        public int SeqNo { get; set; }
        public int IsDelete { get; set; }
        public int IsTotal { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }

    /// <summary>
    /// Extension view row: the account fields SeqNo, Extension, UserName and UserPassword together
    /// with the personal contact fields of IB_SerUserInfoInf, plus Sex and Remark.
    /// </summary>
    [Serializable]
    public class Extension_ViewInf
    {
        public int SeqNo { get; set; }
        public string Extension { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public int Sex { get; set; }
        public string IdentityCard { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string JobPhone { get; set; }
        public string HomePhone { get; set; }
        public string Fax { get; set; }
        public string Address { get; set; }
        public string PostCode { get; set; }
        public string Remark { get; set; }
    }

    /// <summary>
    /// Voice file record: the stored FileName and the source name, path and server, with type,
    /// state and delete flags. DelDate, like CrDate, is a non-nullable DateTime, so it is MinValue
    /// until it is set.
    /// </summary>
    [Serializable]
    public class Fax_Voice_ListInf
    {
        public string VoiceNo { get; set; }
        public int SeqNo { get; set; }
        public string FileName { get; set; }
        public string SrcFileName { get; set; }
        public string SrcFilePath { get; set; }
        public string SrcServerName { get; set; }
        public int VoiceType { get; set; }
        public int VoiceState { get; set; }
        public int IsDelete { get; set; }
        public System.DateTime CrDate { get; set; }
        public System.DateTime DelDate { get; set; }
    }

    /// <summary>
    /// Core user fields with a LastModifyedTime stamp. The contact details are split off into
    /// IB_SerUserInfoInf, and both share SeqNo.
    /// </summary>
    [Serializable]
    public class IB_SerUserInf
    {
        public int SeqNo { get; set; }
        public string UserAccount { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public System.DateTime LastModifyedTime { get; set; }
    }

    [Serializable]
    public class IB_SerUserInfoInf
    {
        public int SeqNo { get; set; }
        public string IdentityCard { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string JobPhone { get; set; }
        public string HomePhone { get; set; }
        public string Fax { get; set; }
        public string Address { get; set; }
        public string PostCode { get; set; }
    }

    /// <summary>
    /// Company identity. IB_CompanyInfoInf holds the contact details under the same CompID.
    /// </summary>
    [Serializable]
    public class IB_CompanyInf
    {
        public int CompID { get; set; }
        public string CompanyNo { get; set; }
        public string CompanyName { get; set; }
    }

    [Serializable]
    public class IB_CompanyInfoInf
    {
        public int CompID { get; set; }
        public string LicenseID { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Url { get; set; }
        public string Address { get; set; }
        public string PostCode { get; set; }
    }

    /// <summary>
    /// Rejected caller number of a user, scoped by SeqNo, LineNum and Extension.
    /// </summary>
    [Serializable]
    public class Fax_UserRejectNum_ListInf
    {
        public int ID { get; set; }
        public int SeqNo { get; set; }
        public string LineNum { get; set; }
        public string Extension { get; set; }
        public string CallerNum { get; set; }
    }

    /// <summary>
    /// Per-application settings keyed by AppCode: a logo file and two redirect URLs.
    /// </summary>
    [Serializable]
    public class Sys_Common_AppInf
    {
        public string AppCode { get; set; }
        public string LogoFile { get; set; }
        public string RechargeUrl { get; set; }
        public string SessionOutUrl { get; set; }
    }

    /// <summary>
    /// Per-user fax parameters: AccountFlag and MaxSubFaxNum as plain ints.
    /// </summary>
    [Serializable]
    public class Fax_ParameterInf
    {
        public int SeqNo { get; set; }
        public int AccountFlag { get; set; }
        public int MaxSubFaxNum { get; set; }
    }

    [Serializable]
    public class Sys_Common_MenuInf
    {
        public string MenuName { get; set; }
        public string ExField1 { get; set; }
    }

    [Serializable]
    public class Sys_Server_Tran_ListInf
    {
        public string ServerIP { get; set; }
        public string NodeCode { get; set; }
    }

    /// <summary>
    /// Account row. Amount and FreezeAmount are long, so they hold the stored integer units and not
    /// yuan.
    /// </summary>
    [Serializable]
    public class IB_AccountInfo
    {
        public int SeqNo { get; set; }
        public int DeviceType { get; set; }
        public int AccountType { get; set; }
        public long Amount { get; set; }
        public long FreezeAmount { get; set; }
    }

    /// <summary>Reminder and e-mail settings: the flags are kept as tags in MsgValue and EmailValue.</summary>
    [Serializable]
    public class Fax_UserInfoInf
    {
        public int SeqNo { get; set; }
        public string Sender { get; set; }
        public string SenderCompany { get; set; }
        public string Email { get; set; }
        public string MsgValue { get; set; }
        public string EmailValue { get; set; }
        /// <summary>
        /// Each flag property reads one tag out of MsgValue and gives "" when the tag is missing,
        /// so a caller has to test for the empty string as well as for any stored value.
        /// </summary>
        public string Sendsuccses { get { return Tag(MsgValue, "Sendsuccses"); } }
        public string Sendfailed { get { return Tag(MsgValue, "Sendfailed"); } }
        public string Recvsuccses { get { return Tag(MsgValue, "Recvsuccses"); } }
        public string Expired { get { return Tag(MsgValue, "Expired"); } }
        public string Littlemoney { get { return Tag(MsgValue, "Littlemoney"); } }
        public string IsFromEmail { get { return Tag(EmailValue, "IsFromEmail"); } }
        /// <summary>
        /// Reads the lowercase tag "toemail", unlike the property name.
        /// </summary>
        public string IsToEmail { get { return Tag(EmailValue, "toemail"); } }

        /// <summary>
        /// Returns the text between the first opening tag and the first closing tag of that name,
        /// with no XML parsing. For MsgValue "&lt;Expired&gt;1&lt;/Expired&gt;", b is 0, the text
        /// starts at 0+7+2=9, e is 10, and the length is 10-0-7-2=1, which gives "1". A null xml, a
        /// missing tag or a closing tag found before the opening tag all give "".
        /// </summary>
        static string Tag(string xml, string name)
        {
            xml = xml ?? "";
            int b = xml.IndexOf("<" + name + ">"), e = xml.IndexOf("</" + name + ">");
            return b < 0 || e < b ? "" : xml.Substring(b + name.Length + 2, e - b - name.Length - 2);
        }
    }

    /// <summary>Named by the voice page; it carries nothing.</summary>
    public class FileTranInf { }
}
