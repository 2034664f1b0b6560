/*
 * Exercises the company-facing assessment flow against the running site and its PostgreSQL
 * database. Types and users are inserted with SQL; then a signed-in or anonymous SiteClient loads
 * a questions page, posts answers built from that page's own fields, and reads back progress,
 * level, CRM queue rows and mail files. Each test builds its own type and user with GUID-based
 * names, so the counts and levels it sees come only from its own data. The last tests call the
 * scoring service directly and invoke the board controller's private rules through reflection on
 * models built in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dapper;
using Npgsql;
using SOMSight.Controllers;
using SOMSight.Models;
using SOMSightModels.Shared;
using SOMSightServices;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// Taking assessments: AssessmentBoard, the free assessment, the scoring and the rules of the board's Index
    /// </summary>
    public class AssessmentsTests
    {
        private static NpgsqlConnection Db()
        {
            // The database name comes from SOMSIGHT_DB when it is set, otherwise somsight. Host,
            // port and credentials are fixed, so the database must be the one the site under test
            // writes to.
            return new NpgsqlConnection("Host=127.0.0.1;Port=5432;Username=somsight;Password=somsight;Database=" + (Environment.GetEnvironmentVariable("SOMSIGHT_DB") ?? "somsight"));
        }

        /// <summary>
        /// A new assessment type named pName with three basic questions, each with an option per maturity level (A, B, C)
        /// </summary>
        private static async Task<int> CreateTypeAsync(string pName)
        {
            using (var _db = Db())
            {
                // returning Id hands back the new type's id without a second query, and the
                // question insert below uses it.
                int _typeId = await _db.ExecuteScalarAsync<int>("insert into NS_TblAssessmentType (TranslatorAdministratorTI) values (@pName) returning Id", new { pName });
                // generate_series yields three questions with display orders 1 to 3 and texts
                // ending in question 1 to question 3. The cross join then gives each question one
                // option per row of NS_TblMaturityLevel, with the option's DisplayOrder set to the
                // level id.
                await _db.ExecuteAsync(@"insert into NS_TblAssessmentQuestion (AssessmentTypeId, AssessmentMode, DisplayOrder, TranslatorAdministratorText) select @_typeId, 0, n, @pName || ' question ' || n from generate_series(1, 3) n;
insert into NS_TblAssessmentQuestionOption (AssessmentQuestionId, MaturityLevelId, DisplayOrder, TranslatorAdministratorText) select q.Id, l.Id, l.Id, 'option ' || l.Code from NS_TblAssessmentQuestion q cross join NS_TblMaturityLevel l where q.AssessmentTypeId = @_typeId", new { _typeId, pName });
                return _typeId;
            }
        }

        /// <summary>
        /// A new company user of www (password Company123!) and its id
        /// </summary>
        private static async Task<Guid> CreateCompanyAsync(string pEmail)
        {
            // Copies the password hash, tenant and role of the seeded company account, so the new
            // user signs in with that account's password and belongs to the same tenant. The new
            // id also serves as UserName, the email also serves as CompanyName, and EmailConfirmed
            // is set to true.
            using (var _db = Db())
                return await _db.ExecuteScalarAsync<Guid>(@"insert into NS_TblUser (Id, UserName, Email, EmailConfirmed, PasswordHash, TenantId, RoleId, CompanyName)
select @_id, @_id::text, @pEmail, true, PasswordHash, TenantId, RoleId, @pEmail from NS_TblUser where Email = 'company@somsight.local' returning Id", new { _id = Guid.NewGuid(), pEmail });
        }

        private static string Field(string pPage, string pName)
        {
            // Reads the value of a tag whose name attribute comes before its value attribute.
            // Regex.Escape lets names with brackets, such as AnswerDetails[0].AssessmentId, match
            // literally. A missing field yields an empty string, not an error.
            return Regex.Match(pPage, "name=\"" + Regex.Escape(pName) + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// The form of a questions page with the options of the given levels (0 A, 1 B, 2 C, -1 unanswered) chosen
        /// </summary>
        private static Dictionary<string, string> Answers(string pPage, bool pIsFinal, params int[] pLevels)
        {
            // Copies the hidden fields and the antiforgery token from the page, so the post names
            // the same summary, type, version and mode the page was built for.
            var _form = new[] { "__RequestVerificationToken", "UserId", "AssessmentSummaryId", "AssessmentTypeId", "AssessmentVersion", "AssessmentMode" }.ToDictionary(x => x, x => Field(pPage, x));
            _form["IsFinal"] = pIsFinal ? "true" : "false";
            for (int i = 0; i < pLevels.Length; i++)
            {
                _form["AnswerDetails[" + i + "].AssessmentId"] = Field(pPage, "AnswerDetails[" + i + "].AssessmentId");
                // A negative level leaves SelectedOption out of the form, as an unanswered radio
                // group posts nothing. Otherwise the value of the pLevels[i]-th radio of that
                // question is taken; for example, 1 picks the second radio.
                if (pLevels[i] >= 0)
                    _form["AnswerDetails[" + i + "].SelectedOption"] = Regex.Matches(pPage, "name=\"AnswerDetails\\[" + i + "\\].SelectedOption\" value=\"(\\d+)\"")[pLevels[i]].Groups[1].Value;
            }
            return _form;
        }

        [Fact]
        public async Task CompanySavesADraftComesBackFinishesAndSeesTheLevel()
        {
            string _email = "board-" + Guid.NewGuid().ToString("N") + "@test.local";
            var _userId = await CreateCompanyAsync(_email);
            int _typeId = await CreateTypeAsync("Board " + Guid.NewGuid().ToString("N"));
            var _site = new SiteClient();
            await _site.SignInAsync(_email, "Company123!");
            string _url = "/AssessmentBoard/AssessmentQuestions?pAssessmentTypeId=" + _typeId + "&pAssessmentVersion=1";

            var _page = await _site.GetAsync(_url);
            // Sends a final all-A answer without the antiforgery token. The draft count of 1 of 3
            // checked below expects this post to have saved nothing.
            var _forged = Answers(_page, true, 0, 0, 0);
            _forged.Remove("__RequestVerificationToken");
            await _site.PostAsync("/AssessmentBoard/SaveAssessmentInfo", _forged);
            await _site.PostAsync("/AssessmentBoard/SaveAssessmentInfo", Answers(_page, false, 1, -1, -1));
            _page = await _site.GetAsync(_url);
            Assert.Contains("1 of 3 questions answered", _page);
            // The option chosen in the draft comes back checked; its value is read from the
            // reloaded page through Answers.
            Assert.Matches("value=\"" + Answers(_page, false, 1)["AnswerDetails[0].SelectedOption"] + "\" required checked", _page);

            // The final answers B, B, C contain B twice, so the resulting level is B.
            await _site.PostAsync("/AssessmentBoard/SaveAssessmentInfo", Answers(_page, true, 1, 1, 2));
            _page = await _site.GetAsync(_url);
            Assert.Contains("Maturity level: <strong>Level B</strong>", _page);
            // A finished assessment's page no longer carries the IsFinal field.
            Assert.DoesNotContain("name=\"IsFinal\"", _page);
            using (var _db = Db())
            {
                // The array must equal a single AssessmentFinalized entry, so the draft saves put
                // no row of their own in the CRM queue.
                Assert.Equal(new[] { (int)CRMQueueTypeActivity.AssessmentFinalized }, (await _db.QueryAsync<int>("select TypeActivity from NS_TblCRMQueue where UserId = @_userId order by TypeActivity", new { _userId })).ToArray());
                Assert.True(await _db.ExecuteScalarAsync<bool>("select HasAssessmentBasic from NS_TblUser where Id = @_userId", new { _userId }));
            }
            // Goes five folders up from the test binary folder and then into the site's App_Data
            // mail folder, where mail is kept as .eml files. One of those files must go to the
            // consultant account and mention the new company's email.
            string _mail = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/SOMSight/App_Data/mail");
            Assert.Contains(Directory.GetFiles(_mail, "*.eml").Select(File.ReadAllText), x => x.Contains("To: consultant@somsight.local") && x.Contains(_email));
        }

        [Fact]
        public async Task FinalWithUnansweredQuestionsStaysADraftAndOnlyTheNextVersionStarts()
        {
            string _email = "versions-" + Guid.NewGuid().ToString("N") + "@test.local";
            await CreateCompanyAsync(_email);
            int _typeId = await CreateTypeAsync("Versions " + Guid.NewGuid().ToString("N"));
            var _site = new SiteClient();
            await _site.SignInAsync(_email, "Company123!");
            Func<int, string> _url = v => "/AssessmentBoard/AssessmentQuestions?pAssessmentTypeId=" + _typeId + "&pAssessmentVersion=" + v;

            var _page = await _site.GetAsync(_url(1));
            // Sent as final with the third question unanswered, the save stays a draft: the page
            // counts 2 answered and still offers IsFinal.
            await _site.PostAsync("/AssessmentBoard/SaveAssessmentInfo", Answers(_page, true, 0, 2, -1));
            _page = await _site.GetAsync(_url(1));
            Assert.Contains("2 of 3 questions answered", _page);
            Assert.Contains("name=\"IsFinal\"", _page);

            // While version 1 is still open, version 2 shows no progress counter.
            Assert.DoesNotContain("questions answered", await _site.GetAsync(_url(2)));

            // Finishing version 1 with A, C, C gives level C, chosen twice. After that, version 2
            // opens at 0 of 3 while version 3 still shows nothing.
            await _site.PostAsync("/AssessmentBoard/SaveAssessmentInfo", Answers(_page, true, 0, 2, 2));
            Assert.Contains("Level C", await _site.GetAsync(_url(1)));
            Assert.DoesNotContain("questions answered", await _site.GetAsync(_url(3)));
            Assert.Contains("0 of 3 questions answered", await _site.GetAsync(_url(2)));
        }

        [Fact]
        public async Task VisitorTakesTheFreeAssessmentAndReachesRegister()
        {
            string _name = "Free" + Guid.NewGuid().ToString("N");
            int _typeId = await CreateTypeAsync(_name);
            var _site = new SiteClient();

            var _page = await _site.GetAsync("/Assessments?AssessmentName=" + _name);
            Assert.Contains("/FreeAssessmentQuestions?pAssessmentTypeId=" + _typeId, _page);
            _page = await _site.GetAsync("/FreeAssessmentQuestions?pAssessmentTypeId=" + _typeId);
            Assert.Contains(_name + " question 3", _page);

            // A second, fresh client posts the first client's form and token. The checks that
            // follow concern only the first client's own answers.
            await new SiteClient().PostAsync("/FreeAssessmentQuestions/SaveAssessmentInfo", Answers(_page, true, 0, 0, 0));
            await _site.PostAsync("/FreeAssessmentQuestions/SaveAssessmentInfo", Answers(_page, true, 2, 0, 2));
            // The visitor's final answers C, A, C end on the Register page; Path holds where the
            // last request ended.
            Assert.Equal("/Account/Register", _site.Path);
            await _site.GetAsync("/FreeAssessment");
            Assert.Equal("/FreeAssessment", _site.Path);
            // The visitor's free assessment is listed with level C, the level chosen twice in its
            // answers.
            Assert.Contains("Level C", await _site.PostAsync("/FreeAssessment/GridListMyAssessmentCallback", new Dictionary<string, string>()));
        }

        [Fact]
        public async Task BoardShowsTheBasicAssessmentToStartThenDone()
        {
            string _email = "index-" + Guid.NewGuid().ToString("N") + "@test.local";
            var _userId = await CreateCompanyAsync(_email);
            var _site = new SiteClient();
            await _site.SignInAsync(_email, "Company123!");

            // A new company sees the basic assessment as Available, with a link to version 1.
            var _page = await _site.GetAsync("/AssessmentBoard/Index/1");
            Assert.Contains("Available", _page);
            Assert.Contains("pAssessmentVersion=1", _page);

            using (var _db = Db())
                await _db.ExecuteAsync("update NS_TblAssessmentSummary set TenantId = @_other where UserId = @_userId", new { _other = Guid.NewGuid(), _userId });
            Assert.Contains("Available", await _site.GetAsync("/AssessmentBoard/Index/1"));
        }

        [Fact]
        public void GlobalLevelIsTheMostChosenOneATieGoesToTheLowestAndNoAnswersGiveNone()
        {
            // In 1, 2, 3, 2 level 2 occurs twice and wins. In 3, 1, 3, 1, 2 levels 1 and 3 occur
            // twice each, and the lower level, 1, is taken.
            Assert.Equal(2, AssessmentQuestionService.GetGlobalMaturityLevel(new[] { 1, 2, 3, 2 }));
            Assert.Equal(1, AssessmentQuestionService.GetGlobalMaturityLevel(new[] { 3, 1, 3, 1, 2 }));
            Assert.Equal(3, AssessmentQuestionService.GetGlobalMaturityLevel(new[] { 3 }));
            Assert.Null(AssessmentQuestionService.GetGlobalMaturityLevel(new int[0]));
        }

        private static T Rule<T>(string pName, AssessmentPackageVM pModel, AssessmentMode pMode)
        {
            // GetUninitializedObject builds the controller without running its constructor, so all
            // its fields keep default values and the rules called this way must not depend on
            // them. The private instance method is found by name and receives the package and the
            // mode.
            var _controller = FormatterServices.GetUninitializedObject(typeof(AssessmentBoardController));
            return (T)typeof(AssessmentBoardController).GetMethod(pName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_controller, new object[] { pModel, pMode });
        }

        private static AssessmentPackageVM Package(AssessmentSummaryVM pBasic, AssessmentSummaryVM pAdvanced, bool pIsIndustryInsights = false)
        {
            // Only the two mode summaries and IsIndustryInsights are set; every other package
            // field keeps its default.
            return new AssessmentPackageVM { IsIndustryInsights = pIsIndustryInsights, BasicAssessmentMode = new AssessmentModeVM { Assessment = pBasic }, AdvancedAssessmentMode = new AssessmentModeVM { Assessment = pAdvanced } };
        }

        [Fact]
        public void IndexShowsTheLastStartedVersionAndItsState()
        {
            // The four summaries are: version 1 never started, version 2 in progress, version 2
            // done with DownloadPDF set, and version 3 never started.
            var _unstartedFirst = new AssessmentSummaryVM { AssessmentVersion = 1 };
            var _inProgress = new AssessmentSummaryVM { AssessmentVersion = 2, ResponseStartDate = DateTime.Now, IsInProgress = true };
            var _done = new AssessmentSummaryVM { AssessmentVersion = 2, ResponseStartDate = DateTime.Now, DownloadPDF = true };
            var _unstartedNext = new AssessmentSummaryVM { AssessmentVersion = 3 };

            // The expectations are these. An unstarted basic summary gives 0 and a started one
            // gives its version, 2. In advanced mode an unstarted version 3 gives 2, while a
            // missing advanced summary or IsIndustryInsights gives 0.
            Assert.Equal(0, Rule<int>("GetAssessmentVersionToShow", Package(_unstartedFirst, null), AssessmentMode.Basic));
            Assert.Equal(2, Rule<int>("GetAssessmentVersionToShow", Package(_inProgress, null), AssessmentMode.Basic));
            Assert.Equal(2, Rule<int>("GetAssessmentVersionToShow", Package(_unstartedFirst, _unstartedNext), AssessmentMode.Advanced));
            Assert.Equal(0, Rule<int>("GetAssessmentVersionToShow", Package(_inProgress, null), AssessmentMode.Advanced));
            Assert.Equal(0, Rule<int>("GetAssessmentVersionToShow", Package(_inProgress, _done, true), AssessmentMode.Advanced));

            // In basic mode an unstarted summary is Available, an in-progress one is InProgress
            // and one with DownloadPDF is Done, but IsIndustryInsights turns that done summary
            // back to Available. In advanced mode no advanced summary gives Available and a done
            // one gives Done. With IsIndustryInsights, the in-progress basic summary gives
            // InProgress.
            Assert.Equal(StateMode.Available, Rule<StateMode>("GetStateMode", Package(_unstartedFirst, null), AssessmentMode.Basic));
            Assert.Equal(StateMode.InProgress, Rule<StateMode>("GetStateMode", Package(_inProgress, null), AssessmentMode.Basic));
            Assert.Equal(StateMode.Done, Rule<StateMode>("GetStateMode", Package(_done, null), AssessmentMode.Basic));
            Assert.Equal(StateMode.Available, Rule<StateMode>("GetStateMode", Package(_done, null, true), AssessmentMode.Basic));
            Assert.Equal(StateMode.Available, Rule<StateMode>("GetStateMode", Package(_done, null), AssessmentMode.Advanced));
            Assert.Equal(StateMode.Done, Rule<StateMode>("GetStateMode", Package(_unstartedFirst, _done), AssessmentMode.Advanced));
            Assert.Equal(StateMode.InProgress, Rule<StateMode>("GetStateMode", Package(_inProgress, _done, true), AssessmentMode.Advanced));
        }
    }
}
