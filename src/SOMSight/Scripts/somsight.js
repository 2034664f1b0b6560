// Loads the partial views that the admin pages fetch with POST (grids, filters, edit forms):
// an element with data-load="url" is filled with what url answers; a form or link with
// data-target="#id" is posted (a link with data-method="get" is fetched) and its answer replaces the content of #id.
(function () {
    function post(url, body, target, method) {
        return fetch(url, { method: method || 'POST', body: body, credentials: 'same-origin', headers: { 'X-Requested-With': 'XMLHttpRequest' } })
            .then(function (r) { return r.text(); })
            .then(function (html) { var el = document.querySelector(target); el.innerHTML = html; bind(el); });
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
        root.querySelectorAll('a[data-target]').forEach(function (a) {
            a.addEventListener('click', function (e) { e.preventDefault(); post(a.href, null, a.getAttribute('data-target'), a.getAttribute('data-method')); });
        });
    }
    window.somsight = { post: post, bind: bind };
    document.addEventListener('DOMContentLoaded', function () { bind(document); });
})();
