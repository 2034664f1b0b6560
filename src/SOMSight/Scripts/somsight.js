// Loads the partial views that the admin pages fetch with POST (grids, filters, edit forms):
// an element with data-load="url" is filled with what url answers; a form or link with
// data-target="#id" is posted and its answer replaces the content of #id.
// JSON look-ups (answers {Resultado, Data}): a select with data-source="url" gets an option per item
// (data-value, data-text name the fields; data-selected the chosen value); an input with
// data-lookup="url" fills its datalist with the items like the typed text (sent as textIdentifier).
// An element with data-rows="url" sets its fields named "List[i].Field" from the items (data-where keeps the items
// whose field is true); an input with data-copy="url" copies, on change, the items of url?Question=value (Ids left
// out) into the fields of data-copy-to. A link with data-method="get" is fetched with GET; a JSON answer
// {"success":1} reloads data-reload into the target, another shows data-error.
(function () {
    function post(url, body, target, method, src) {
        return fetch(url, { method: method || 'POST', body: body, credentials: 'same-origin', headers: { 'X-Requested-With': 'XMLHttpRequest' } })
            .then(function (r) { return r.text(); })
            .then(function (html) {
                if (src && /^\{"success":/.test(html)) {
                    if (html.indexOf('"success":1') > 0) return post(src.getAttribute('data-reload'), null, target, 'GET');
                    html = src.getAttribute('data-error');
                }
                var el = document.querySelector(target); el.innerHTML = html; bind(el);
            });
    }
    function fill(box, items, copy) {
        box.querySelectorAll('[name]').forEach(function (el) {
            var m = /\[(\d+)\]\.(\w+)$/.exec(el.name), i = m && items[+m[1]];
            if (i && !(copy && m[2] === 'Id')) { el.value = i[m[2]]; el.setAttribute('data-selected', i[m[2]]); }
        });
    }
    function json(url, data) {
        return fetch(url + (url.indexOf('?') < 0 ? '?' : '&') + new URLSearchParams(data || {}), { credentials: 'same-origin' })
            .then(function (r) { return r.json(); }).then(function (j) { return j.Data || []; });
    }
    function options(el, items, label) {
        el.innerHTML = (label ? '' : '<option value=""></option>') + items.map(function (i) {
            var o = document.createElement('option'); o.value = i[el.getAttribute('data-value')]; o.textContent = i[el.getAttribute('data-text')];
            if (label) o.label = o.textContent; return o.outerHTML;
        }).join('');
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
        root.querySelectorAll('select[data-source]').forEach(function (el) {
            json(el.getAttribute('data-source')).then(function (items) { options(el, items); el.value = el.getAttribute('data-selected') || ''; });
        });
        root.querySelectorAll('input[data-lookup]').forEach(function (el) {
            el.addEventListener('input', function () {
                json(el.getAttribute('data-lookup'), { textIdentifier: el.value }).then(function (items) { options(el.list, items, true); });
            });
        });
        root.querySelectorAll('[data-load]').forEach(function (el) {
            el.id = el.id || 'partial' + Math.random().toString(36).slice(2);
            post(el.getAttribute('data-load'), null, '#' + el.id);
            el.removeAttribute('data-load');
        });
        root.querySelectorAll('[data-rows]').forEach(function (box) {
            var w = box.getAttribute('data-where');
            json(box.getAttribute('data-rows')).then(function (items) { fill(box, items.filter(function (i) { return !w || i[w]; })); });
        });
        root.querySelectorAll('input[data-copy]').forEach(function (el) {
            el.addEventListener('change', function () {
                json(el.getAttribute('data-copy'), { Question: el.value }).then(function (items) { fill(document.querySelector(el.getAttribute('data-copy-to')), items, true); });
            });
        });
        root.querySelectorAll('form[data-target]').forEach(function (f) {
            f.addEventListener('submit', function (e) { e.preventDefault(); post(f.action, new FormData(f, e.submitter), f.getAttribute('data-target'), null, f); });
        });
        root.querySelectorAll('form[data-json]').forEach(function (f) {
            f.addEventListener('submit', function (e) { e.preventDefault(); postJson(f); });
        });
        root.querySelectorAll('a[data-target]').forEach(function (a) {
            a.addEventListener('click', function (e) { e.preventDefault(); post(a.href, null, a.getAttribute('data-target'), a.getAttribute('data-method')); });
        });
    }
    window.somsight = { post: post, bind: bind, json: json };
    document.addEventListener('DOMContentLoaded', function () { bind(document); });
})();
