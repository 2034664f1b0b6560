/*
 * Drives the translator administration over HTTP as the administrator. It covers adding, exporting
 * and re-importing translations, editing a label and regenerating its language's resource file,
 * managing languages and classifications, and the row checks the import reports before anything is
 * saved. Excel files are built and read with EPPlus, and a fresh eight-character suffix keeps each
 * identifier, language code and classification apart. The last test calls TranslatorUtility
 * directly over an in-memory FakeTranslations and a resource file it writes and deletes, to check
 * the order in which a text is looked up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ISOMSightServices;
using OfficeOpenXml;
using SOMSight.Utils;
using SOMSightModels;
using SOMSightModels.Translator;
using SOMSightModels.Utils;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// Translations, languages and classifications over HTTP, the import's row checks and the translator's fallback order
    /// </summary>
    public class TranslationsTests
    {
        /// <summary>
        /// A prefix followed by the first eight hex characters of a new GUID.
        /// </summary>
        private static string Unique(string pPrefix) => pPrefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        private static async Task<SiteClient> AdminAsync()
        {
            var _site = new SiteClient();
            await _site.SignInAsync("admin@somsight.local", "Admin123!");
            // The tenant choice applies to this client's later admin calls.
            await _site.PostAsync("/AdminChooseATenant/SetSelectedTenantId", new Dictionary<string, string> { { "optTenant", "00000000-0000-0000-0000-000000000001" } });
            return _site;
        }

        /// <summary>
        /// Lists up to 50 rows of a controller's grid; the filter travels in the query string while
        /// the posted form stays empty.
        /// </summary>
        private static Task<string> GridAsync(SiteClient pSite, string pController, string pFilter) =>
            pSite.PostAsync("/" + pController + "/GridListCallBack?pPageSize=50&" + pFilter, new Dictionary<string, string>());

        /// <summary>
        /// The first edit link's pId, whether a GUID or a number, or an empty string when the grid
        /// has none.
        /// </summary>
        private static string EditId(string pGrid) => Regex.Match(pGrid, "Edit\\?pId=([0-9a-f-]+)").Groups[1].Value;

        private static Task<string> ImportAsync(SiteClient pSite, byte[] pFile, string pFileName, string pLanguageId)
        {
            // The file goes in the multipart field someFile with its file name, alongside the
            // target language id.
            var _content = new MultipartFormDataContent { { new ByteArrayContent(pFile), "someFile", pFileName }, { new StringContent(pLanguageId), "pLanguageId" } };
            return pSite.PostAsync("/AdminTranslator/ImportFile", _content);
        }

        private static byte[] Workbook(params string[][] pRows)
        {
            using (var _package = new ExcelPackage())
            {
                var _sheet = _package.Workbook.Worksheets.Add("Translations");
                // The header row is written at A1, so the first data row lands on spreadsheet row
                // 2. The import reports rows in Fila by this number, and the import test relies on
                // that.
                _sheet.Cells[1, 1].LoadFromArrays(new[] { new object[] { "TextIdentifier", "DefaultText", "Description", "Classification", "Translation" } }.Concat(pRows.Select(r => r.Cast<object>().ToArray())));
                return _package.GetAsByteArray();
            }
        }

        /// <summary>
        /// Adds a translation with a language 2 text and checks that adding it again is refused. It
        /// then exports it, changes it in the spreadsheet and imports it back in two steps: the
        /// import returns what it would change, and only the confirmation saves it.
        /// </summary>
        [Fact]
        public async Task AddedTranslationIsListedExportedAndImportedBack()
        {
            var _site = await AdminAsync();
            string _id = Unique("test_add_");
            var _add = new Dictionary<string, string> { { "TextIdentifier", _id }, { "DefaultText", "Added" }, { "Classification", "Pages" }, { "languagesJson", "[]" }, { "Traduccions[0].LanguageCode", "2" }, { "Traduccions[0].TranslationText", "Anadido" } };

            Assert.Contains("created successfully", await _site.PostAsync("/AdminTranslator/Add", _add));
            Assert.Contains("The TextIdentifier already exists", await _site.PostAsync("/AdminTranslator/Add", _add));
            Assert.Contains("2: Anadido", await GridAsync(_site, "AdminTranslator", "TextIdentifier=" + _id));

            byte[] _export = await _site.GetBytesAsync("/AdminTranslator/ExportByLanguage?pLanguageId=2");
            using (var _package = new ExcelPackage(new MemoryStream(_export)))
            {
                var _sheet = _package.Workbook.Worksheets.First();
                // Data rows run from 2 to the last used row, for example 2 to 10 when the sheet
                // ends at row 10. Single demands exactly one row whose first cell is the
                // identifier.
                int _row = Enumerable.Range(2, _sheet.Dimension.End.Row - 1).Single(r => (string)_sheet.Cells[r, 1].Value == _id);
                // Column 5 is Translation in the exported layout.
                Assert.Equal("Anadido", _sheet.Cells[_row, 5].Value);
                _sheet.Cells[_row, 5].Value = "Importado";
                // The edited sheet is serialized again, so the changed workbook is what gets
                // uploaded.
                _export = _package.GetAsByteArray();
            }

            string _check = await ImportAsync(_site, _export, "Translations_2.xlsx", "2");
            // The check answer lists the row's identifier and new translation as JSON; nothing is
            // saved at this point.
            Assert.Contains("\"TextIdentifier\":\"" + _id + "\",\"Translation\":\"Importado\"", _check);
            // The confirmation posts the items back as an indexed list that includes the language
            // code.
            string _done = await _site.PostAsync("/AdminTranslator/ImportTranslationsConfirmed", new Dictionary<string, string> { { "itemsImport[0].TextIdentifier", _id }, { "itemsImport[0].Translation", "Importado" }, { "itemsImport[0].LanguageCode", "2" } });
            Assert.Contains("Import translation was finished", _done);
            Assert.Contains("2: Importado", await GridAsync(_site, "AdminTranslator", "TextIdentifier=" + _id));
        }

        /// <summary>
        /// Gives a new language a text for the title label. The admin page heading shows that text
        /// only after the language's resource file is generated, and after a later edit it keeps
        /// the old text until the file is generated again.
        /// </summary>
        [Fact]
        public async Task EditedLabelShowsOnceTheResourceFileIsGenerated()
        {
            var _site = await AdminAsync();
            string _code = Unique("t");
            await _site.SubmitAsync("/AdminLanguage/AddLanguage", "/AdminLanguage/AddLanguage", new Dictionary<string, string> { { "CodeLanguage", _code }, { "Language", "Test " + _code }, { "Status", "true" } });
            // The existing translations_title_text record is found by its identifier and then
            // edited by its id.
            string _recordId = EditId(await GridAsync(_site, "AdminTranslator", "TextIdentifier=translations_title_text"));
            // Each call posts the whole record, including the language 1 and 2 texts, changing
            // only the new language's text to the given prefix followed by the language code.
            Func<string, Task<string>> _edit = pText => _site.PostAsync("/AdminTranslator/Edit", new Dictionary<string, string> {
                { "Id", _recordId }, { "TextIdentifier", "translations_title_text" }, { "DefaultText", "Translations" }, { "Classification", "Pages" },
                { "Traduccions[0].LanguageCode", "1" }, { "Traduccions[0].TranslationText", "Translations" }, { "Traduccions[1].LanguageCode", "2" }, { "Traduccions[1].TranslationText", "Traducciones" },
                { "Traduccions[2].LanguageCode", _code }, { "Traduccions[2].TranslationText", pText + _code } });

            Assert.Contains("updated successfully", await _edit("First "));
            // Another existing record, forgot_password_title_text, must show Accounts as the
            // selected classification on its edit page.
            Assert.Contains("selected=\"selected\" value=\"Accounts\"", await _site.GetAsync("/AdminTranslator/Edit?pId=" + EditId(await GridAsync(_site, "AdminTranslator", "TextIdentifier=forgot_password_title_text"))));
            await _site.PostAsync("/AdminTranslator/GenerateResourceFile?pLanguajeId=" + _code, new Dictionary<string, string>());
            Assert.Contains("<h2>First " + _code, await _site.GetAsync("/AdminTranslator"));

            await _edit("Second ");
            // Saving alone leaves the heading on the previously generated text.
            Assert.Contains("<h2>First " + _code, await _site.GetAsync("/AdminTranslator"));
            await _site.PostAsync("/AdminTranslator/GenerateResourceFile?pLanguajeId=" + _code, new Dictionary<string, string>());
            Assert.Contains("<h2>Second " + _code, await _site.GetAsync("/AdminTranslator"));
        }

        /// <summary>
        /// Adds a language and checks a second add is refused. The edit is accepted only when the
        /// form carries its token, and the language is deleted from its confirmation page.
        /// </summary>
        [Fact]
        public async Task LanguageIsAddedRefusedTwiceEditedAndDeleted()
        {
            var _site = await AdminAsync();
            string _code = Unique("l");
            var _language = new Dictionary<string, string> { { "CodeLanguage", _code }, { "Language", "Lang " + _code }, { "Status", "true" } };

            Assert.Contains("created successfully", await _site.SubmitAsync("/AdminLanguage/AddLanguage", "/AdminLanguage/AddLanguage", _language));
            Assert.Contains("The Language aldeady exist", await _site.SubmitAsync("/AdminLanguage/AddLanguage", "/AdminLanguage/AddLanguage", _language));
            // Singleline lets .*? cross the lines of the row; being lazy, it stops at the first
            // edit link after the cell holding the code.
            string _id = Regex.Match(await GridAsync(_site, "AdminLanguage", ""), "<td>" + _code + "</td>.*?Edit\\?pId=([0-9a-f-]+)", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("value=\"Lang " + _code, await _site.GetAsync("/AdminLanguage/Edit?pId=" + _id));

            var _edit = new Dictionary<string, string> { { "Id", _id }, { "CodeLanguage", _code }, { "Language", "Edited " + _code }, { "Status", "false" } };
            // Posted without the anti-forgery token, the edit is not accepted; SubmitAsync takes
            // the token from the edit page, and then it succeeds.
            Assert.DoesNotContain("updated successfully", await _site.PostAsync("/AdminLanguage/Edit", _edit));
            Assert.Contains("updated successfully", await _site.SubmitAsync("/AdminLanguage/Edit?pId=" + _id, "/AdminLanguage/Edit", _edit));
            Assert.Contains("Edited " + _code, await GridAsync(_site, "AdminLanguage", ""));
            // The delete is posted with the confirmation page's token and the id as pId.
            Assert.Contains("delete successfully", await _site.SubmitAsync("/AdminLanguage/DeleteLanguageConfirm?pId=" + _id, "/AdminLanguage/DeleteLanguage", new Dictionary<string, string> { { "pId", _id } }));
            Assert.DoesNotContain(_code, await GridAsync(_site, "AdminLanguage", ""));
        }

        /// <summary>
        /// Adds a classification, finds it by filter and edits it. The edited name is offered as an
        /// option when adding a translation, and an empty name is refused.
        /// </summary>
        [Fact]
        public async Task ClassificationIsAddedFilteredAndEdited()
        {
            var _site = await AdminAsync();
            string _name = Unique("Class");

            Assert.Contains("created successfully", await _site.PostAsync("/AdminTranslationClassification/Add", new Dictionary<string, string> { { "Classification", _name }, { "Status", "true" } }));
            string _grid = await GridAsync(_site, "AdminTranslationClassification", "Classification=" + _name);
            Assert.Contains(_name, _grid);
            Assert.Contains("value=\"" + _name, await _site.GetAsync("/AdminTranslationClassification/Edit?pId=" + Regex.Match(_grid, "Edit\\?pId=(\\d+)").Groups[1].Value));

            await _site.PostAsync("/AdminTranslationClassification/Edit", new Dictionary<string, string> { { "Id", Regex.Match(_grid, "Edit\\?pId=(\\d+)").Groups[1].Value }, { "Classification", _name + "Edited" }, { "Status", "true" } });
            // Filtering by the old name still finds the renamed entry, because the new name begins
            // with the old one.
            Assert.Contains(_name + "Edited", await GridAsync(_site, "AdminTranslationClassification", "Classification=" + _name));
            Assert.Contains("<option value=\"" + _name + "Edited\">", await _site.GetAsync("/AdminTranslator/Add"));
            Assert.Contains("Classification is required", await _site.PostAsync("/AdminTranslationClassification/Add", new Dictionary<string, string> { { "Classification", "" } }));
        }

        /// <summary>
        /// Five spreadsheet rows, numbered 2 to 6 in Fila. Row 2 has no identifier. Rows 3 and 4
        /// repeat one new identifier, so row 3 is a creation and row 4 is refused as already
        /// existing. Row 5 is new with a translation but no default text. Row 6 changes the
        /// language 2 text of the existing login_title_text without creating an administrator
        /// record.
        /// </summary>
        [Fact]
        public async Task ImportFileMarksRowsWithoutIdentifierRepeatedOrNewWithoutDefaultText()
        {
            var _site = await AdminAsync();
            string _new = Unique("test_import_"), _repeated = Unique("test_import_");

            string _answer = await ImportAsync(_site, Workbook(new[] { "", "No identifier", "", "", "" }, new[] { _repeated, "Once", "", "", "" }, new[] { _repeated, "Twice", "", "", "" },
                new[] { _new, "", "", "", "Sin texto" }, new[] { "login_title_text", "", "", "", "Entrar" }), "rows.xlsx", "2");

            Assert.Contains("\"Fila\":2,\"ActionTranlationByLanguage\":null,\"ActionTranslatorAdministrator\":null,\"Classification\":\"\",\"DefaultText\":\"No identifier\",\"Description\":\"\",\"ErrorDescription\":\"TextIdentifier is required\"", _answer);
            Assert.Contains("\"Fila\":4,\"ActionTranlationByLanguage\":null,\"ActionTranslatorAdministrator\":null,\"Classification\":\"\",\"DefaultText\":\"Twice\",\"Description\":\"\",\"ErrorDescription\":\"TextIdentifier already exists\"", _answer);
            // Row 3 has no translation, so its language action is N/A while the record itself is
            // created.
            Assert.Contains("\"Fila\":3,\"ActionTranlationByLanguage\":\"N/A\",\"ActionTranslatorAdministrator\":\"Creation\"", _answer);
            Assert.Contains("\"Fila\":5,\"ActionTranlationByLanguage\":\"Creation\",\"ActionTranslatorAdministrator\":\"Creation\",\"Classification\":\"\",\"DefaultText\":\"\",\"Description\":\"\",\"ErrorDescription\":\"DefaultText is required for new records\"", _answer);
            Assert.Contains("\"Fila\":6,\"ActionTranlationByLanguage\":\"Modification\",\"ActionTranslatorAdministrator\":\"N/A\"", _answer);
        }

        [Fact]
        public async Task ImportFileRefusesFilesThatAreNotExcel()
        {
            var _site = await AdminAsync();

            // A non-Excel extension is refused outright. An .xlsx name whose bytes are not a
            // workbook passes that check and answers with an error description.
            Assert.Contains("You may attach only excel files", await ImportAsync(_site, new byte[] { 1, 2, 3 }, "notes.txt", "2"));
            Assert.Contains("\"ErrorDescription\":\"", await ImportAsync(_site, new byte[] { 1, 2, 3 }, "fake.xlsx", "2"));
        }

        /// <summary>
        /// The language code is unique, so at first no resource file exists for it. The lookup then
        /// falls from the language text to the default text and then to the identifier itself, and
        /// an unknown identifier also comes back unchanged.
        /// </summary>
        [Fact]
        public void TranslatorTakesTheResourceFileThenTheLanguageTextThenTheDefaultTextThenTheIdentifier()
        {
            string _language = Unique("fallback");
            var _translator = new TranslatorUtility(new FakeTranslations(
                new TranslatorLanguageDTO { TextIdentifier = "with_text", DefaultText = "Default", Traduccions = new List<TraduccionsDTO> { new TraduccionsDTO { LanguageCode = _language, TranslationText = "Language text" } } },
                new TranslatorLanguageDTO { TextIdentifier = "without_text", DefaultText = "Default" },
                new TranslatorLanguageDTO { TextIdentifier = "without_default" }));

            Assert.Equal("Language text", _translator.TranslateTextByIdentifier("with_text", _language));
            Assert.Equal("Default", _translator.TranslateTextByIdentifier("without_text", _language));
            Assert.Equal("without_default", _translator.TranslateTextByIdentifier("without_default", _language));
            Assert.Equal("unknown", _translator.TranslateTextByIdentifier("unknown", _language));

            // A resource file at this language's path puts its value ahead of the stored language
            // text, while identifiers missing from the file fall back as before. The finally block
            // removes the file so it cannot affect other runs.
            string _path = TranslationResourceFile.GetPath(_language);
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, "{\"with_text\": \"From the file\"}");
            try
            {
                Assert.Equal("From the file", _translator.TranslateTextByIdentifier("with_text", _language));
                Assert.Equal("Default", _translator.TranslateTextByIdentifier("without_text", _language));
            }
            finally
            {
                File.Delete(_path);
            }
        }

        /// <summary>
        /// Translations looked up by identifier, kept in memory
        /// </summary>
        private class FakeTranslations : ITranslatorMongoService
        {
            /// <summary>
            /// The records given to the constructor, kept in the order passed.
            /// </summary>
            private readonly TranslatorLanguageDTO[] translations;

            public FakeTranslations(params TranslatorLanguageDTO[] pTranslations)
            {
                translations = pTranslations;
            }

            /// <summary>
            /// Returns the first record with that identifier, or null when none has it, which is
            /// the case the unknown identifier exercises.
            /// </summary>
            public TranslatorLanguageDTO GetTagsByText(string pTextIdentifier) => translations.FirstOrDefault(x => x.TextIdentifier == pTextIdentifier);

            /// <summary>
            /// Every other member throws NotSupportedException, so the fallback test fails at once
            /// if the lookup reaches anything but GetTagsByText.
            /// </summary>
            public List<TranslatorLanguageDTO> GetTagsLikeText(string pTextIdentifier, string pDefaultText, string pDescription) => throw new NotSupportedException();
            public Task InsertTranslator(TranslatorLanguageDTO pTranslator) => throw new NotSupportedException();
            public Task UpdateTranslatorAsync(Guid pId, TranslatorLanguageDTO pTranslator) => throw new NotSupportedException();
            public Task UpsertImportTranslator(string pTextIdentifier, TranslatorLanguageDTO pTranslator) => throw new NotSupportedException();
            public Task<IEnumerable<TranslatorLanguageDTO>> GetTranslatorAsync(FilterTranslatorDTO pFilter) => throw new NotSupportedException();
            public Task<IEnumerable<TranslatorLanguageDTO>> GetTranslatorAsync(int pPage, int pPageSize, FilterTranslatorDTO pFilter) => throw new NotSupportedException();
            public Task<int> GetAllNumberOfItemsAsync(FilterTranslatorDTO pFilter) => throw new NotSupportedException();
            public Task<TranslatorLanguageDTO> GetRecordByIdAsync(Guid pId) => throw new NotSupportedException();
        }
    }
}
