// The translation pages (AdminTranslator, AdminLanguage, AdminTranslationClassification) over somsight.js:
// [data-languages="url"] is filled with the languages url answers
// (a select: options; a tbody: one text per language, from the texts in data-texts); on submit the filled texts
// become Traduccions[i] and languagesJson; a form with data-json shows the MessageText it answers, one with
// data-reload reloads the page, one with data-import lists the rows of the Excel file into #importRows.
(function () {
    function input(parent, type, name, value, cls) {
        var i = parent.appendChild(document.createElement('input'));
        i.type = type; i.name = name; i.value = value == null ? '' : value; i.className = cls || '';
    }
    function fill(el) {
        var url = el.getAttribute('data-languages');
        el.removeAttribute('data-languages');
        fetch(url, { credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(function (languages) {
            if (el.tagName === 'SELECT')
                return languages.forEach(function (l) { el.add(new Option(l.TranslationText, l.LanguageCode)); });
            var texts = JSON.parse(el.getAttribute('data-texts') || 'null') || [];
            languages.forEach(function (l) { if (!texts.some(function (t) { return t.LanguageCode === l.LanguageCode; })) texts.push({ LanguageCode: l.LanguageCode }); });
            texts.forEach(function (t) {
                var l = languages.filter(function (x) { return x.LanguageCode === t.LanguageCode; })[0], tr = el.insertRow();
                tr.insertCell().textContent = l ? l.TranslationText : t.LanguageCode;
                input(tr.cells[0], 'hidden', '', t.LanguageCode, 'code');
                input(tr.insertCell(), 'text', '', t.TranslationText, 'text');
            });
        });
    }
    var columns = ['Fila', 'TextIdentifier', 'DefaultText', 'Description', 'Classification', 'Translation', 'ActionTranslatorAdministrator', 'ActionTranlationByLanguage', 'ErrorDescription'];
    function rows(data) {
        var body = document.getElementById('importRows'), confirm = document.getElementById('importConfirm'), n = 0;
        body.innerHTML = '';
        confirm.querySelectorAll('input').forEach(function (i) { i.remove(); });
        data.Translations.forEach(function (t) {
            var tr = body.insertRow();
            columns.forEach(function (c) { tr.insertCell().textContent = t[c] == null ? '' : t[c]; });
            if (t.ErrorDescription) return;
            ['TextIdentifier', 'DefaultText', 'Description', 'Classification', 'Translation', 'LanguageCode'].forEach(function (c) { input(confirm, 'hidden', 'itemsImport[' + n + '].' + c, t[c]); });
            n++;
        });
        confirm.hidden = !n;
    }
    document.addEventListener('submit', function (e) {
        var f = e.target, list = [];
        if (f.languagesJson) {
            f.querySelectorAll('tbody tr').forEach(function (tr) {
                var code = tr.querySelector('.code'), text = tr.querySelector('.text'), n = text.value.trim() ? list.push({ LanguageCode: code.value, TranslationText: text.value }) - 1 : -1;
                code.name = n < 0 ? '' : 'Traduccions[' + n + '].LanguageCode';
                text.name = n < 0 ? '' : 'Traduccions[' + n + '].TranslationText';
            });
            f.languagesJson.value = JSON.stringify(list);
        }
        if (!f.matches('[data-json],[data-import],[data-reload]')) return;
        e.preventDefault(); e.stopPropagation(); // posted here only, not again by somsight.js's form[data-json]
        var answer = fetch(f.action, { method: 'POST', body: new FormData(f), credentials: 'same-origin' });
        if (f.hasAttribute('data-reload')) return answer.then(function () { location.reload(); });
        answer.then(function (r) { return r.json(); }).then(function (data) {
            if (f.hasAttribute('data-import')) return rows(data);
            f.querySelector('.message').textContent = data.MessageText;
            var filter = document.querySelector('#filter form');
            if (data.Status !== 'Error' && filter) filter.requestSubmit();
        });
    }, true);
    new MutationObserver(function () { document.querySelectorAll('[data-languages]').forEach(fill); }).observe(document.documentElement, { childList: true, subtree: true });
})();
