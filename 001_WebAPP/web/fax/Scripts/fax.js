// Client script of the fax pages: send-form checks and the small helpers the code-behind calls.
function byId(id) { return document.getElementById(id); }
function ClearHeadInfo(box) { if (box.value == '收件人') box.value = ''; }
// changeText(textarea): the typed fax text goes to hidtext; changeText(cell, id): edit the subject of a listed fax.
var subjectType = 'rec';
function changeText(el, id) {
    if (id === undefined) { byId('hidtext').value = el.value.replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;'); return; }
    var s = prompt('主题', el.innerText);
    if (s !== null && ReceiveFaxAjax.UpdateFaxSubject(subjectType, String(id), s).value == 'success') el.innerText = s;
}
function closeDlg() { }
function chkform(form) {
    if (!form.txtLinenum0 || form.txtLinenum0.value.replace(/\s/g, '') == '') { alert('请输入传真号码！'); return false; }
    return true;
}
function sendFax(form) {
    if (!chkform(form)) return;
    byId('do_btnSend').value = 'true';
    form.action = ''; form.target = '';
    form.submit();
}
function previewFax(form) {
    if (!chkform(form)) return;
    // The preview page takes the fields as a first request, without this page's view state.
    var kept = [];
    for (var i = 0; i < form.elements.length; i++) if (/^__/.test(form.elements[i].name)) { kept.push([form.elements[i], form.elements[i].name]); form.elements[i].name = ''; }
    form.action = '../BrowseFile/PreviewFile.aspx'; form.target = '_blank';
    form.submit();
    form.action = ''; form.target = '';
    for (var k = 0; k < kept.length; k++) kept[k][0].name = kept[k][1];
}
function SelectAll(box, name) {
    var inputs = document.getElementsByTagName('input');
    for (var i = 0; i < inputs.length; i++) if (inputs[i].type == 'checkbox' && inputs[i].id.indexOf(name || 'CheckBox2') >= 0) inputs[i].checked = box.checked;
}
// Group send: the chosen address-book groups go to Hid_Excel (ids) and Hid_ExcelText (names), joined by '|'.
function moveOption(from, to) {
    var a = byId(from), b = byId(to);
    while (a.selectedIndex >= 0) b.appendChild(a.options[a.selectedIndex]);
    var ids = [], names = [];
    for (var i = 0; i < byId('lb_ExcelList').options.length; i++) { ids.push(byId('lb_ExcelList').options[i].value); names.push(byId('lb_ExcelList').options[i].text); }
    byId('Hid_Excel').value = ids.join('|'); byId('Hid_ExcelText').value = names.join('|');
    return false;
}
function SelectOneExcel() { return moveOption('lb_ExcelAddr', 'lb_ExcelList'); }
function DelOneExcel() { return moveOption('lb_ExcelList', 'lb_ExcelAddr'); }
function ClearHeadInfoM(box) { ClearHeadInfo(box); }
function ClearFootInfoM(box) { if (box.value == '发件人') box.value = ''; }
// Inbox: the checked SysIDs go to hidList as "&nbsp;,12,15".
function pickRow(box) {
    var ids = [], inputs = document.getElementsByTagName('input');
    for (var i = 0; i < inputs.length; i++) if (inputs[i].type == 'checkbox' && inputs[i].checked && inputs[i].value) ids.push(inputs[i].value);
    byId('hidList').value = ['&nbsp;'].concat(ids).join(',');
}
function transFax() { return chkform(document.forms[0]); }
