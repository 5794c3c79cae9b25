// Client script of the fax pages: send-form checks and the small helpers the code-behind calls.
function byId(id) { return document.getElementById(id); }
function ClearHeadInfo(box) { if (box.value == '收件人') box.value = ''; }
function changeText(area) { byId('hidtext').value = area.value.replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;'); }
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
