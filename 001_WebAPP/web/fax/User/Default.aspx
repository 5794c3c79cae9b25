<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>账户设置</title><link href="../Styles/Default.css" rel="stylesheet" /><script src="../Scripts/fax.js"></script></head>
<body>
<form id="form1" runat="server">
<div class="views">
  <a href="javascript:show('basicinfo')">个人信息</a> | <a href="javascript:show('passinfo')">修改密码</a> | <a href="javascript:show('smsinfo')">短信提醒</a> |
  <a href="javascript:show('emailinfo')">邮件提醒</a> | <a href="javascript:show('rejectfaxinfo')">拒收号码</a> | <a href="javascript:show('voiceinfo')">语音</a> | <a href="javascript:show('emailsendfaxinfo')">邮件发传真</a>
</div>
<div id="content"></div>
</form>
<script>
function show(t) { byId('content').innerHTML = UserAjax.GetPageHTML(t).value; }
function done(v) { alert(v == 0 || v == 1 || v == 'success' ? '保存成功！' : '保存失败！'); }
function val(id) { var e = byId(id); return e ? e.value : ''; }
function UpdateUsersInfo() { done(UserAjax.UpUsersInfo(val('UserName'), val('PostCode'), val('Address'), val('IdentityCard'), val('Mobile'), val('HomePhone'), val('JobPhone'), val('Email'), val('Fax'), val('sender'), val('sendercompany')).value); }
function FaxUserSmsList_Add() { UserAjax.AddFaxUserSms(val('SmsList')); show('smsinfo'); }
function FaxUserSmsList_Delete(item) { UserAjax.DeleteFaxUserSms(item); show('smsinfo'); }
function FaxUserEmailList_Add() { UserAjax.AddFaxUserEmail(val('EmailList')); show('emailinfo'); }
function FaxUserEmailList_Delete(item) { UserAjax.DeleteFaxUserEmail(item); show('emailinfo'); }
function ClickInit(t) { show(t); }
function UpdateUsersInfoE() { done(UserAjax.UpUsersInfoE(val('CompanyName'), val('LicenseID'), val('AddressE'), val('PostCodeE'), val('Url'), val('Phone'), val('FaxE'), val('SenderE'), val('SenderCompanyE')).value); }
function UpdateUserPass() { alert(UserAjax.UpUseridPass(val('oldpass'), val('password1'), val('password2')).value == 0 ? '密码已修改！' : '密码修改失败！'); }
function AddRejectFax_Num() { if (UserAjax.FaxUserRejectNumExist(val('line_num')).value == 1) UserAjax.AddRefuseFaxNum(val('line_num')); show('rejectfaxinfo'); }
function DeleteRejectFaxNum(id) { UserAjax.DeleteRefuseFaxNum(id); show('rejectfaxinfo'); }
function UpdateUserMsg() {
    var v = ''; ['Sendsuccses', 'Sendfailed', 'Recvsuccses', 'Expired', 'Littlemoney'].forEach(function (n, i) {
        var box = byId(['cb_sendfax', 'cb_sendfail', 'cb_recivefax', 'cb_beforethree', 'cb_belowone'][i]); v += '<' + n + '>' + (box && box.checked ? 1 : 0) + '</' + n + '>'; });
    done(UserAjax.UpUseridMsg(v).value);
}
function UpdateUserEmail() { done(UserAjax.UpUseridEmail(byId('emailNeed') && byId('emailNeed').checked ? '1' : '0').value); }
function UpdateEmailState() { UpdateUserEmail(); }
function UpdateEmailSendFax() { done(UserAjax.UpdateEmailSendFax(byId('emailNeed') && byId('emailNeed').checked ? '1' : '0', val('email_addr')).value); }
function UpdateEmailSendFaxState() { UpdateEmailSendFax(); }
show('basicinfo');
</script>
</body>
</html>
