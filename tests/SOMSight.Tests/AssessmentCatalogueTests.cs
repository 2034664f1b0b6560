/*
 * Drives the admin catalogue screens over HTTP as a signed-in administrator with a tenant chosen,
 * and checks assessment types, questions and recommendations through their create, edit, grid and
 * delete actions. Each test makes its own type with a GUID-suffixed name, so grids filtered by
 * that name see only that test's rows and tests do not collide on shared data. The add actions do
 * not return ids, so the helpers read ids back by matching the returned HTML with regular
 * expressions. The order is therefore always the same: create, read the grid, then use the scraped
 * id to edit and delete. Responses are judged only by the text they contain, such as the success
 * or refusal messages.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// The assessment catalogue over HTTP: types, questions with scored options and advanced follow-up options, recommendations;
    /// run apart, as another test's assessment list gives its user a summary of every type, after which the type cannot be deleted
    /// </summary>
    [Collection(nameof(AssessmentCatalogueTests))]
    public class AssessmentCatalogueTests
    {
        /// <summary>
        /// Signs in, then posts the tenant choice before anything else, so every later request made
        /// with this client comes after the selection.
        /// </summary>
        private static async Task<SiteClient> AdminAsync()
        {
            var _site = new SiteClient();
            await _site.SignInAsync("admin@somsight.local", "Admin123!");
            await _site.PostAsync("/AdminChooseATenant/SetSelectedTenantId", new Dictionary<string, string> { { "optTenant", "00000000-0000-0000-0000-000000000001" } });
            return _site;
        }

        /// <summary>
        /// Creates a type through the add page and returns its id. The id is read from the type
        /// grid filtered by the name, as the number in the cell just before the name cell. Every
        /// translated field gets the name plus its own suffix. For example,
        /// TranslatorAdministratorModuleNameBasicTI becomes name_ModuleNameBasicTI, which the edit
        /// page check later looks for.
        /// </summary>
        private static async Task<int> CreateTypeAsync(SiteClient pSite, string pName)
        {
            var _form = new Dictionary<string, string> { { "TranslatorAdministratorTI", pName } };
            foreach (var _field in new[] { "ModuleNameTI", "ModuleDescriptionTI", "ModuleNameBasicTI", "ModuleNameAdvancedTI" })
                _form["TranslatorAdministrator" + _field] = pName + "_" + _field;
            Assert.Contains("created successfully", await pSite.SubmitAsync("/AdminAssessmentType/AddAssessmentType", "/AdminAssessmentType/AddAssessmentType", _form));
            var _grid = await pSite.PostAsync("/AdminAssessmentType/GridListCallBack", new Dictionary<string, string> { { "TranslatorAdministratorTI", pName } });
            // The name goes into the pattern unescaped. The names the tests pass are a prefix plus
            // GUID hex digits and underscores, so they match literally. With no match,
            // Groups[1].Value is empty and int.Parse throws, failing the test at this point.
            return int.Parse(Regex.Match(_grid, "<td>(\\d+)</td>\\s*<td>" + pName + "</td>").Groups[1].Value);
        }

        /// <summary>
        /// Posts a question with three basic options at maturity levels 1, 2 and 3, plus pAdvanced
        /// advanced options whose levels start at 2. For example, pAdvanced 2 gives _adv0 at level
        /// 2 and _adv1 at level 3. It returns the raw response so callers can check the message;
        /// the question id must then be scraped from the grid with QuestionId.
        /// </summary>
        private static Task<string> AddQuestionAsync(SiteClient pSite, int pTypeId, string pText, int pOrder, int pAdvanced = 0)
        {
            var _form = new Dictionary<string, string> { { "objQuestion.AssessmentTypeId", pTypeId.ToString() }, { "objQuestion.TranslatorAdministratorText", pText }, { "objQuestion.DisplayOrder", pOrder.ToString() } };
            for (var i = 0; i < 3; i++)
            {
                _form["ListObjOptions[" + i + "].TranslatorAdministratorText"] = pText + "_opt" + i;
                _form["ListObjOptions[" + i + "].MaturityLevelId"] = (i + 1).ToString();
            }
            for (var i = 0; i < pAdvanced; i++)
            {
                _form["ListObjAdvance[" + i + "].TranslatorAdministratorText"] = pText + "_adv" + i;
                _form["ListObjAdvance[" + i + "].MaturityLevelId"] = (i + 2).ToString();
            }
            return pSite.PostAsync("/AdminAssessmentQuestion/AddQuestion", _form);
        }

        /// <summary>
        /// Loads the confirm page for pId first and then submits pId to the delete action, so the
        /// page URL and the posted form carry the same id.
        /// </summary>
        private static Task<string> DeleteAsync(SiteClient pSite, string pController, string pConfirm, string pAction, int pId)
        {
            return pSite.SubmitAsync("/" + pController + "/" + pConfirm + "?pId=" + pId, "/" + pController + "/" + pAction, new Dictionary<string, string> { { "pId", pId.ToString() } });
        }

        /// <summary>
        /// Finds the question text and takes the first AssessmentQuestion= id after it. The lazy
        /// [\s\S]*? stops at the nearest link, so the id returned is the one on the same row as the
        /// text, not one from a later row.
        /// </summary>
        private static int QuestionId(string pGrid, string pText)
        {
            return int.Parse(Regex.Match(pGrid, pText + "</td>[\\s\\S]*?AssessmentQuestion=(\\d+)").Groups[1].Value);
        }

        [Fact]
        public async Task AssessmentTypeIsCreatedEditedGivenAnIconAndDeleted()
        {
            var _site = await AdminAsync();
            var _name = "t_type_" + Guid.NewGuid().ToString("N");
            var _id = await CreateTypeAsync(_site, _name);
            Assert.Contains("Assessment types", await _site.GetAsync("/AdminAssessmentType"));
            // The lookup is asked with ADMIN_HOME in upper case and must still return the
            // lower-case identifier; the recommendation test asks the same thing with admin_home.
            Assert.Contains("\"TextIdentifier\":\"admin_home_title_text\"", await _site.GetAsync("/AdminAssessmentType/TextIdentifierCharge?textIdentifier=ADMIN_HOME"));

            var _edit = await _site.GetAsync("/AdminAssessmentType/Edit?pId=" + _id);
            Assert.Contains(_name + "_ModuleNameBasicTI", _edit);
            // Sends every translated field, but only the basic module name is read back, so the
            // other fields get short throwaway values.
            Assert.Contains("updated successfully", await _site.PostAsync("/AdminAssessmentType/Edit", new Dictionary<string, string> { { "Id", _id.ToString() }, { "TranslatorAdministratorTI", _name },
                { "TranslatorAdministratorModuleNameTI", "m" }, { "TranslatorAdministratorModuleDescriptionTI", "d" }, { "TranslatorAdministratorModuleNameBasicTI", _name + "_basic2" }, { "TranslatorAdministratorModuleNameAdvancedTI", "a" } }));
            Assert.Contains(_name + "_basic2", await _site.GetAsync("/AdminAssessmentType/Edit?pId=" + _id));

            // The bytes are sent as icon.png with content type image/png, and this upload must
            // answer success 1.
            var _png = new ByteArrayContent(Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGP4z8DwHwAFAAH/iZk9HQAAAABJRU5ErkJggg=="));
            _png.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");
            var _upload = new MultipartFormDataContent { { new StringContent(_id.ToString()), "pAssessmentTypeId" }, { new StringContent("png|jpg"), "accept" }, { new StringContent("assessmenttype-iconname"), "standarfilename" }, { _png, "file", "icon.png" } };
            Assert.Contains("\"success\":1", await _site.PostAsync("/AdminAssessmentType/UploadImageAssessmentType", _upload));
            // The same upload is repeated with a two-byte body named icon.exe and exe in the
            // accept field. The action must answer success 2 rather than 1, whatever the accept
            // field lists.
            var _exe = new MultipartFormDataContent { { new StringContent(_id.ToString()), "pAssessmentTypeId" }, { new StringContent("png|exe"), "accept" }, { new StringContent("assessmenttype-iconname"), "standarfilename" }, { new ByteArrayContent(new byte[] { 77, 90 }), "file", "icon.exe" } };
            Assert.Contains("\"success\":2", await _site.PostAsync("/AdminAssessmentType/UploadImageAssessmentType", _exe));
            // The icon path is built from the type id and the standard file name posted above,
            // with the .png extension of the file that was accepted.
            Assert.Contains("/Content/AssessmentTypes/" + _id + "/assessmenttype-iconname.png", await _site.GetAsync("/AdminAssessmentType/UpdateTenantImages?pId=" + _id));

            Assert.Contains("delete successfully", await DeleteAsync(_site, "AdminAssessmentType", "DeleteAssessmentTypeConfirm", "DeleteAssessmentType", _id));
            // The GUID suffix makes any hit in the filtered grid this very type, so its absence
            // shows the delete took effect.
            Assert.DoesNotContain(_name, await _site.PostAsync("/AdminAssessmentType/GridListCallBack", new Dictionary<string, string> { { "TranslatorAdministratorTI", _name } }));
        }

        [Fact]
        public async Task QuestionWithOptionsAndAdvancedOptionsIsCreatedEditedAndDeleted()
        {
            var _site = await AdminAsync();
            var _name = "t_q_" + Guid.NewGuid().ToString("N");
            var _type = await CreateTypeAsync(_site, _name);
            // The questions page of the new type shows its name, and the add page offers the
            // advanced option fields that AddQuestionAsync posts.
            Assert.Contains(_name, await _site.GetAsync("/AdminAssessmentQuestion?idAssessmentType=" + _type));
            Assert.Contains("ListObjAdvance[0].TranslatorAdministratorText", await _site.GetAsync("/AdminAssessmentQuestion/AddAssessmentQuestion?pidAssessmentTypeId=" + _type));
            Assert.Contains("\"TranslatorAdministratorTI\":\"" + _name + "\"", await _site.GetAsync("/AdminAssessmentQuestion/GetAssessmentTypes"));
            // The test expects maturity level 3 to carry code C; that is the level
            // AddQuestionAsync gives to _opt2.
            Assert.Contains("{\"Id\":3,\"Code\":\"C\"", await _site.GetAsync("/AdminAssessmentQuestion/GetAssessmentMaturity"));

            // Asking for two advanced options gives the question five options in all, three basic
            // and two advanced, which the GetOptions counts below check.
            Assert.Contains("created successfully", await AddQuestionAsync(_site, _type, _name + "_q", 1, 2));
            // The grid callback takes its filters from the posted form, so an empty form lists
            // every question of the type.
            var _id = QuestionId(await _site.PostAsync("/AdminAssessmentQuestion/GridListCallBack?pidAssessmentTypeId=" + _type, new Dictionary<string, string>()), _name + "_q");
            var _edit = await _site.GetAsync("/AdminAssessmentQuestion/Edit?AssessmentQuestion=" + _id);
            Assert.Contains("value=\"" + _name + "_q_opt2\"", _edit);
            var _options = await _site.GetAsync("/AdminAssessmentQuestion/GetOptions?AssessmentQuestion=" + _id);
            Assert.Equal(2, Regex.Matches(_options, "\"IsAdvanced\":true").Count);
            Assert.Equal(3, Regex.Matches(_options, "\"IsAdvanced\":false").Count);

            // Only the first Id in the search result is taken. That Id is the question whose
            // advanced options are listed next.
            var _followUp = Regex.Match(await _site.GetAsync("/AdminAssessmentQuestion/SearchAdvanceQuestion?AssessmentTypeId=" + _type + "&TextIdentifier=" + _name), "\"Id\":(\\d+)").Groups[1].Value;
            var _advanced = await _site.GetAsync("/AdminAssessmentQuestion/SearchAdvanceQuestionOption?Question=" + _followUp);
            // Picks the advanced option with DisplayOrder 2 of that question. Its id is what the
            // update below sends in ListObjAdvance[0].Id to target that option.
            var _advancedId = Regex.Match(_advanced, "\"Id\":(\\d+),\"AssessmentQuestionId\":" + _followUp + ",\"DisplayOrder\":2").Groups[1].Value;
            Assert.Contains(_name + "_q_adv1", _advanced);

            Assert.Contains("updated successfully", await _site.PostAsync("/AdminAssessmentQuestion/UpdateQuestion", new Dictionary<string, string> {
                { "objQuestion.Id", _id.ToString() }, { "objQuestion.AssessmentTypeId", _type.ToString() }, { "objQuestion.TranslatorAdministratorText", _name + "_q" }, { "objQuestion.DisplayOrder", "5" },
                { "ListObjAdvance[0].Id", _advancedId }, { "ListObjAdvance[0].TranslatorAdministratorText", _name + "_edited" }, { "ListObjAdvance[0].MaturityLevelId", "1" } }));
            // The closing quote in the expected text makes it match a JSON value that ends exactly
            // in _edited.
            Assert.Contains(_name + "_edited\"", await _site.GetAsync("/AdminAssessmentQuestion/SearchAdvanceQuestionOption?Question=" + _followUp));

            // The question is deleted first. Its option list then comes back empty, and only after
            // that is the type deleted, since a type with questions is refused, as
            // TypeIsNotDeletedWhileQuestionsUseIt shows.
            Assert.Contains("delete successfully", await DeleteAsync(_site, "AdminAssessmentQuestion", "DeleteAssessmentQuestionConfirm", "DeleteAssessmentQuestion", _id));
            Assert.Contains("\"Data\":[]", await _site.GetAsync("/AdminAssessmentQuestion/GetOptions?AssessmentQuestion=" + _id));
            Assert.Contains("delete successfully", await DeleteAsync(_site, "AdminAssessmentType", "DeleteAssessmentTypeConfirm", "DeleteAssessmentType", _type));
        }

        [Fact]
        public async Task RecommendationIsCreatedEditedAndDeleted()
        {
            var _site = await AdminAsync();
            var _name = "t_r_" + Guid.NewGuid().ToString("N");
            var _type = await CreateTypeAsync(_site, _name);
            Assert.Contains(_name, await _site.GetAsync("/AdminAssessmentRecommendation?idAssessmentType=" + _type));
            Assert.Contains("AddRecommendation", await _site.GetAsync("/AdminAssessmentRecommendation/AddAssessmentRecommendation?pidAssessmentTypeId=" + _type));
            Assert.Contains("\"TextIdentifier\":\"admin_home_title_text\"", await _site.GetAsync("/AdminAssessmentRecommendation/TextIdentifierCharge?textIdentifier=admin_home"));
            // Posts straight to the add action without loading the add page, with maturity level 2
            // and display order 1.
            Assert.Contains("created successfully", await _site.PostAsync("/AdminAssessmentRecommendation/AddRecommendation", new Dictionary<string, string> {
                { "AssessmentTypeId", _type.ToString() }, { "MaturityLevelId", "2" }, { "TextTranslationsTI", _name + "_rec" }, { "DisplayOrder", "1" } }));
            var _grid = await _site.PostAsync("/AdminAssessmentRecommendation/GridListCallBack?pidAssessmentTypeId=" + _type, new Dictionary<string, string>());
            // The type is new and holds one recommendation, so the first AssessmentRecommendation=
            // id in the grid is the one just made. The id stays a string because the edit forms
            // send it as text.
            var _id = Regex.Match(_grid, "AssessmentRecommendation=(\\d+)").Groups[1].Value;
            // Maturity level 2 is shown in the grid as Level B.
            Assert.Contains("Level B", _grid);

            Assert.Contains("value=\"" + _name + "_rec\"", await _site.GetAsync("/AdminAssessmentRecommendation/Edit?AssessmentRecommendation=" + _id));
            Assert.Contains("updated successfully", await _site.PostAsync("/AdminAssessmentRecommendation/UpdateRecommendation", new Dictionary<string, string> {
                { "Id", _id }, { "AssessmentTypeId", _type.ToString() }, { "MaturityLevelId", "3" }, { "TextTranslationsTI", _name + "_edited" }, { "DisplayOrder", "1" } }));
            Assert.Contains(_name + "_edited", await _site.GetAsync("/AdminAssessmentRecommendation/Edit?AssessmentRecommendation=" + _id));

            // Here the confirm page and the action share the name DeleteAssessmentRecommendation,
            // and the success message includes the word recommendation.
            Assert.Contains("recommendation was delete successfully", await DeleteAsync(_site, "AdminAssessmentRecommendation", "DeleteAssessmentRecommendation", "DeleteAssessmentRecommendation", int.Parse(_id)));
            Assert.DoesNotContain(_name + "_edited", await _site.PostAsync("/AdminAssessmentRecommendation/GridListCallBack?pidAssessmentTypeId=" + _type, new Dictionary<string, string>()));
        }

        [Fact]
        public async Task TypeIsNotDeletedWhileQuestionsUseIt()
        {
            var _site = await AdminAsync();
            var _name = "t_used_" + Guid.NewGuid().ToString("N");
            var _type = await CreateTypeAsync(_site, _name);
            await AddQuestionAsync(_site, _type, _name + "_q", 1);

            // The type has a question, so the delete is refused with this message and the type
            // stays listed on its questions page.
            Assert.Contains("associated with an assessment question", await DeleteAsync(_site, "AdminAssessmentType", "DeleteAssessmentTypeConfirm", "DeleteAssessmentType", _type));
            Assert.Contains(_name, await _site.GetAsync("/AdminAssessmentQuestion?idAssessmentType=" + _type));

            // Creates a second type with no questions. After the user's assessments are listed in
            // the admin grid, even this type can no longer be deleted, and the refusal reads the
            // same as above.
            var _empty = await CreateTypeAsync(_site, _name + "_e");
            await _site.PostAsync("/AdminUsers/GridUserAssessmentsListCallBack", new Dictionary<string, string> { { "pUserId", "00000000-0000-0000-0002-000000000002" } });
            Assert.Contains("associated with an assessment question", await DeleteAsync(_site, "AdminAssessmentType", "DeleteAssessmentTypeConfirm", "DeleteAssessmentType", _empty));
        }

        [Fact]
        public async Task GridsArePagedAndFiltered()
        {
            var _site = await AdminAsync();
            var _name = "t_grid_" + Guid.NewGuid().ToString("N");
            var _type = await CreateTypeAsync(_site, _name);
            // Adds three questions with display orders 1 to 3. The checks below expect q1 and q2
            // on the first page and q3 on the second, which implies two rows per page.
            for (var i = 1; i <= 3; i++)
                await AddQuestionAsync(_site, _type, _name + "_q" + i, i);
            var _grid = "/AdminAssessmentQuestion/GridListCallBack?pidAssessmentTypeId=" + _type;

            // Without a pPage field the first page is returned. The row count text counts all
            // three questions, not only those shown on the page.
            var _page1 = await _site.PostAsync(_grid, new Dictionary<string, string>());
            var _page2 = await _site.PostAsync(_grid, new Dictionary<string, string> { { "pPage", "2" } });
            Assert.Contains("3 rows", _page1);
            Assert.Contains(_name + "_q2", _page1);
            Assert.DoesNotContain(_name + "_q3", _page1);
            Assert.Contains(_name + "_q3", _page2);
            Assert.DoesNotContain(_name + "_q1", _page2);

            // Filtering with _Q3 in upper case still finds _q3, so the text filter ignores case.
            var _filtered = await _site.PostAsync(_grid, new Dictionary<string, string> { { "TranslatorAdministratorText", "_Q3" } });
            Assert.Contains("1 rows", _filtered);
            Assert.Contains(_name + "_q3", _filtered);
            // The type grid filtered by this test's name must hold exactly this one type.
            Assert.Contains("1 rows", await _site.PostAsync("/AdminAssessmentType/GridListCallBack", new Dictionary<string, string> { { "TranslatorAdministratorTI", _name } }));

            // Adds two recommendations at level 1 and one at level 2, posted without DisplayOrder,
            // so filtering by level 1 must count 2 rows.
            foreach (var _level in new[] { "1", "1", "2" })
                await _site.PostAsync("/AdminAssessmentRecommendation/AddRecommendation", new Dictionary<string, string> { { "AssessmentTypeId", _type.ToString() }, { "MaturityLevelId", _level }, { "TextTranslationsTI", _name + "_r" } });
            Assert.Contains("2 rows", await _site.PostAsync("/AdminAssessmentRecommendation/GridListCallBack?pidAssessmentTypeId=" + _type, new Dictionary<string, string> { { "MaturityLevelId", "1" } }));
        }
    }

    /// <summary>
    /// The catalogue's tests, run alone once the others have run
    /// </summary>
    [CollectionDefinition(nameof(AssessmentCatalogueTests), DisableParallelization = true)]
    public class AssessmentCatalogueCollection { }
}
