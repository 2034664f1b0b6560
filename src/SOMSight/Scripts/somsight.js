// Loads the partial views that the admin pages fetch with POST (grids, filters, edit forms):
// an element with data-load="url" is filled with what url answers; a form or link with
// data-target="#id" is posted and its answer replaces the content of #id.
(function () {
    function post(url, body, target) {
        return fetch(url, { method: 'POST', body: body, credentials: 'same-origin', headers: { 'X-Requested-With': 'XMLHttpRequest' } })
            .then(function (r) { return r.text(); })
            .then(function (html) { var el = document.querySelector(target); el.innerHTML = html; bind(el); });
    }
    // A form with data-json is posted and its <output> shows data-ok or data-error as the answer's status is 1 or not;
    // a select with data-zone posts, when chosen, as an item of the list <value><zone>Data (with data-sub: SubModule<zone>Data
    // whose SubModuleId is its value), the item's Value being the select's data-value
    function postJson(f) {
        var body = new FormData(f), count = {};
        f.querySelectorAll('select[data-zone]').forEach(function (s) {
            if (!s.value) return;
            var list = f.hasAttribute('data-sub') ? 'SubModule' + s.dataset.zone + 'Data' : s.value + s.dataset.zone + 'Data', i = count[list] = (count[list] || 0);
            body.append(list + '[' + i + '].Value', s.dataset.value);
            if (f.hasAttribute('data-sub')) body.append(list + '[' + i + '].SubModuleId', s.value);
            count[list]++;
        });
        fetch(f.action, { method: 'POST', body: body, credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(function (d) {
            var v = [d.Status, d.Value, d.result].filter(function (x) { return x !== undefined; })[0];
            f.querySelector('output').textContent = f.getAttribute(v == 1 ? 'data-ok' : 'data-error');
        });
    }
    function bind(root) {
        root.querySelectorAll('[data-load]').forEach(function (el) {
            el.id = el.id || 'partial' + Math.random().toString(36).slice(2);
            post(el.getAttribute('data-load'), null, '#' + el.id);
            el.removeAttribute('data-load');
        });
        root.querySelectorAll('form[data-target]').forEach(function (f) {
            f.addEventListener('submit', function (e) { e.preventDefault(); post(f.action, new FormData(f), f.getAttribute('data-target')); });
        });
        root.querySelectorAll('form[data-json]').forEach(function (f) {
            f.addEventListener('submit', function (e) { e.preventDefault(); postJson(f); });
        });
        root.querySelectorAll('a[data-target]').forEach(function (a) {
            a.addEventListener('click', function (e) { e.preventDefault(); post(a.href, null, a.getAttribute('data-target')); });
        });
    }
    window.somsight = { post: post, bind: bind };
    document.addEventListener('DOMContentLoaded', function () { bind(document); });
})();
