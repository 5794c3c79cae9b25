// Page helpers for the MVC views: forms post as JSON to the actions (a form's fields apart from its tables' rows),
// lists read the actions' data-table JSON, Excel links save the file the actions answer as JSON bytes (or show why none came).
function q(id) { return document.getElementById(id); }
function formData(formId) {
    var o = {};
    q(formId).querySelectorAll('input,select,textarea').forEach(function (e) { if (e.name && e.value !== '' && !e.closest('table')) o[e.name] = e.value; });
    return o;
}
function post(url, data, done) {
    fetch(url, { method: 'POST', credentials: 'same-origin', headers: { 'Content-Type': 'application/json' }, body: JSON.stringify(data) })
        .then(function (r) { return r.json(); }).then(function (j) { var m = q('msg'); if (m) m.textContent = j.Message || JSON.stringify(j); if (done) done(j); });
}
function save(url, formId, lines) {
    var d = formData(formId);
    if (lines) for (var k in lines) d[k] = lines[k]();
    post(url, d, function () { document.querySelectorAll('table[data-url]').forEach(load); });
}
function load(table) {
    var f = table.getAttribute('data-filter'), params = 'draw=1&start=0&length=100' + (f ? '&' + new URLSearchParams(formData(f)) : '');
    fetch(table.getAttribute('data-url') + '?' + params, { credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(function (j) {
        var rows = Array.isArray(j) ? j : (j.data || j.aaData || j.AaData || []), cols = table.getAttribute('data-cols').split(',');
        table.tBodies[0].innerHTML = rows.map(function (r) { return '<tr>' + cols.map(function (c) { return '<td>' + (r[c] == null ? '' : r[c]) + '</td>'; }).join('') + '</tr>'; }).join('');
    });
}
function excel(url, filterId) {
    fetch(url + (filterId ? '?' + new URLSearchParams(formData(filterId)) : ''), { credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(function (j) {
        if (!j.FileContents) { q('msg').textContent = j.Message || 'Nothing to export'; return; }
        q('msg').textContent = ''; var a = document.createElement('a'); a.href = URL.createObjectURL(new Blob([new Uint8Array(j.FileContents)], { type: j.ContentType })); a.download = j.FileDownloadName; a.click();
    });
}
function fill(url, selectId) {
    fetch(url, { credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(function (j) {
        q(selectId).innerHTML = '<option value=""></option>' + j.map(function (o) { return '<option value="' + (o.sysid || o.Sysid) + '">' + (o.name || o.Name) + '</option>'; }).join('');
    });
}
function rows(tableId) {
    return Array.prototype.map.call(q(tableId).tBodies[0].rows, function (tr) {
        var o = {}; tr.querySelectorAll('input,select').forEach(function (e) { o[e.name] = e.value; }); return o;
    });
}
function addRow(tableId) { var t = q(tableId).tBodies[0]; t.appendChild(t.rows[0].cloneNode(true)); }
document.addEventListener('DOMContentLoaded', function () { document.querySelectorAll('table[data-url]').forEach(load); });
