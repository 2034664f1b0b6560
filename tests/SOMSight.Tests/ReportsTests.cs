/*
 * Checks report delivery. Each test seeds its own company, assessment type, recommendations and
 * assessment summary straight into PostgreSQL through Dapper, then signs in as that company or as
 * the administrator with SiteClient and requests pages and files. PDFs are turned into text with
 * the external pdftotext tool, and Word files are read as the XML inside their zip, so assertions
 * can look for the seeded recommendation texts. A GUID in every seeded name keeps each test's rows
 * and email apart from other runs. Consultant actions on AdminCompany answer JSON, and UploadAsync
 * and ActAsync pull its success value out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dapper;
using Npgsql;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// Reports: the recommendation PDFs, the Word and advanced downloads, and the consultants' AdminCompany review
    /// </summary>
    public class ReportsTests
    {
        /// <summary>
        /// Posted as the tenant when the administrator chooses one, and written as the TenantId of
        /// each seeded summary, so the two uses must stay equal.
        /// </summary>
        private const string WWW = "00000000-0000-0000-0000-000000000001";
        /// <summary>
        /// Shared empty form. It is only passed to PostAsync, which does not add to it; SubmitAsync
        /// writes a token into the dictionary it is given and must not receive this one.
        /// </summary>
        private static readonly Dictionary<string, string> None = new Dictionary<string, string>();

        private static NpgsqlConnection Db()
        {
            // Returns an unopened connection, which Dapper opens for each call and closes again.
            // The database name comes from SOMSIGHT_DB when that variable is set.
            return new NpgsqlConnection("Host=127.0.0.1;Port=5432;Username=somsight;Password=somsight;Database=" + (Environment.GetEnvironmentVariable("SOMSIGHT_DB") ?? "somsight"));
        }

        /// <summary>
        /// A new company (password Company123!) of www with version 1 of a new assessment type in pMode, at level A (finished or
        /// not); the type has two level-A recommendations "pName A1/A2" and one level-B "pName B1" in the basic mode
        /// </summary>
        private static async Task<(Guid User, int Type, string Email)> SeedAsync(string pName, int pMode, bool pFinished)
        {
            using (var _db = Db())
            {
                var _user = Guid.NewGuid();
                string _email = pName.Replace(' ', '-') + "@test.local";
                await _db.ExecuteAsync(@"insert into NS_TblUser (Id, UserName, Email, EmailConfirmed, PasswordHash, TenantId, RoleId, CompanyName, ContactName)
select @_user, @_user::text, @_email, true, PasswordHash, TenantId, RoleId, @pName, 'Tester' from NS_TblUser where Email = 'company@somsight.local'", new { _user, _email, pName });
                // The returning clause gives the new assessment type's id, which keys every later
                // row.
                int _type = await _db.ExecuteScalarAsync<int>("insert into NS_TblAssessmentType (TranslatorAdministratorTI) values (@pName) returning Id", new { pName });
                // Inserts three mode-0 recommendations: A1 and A2 at maturity level 1 with display
                // orders 1 and 2, and B1 at level 2. The summary is version 1 in pMode at global
                // level A. Its end date is now when finished; otherwise the case without else
                // leaves it null, which makes the assessment unfinished.
                await _db.ExecuteAsync(@"insert into NS_TblRecommendation (AssessmentTypeId, AssessmentMode, MaturityLevelId, DisplayOrder, TextTranslationsTI) values
    (@_type, 0, 1, 1, @pName || ' A1'), (@_type, 0, 1, 2, @pName || ' A2'), (@_type, 0, 2, 1, @pName || ' B1');
insert into NS_TblAssessmentSummary (UserId, TenantId, AssessmentTypeId, AssessmentVersion, AssessmentMode, GlobalMaturityLevelId, ResponseStartDate, ResponseEndDate)
values (@_user, @WWW::uuid, @_type, 1, @pMode, 'A', now(), case when @pFinished then now() end)", new { _type, pName, _user, WWW, pMode, pFinished });
                return (_user, _type, _email);
            }
        }

        /// <summary>
        /// Each call builds a new client with its own cookies, so sessions of different users never
        /// mix.
        /// </summary>
        private static async Task<SiteClient> SignInAsync(string pEmail, string pPassword = "Company123!")
        {
            var _site = new SiteClient();
            await _site.SignInAsync(pEmail, pPassword);
            return _site;
        }

        /// <summary>
        /// The administrator, signed in with the www tenant chosen
        /// </summary>
        private static async Task<SiteClient> AdminAsync()
        {
            var _site = await SignInAsync("admin@somsight.local", "Admin123!");
            await _site.PostAsync("/AdminChooseATenant/SetSelectedTenantId", new Dictionary<string, string> { { "optTenant", WWW }, { "redirectUrl", "/AdminCompany" } });
            return _site;
        }

        private static string Keys(Guid pUser, int pType)
        {
            // Query string shared by the AdminCompany and download calls. For type 42 it reads
            // pUserId=<guid>&pAssessmentTypeId=42&pAssessmentVersion=1; version 1 matches what
            // SeedAsync inserts.
            return "pUserId=" + pUser + "&pAssessmentTypeId=" + pType + "&pAssessmentVersion=1";
        }

        private static string PdfText(byte[] pPdf)
        {
            string _file = Path.GetTempFileName();
            File.WriteAllBytes(_file, pPdf);
            // pdftotext reads the temp file and, given - as its output, writes the text to
            // standard output. The tool must be on the PATH.
            using (var _process = Process.Start(new ProcessStartInfo("pdftotext", "\"" + _file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // leave the tool blocked.
                string _text = _process.StandardOutput.ReadToEnd();
                _process.WaitForExit();
                return _text;
            }
        }

        private static string DocxText(byte[] pDocx)
        {
            // A Word file is a zip archive whose word/document.xml holds the body. The XML is
            // returned whole, and callers search the markup for the texts.
            using (var _zip = new ZipArchive(new MemoryStream(pDocx)))
            using (var _reader = new StreamReader(_zip.GetEntry("word/document.xml").Open()))
                return _reader.ReadToEnd();
        }

        private static async Task<string> UploadAsync(SiteClient pSite, Guid pUser, int pType, string pFileName, byte[] pContent)
        {
            // The three assessment keys go as text parts, and the content goes as a part named
            // file with the given file name.
            var _form = new MultipartFormDataContent { { new StringContent(pUser.ToString()), "pUserId" }, { new StringContent(pType.ToString()), "pAssessmentTypeId" }, { new StringContent("1"), "pAssessmentVersion" } };
            _form.Add(new ByteArrayContent(pContent), "file", pFileName);
            // The success value is taken with or without quotes, so {"success":1} and
            // {"success":"1"} both give 1. The tests expect 1 for an accepted upload and 2 for a
            // refused one; an empty string means no success field was found.
            return Regex.Match(await pSite.PostAsync("/AdminCompany/SubmitFile", _form), "\"success\":\"?(\\w+)").Groups[1].Value;
        }

        private static async Task<string> ActAsync(SiteClient pSite, string pAction, Guid pUser, int pType)
        {
            // Posts an AdminCompany action for the seeded keys, always in assessment mode 1, and
            // extracts success the same way as UploadAsync.
            return Regex.Match(await pSite.PostAsync("/AdminCompany/" + pAction + "?" + Keys(pUser, pType) + "&pAssessmentMode=1", None), "\"success\":\"?(\\w+)").Groups[1].Value;
        }

        private static string Link(string pPage)
        {
            // Takes the first link to a GetAssessment…Recommendations action and HTML-decodes it,
            // so &amp; in its query becomes &. Returns an empty string when the page has no such
            // link.
            return System.Net.WebUtility.HtmlDecode(Regex.Match(pPage, "href=\"(/AssessmentQuestions/GetAssessment\\w+Recommendations[^\"]+)\"").Groups[1].Value);
        }

        /// <summary>
        /// The company opens its basic recommendations and downloads the PDF from the page's link.
        /// Its level-A texts appear in order, and the level-B one is left out.
        /// </summary>
        [Fact]
        public async Task CompanyOpensAndDownloadsItsBasicRecommendationsAsAPdf()
        {
            string _name = "Pdf " + Guid.NewGuid().ToString("N");
            var _seed = await SeedAsync(_name, 0, true);
            var _company = await SignInAsync(_seed.Email);

            string _page = await _company.GetAsync("/AssessmentQuestions/ViewAssessmentBasicRecommendations?pAssessmentTypeId=" + _seed.Type + "&pAssessmentVersion=1");
            string _text = PdfText(await _company.GetBytesAsync(Link(_page)));
            // The page names the generated file in parentheses, as in (x.pdf), which becomes
            // /Content/pdf/<user id>/x.pdf. A client with no session requesting that path must not
            // receive bytes starting with %PDF.
            string _stored = "/Content/pdf/" + _seed.User + "/" + Regex.Match(_page, "\\((\\S+\\.pdf)\\)").Groups[1].Value;
            Assert.NotEqual("%PDF", Encoding.ASCII.GetString((await new SiteClient().GetBytesAsync(_stored)).Take(4).ToArray()));

            Assert.Contains(_name, _text);
            // A1 comes before A2, following their display orders 1 and 2.
            Assert.True(_text.IndexOf(_name + " A1") < _text.IndexOf(_name + " A2"));
            // B1 is the level-2 recommendation and must not appear for a summary at level A.
            Assert.DoesNotContain(_name + " B1", _text);
            // The PDF endpoint also answers when called directly, without going through the page's
            // link.
            Assert.Contains(_name + " A2", PdfText(await _company.GetBytesAsync("/AssessmentQuestions/GetAssessmentBasicRecommendations?pAssessmentTypeId=" + _seed.Type + "&pAssessmentVersion=1")));
        }

        /// <summary>
        /// The administrator downloads the seeded company's basic report as Word. Another company
        /// asking for the same URL must not get a zip, whose bytes would start with PK.
        /// </summary>
        [Fact]
        public async Task AdminAssessmentsDownloadsTheBasicReportAsWord()
        {
            string _name = "Word " + Guid.NewGuid().ToString("N");
            var _seed = await SeedAsync(_name, 0, true);
            var _admin = await AdminAsync();

            string _download = "/AdminAssessments/DownloadAssessmentRecommendation?" + Keys(_seed.User, _seed.Type) + "&pAssessmentMode=0&pLanguageId=1";
            Assert.Contains("DownloadAssessmentRecommendation", await _admin.GetAsync("/AdminAssessments"));
            Assert.NotEqual("PK", Encoding.ASCII.GetString((await (await SignInAsync("company@somsight.local")).GetBytesAsync(_download)).Take(2).ToArray()));
            string _text = DocxText(await _admin.GetBytesAsync(_download));

            Assert.Contains(_name + " A1", _text);
            Assert.Contains(_name + " A2", _text);
        }

        /// <summary>
        /// Finds the seeded company by name in the filtered grid. Its assessments grid must offer
        /// the upload, and its platform grid must return a table.
        /// </summary>
        [Fact]
        public async Task ConsultantFindsTheCompanyItsAssessmentsAndPlatform()
        {
            string _name = "Grid " + Guid.NewGuid().ToString("N");
            var _seed = await SeedAsync(_name, 1, true);
            var _admin = await AdminAsync();

            Assert.Contains("GridListCompaniesCallBack", await _admin.GetAsync("/AdminCompany"));
            Assert.Contains("NameOrEmail", await _admin.PostAsync("/AdminCompany/Filter", None));
            Assert.Contains(_seed.User.ToString(), await _admin.PostAsync("/AdminCompany/GridListCompaniesCallBack", new Dictionary<string, string> { { "NameOrEmail", _name } }));
            Assert.Contains("SubmitFile", await _admin.PostAsync("/AdminCompany/GridListAssessmentsCallBack?pUserId=" + _seed.User + "&pLanguageId=1", None));
            Assert.Contains("<table>", await _admin.PostAsync("/AdminCompany/GridListMyPlatformCallBack?pUserId=" + _seed.User, None));
        }

        /// <summary>
        /// The consultant uploads and confirms a report, which sends a mail to the company. Company
        /// and administrator download the same bytes, and after the report is unconfirmed the
        /// company's advanced page comes back empty.
        /// </summary>
        [Fact]
        public async Task ConsultantUploadsConfirmsAndWithdrawsTheReportTheCompanyDownloadsIt()
        {
            string _name = "Advanced " + Guid.NewGuid().ToString("N");
            var _seed = await SeedAsync(_name, 1, true);
            var _admin = await AdminAsync();
            // The content only needs to start with %PDF and carry the unique name, so downloads
            // can be compared byte for byte.
            var _report = Encoding.ASCII.GetBytes("%PDF-1.4 " + _name);

            Assert.Equal("1", await UploadAsync(_admin, _seed.User, _seed.Type, "report.pdf", _report));
            Assert.Equal("1", await ActAsync(_admin, "ConfirmAdvancedAssessmentRecommendation", _seed.User, _seed.Type));
            // The mail folder sits in the site's source tree. The loop climbs from the test
            // binaries' folder until an ancestor contains src/SOMSight, and confirming must have
            // left a file there addressed To: the company's email.
            string _root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(_root, "src", "SOMSight"))) _root = Path.GetDirectoryName(_root.TrimEnd(Path.DirectorySeparatorChar));
            Assert.Contains(Directory.GetFiles(Path.Combine(_root, "src", "SOMSight", "App_Data", "mail")), x => File.ReadAllText(x).Contains("To: " + _seed.Email));

            var _company = await SignInAsync(_seed.Email);
            string _advanced = "/AssessmentQuestions/ViewAssessmentAdvancedRecommendations?pAssessmentTypeId=" + _seed.Type + "&pAssessmentVersion=1";
            // The company gets the exact uploaded bytes through the link on its advanced page, and
            // the administrator gets them through the mode 1 download.
            Assert.Equal(_report, await _company.GetBytesAsync(Link(await _company.GetAsync(_advanced))));
            Assert.Equal(_report, await _admin.GetBytesAsync("/AdminAssessments/DownloadAssessmentRecommendation?" + Keys(_seed.User, _seed.Type) + "&pAssessmentMode=1&pLanguageId=1"));

            Assert.Equal("1", await ActAsync(_admin, "UnconfirmAdvancedAssessmentRecommendation", _seed.User, _seed.Type));
            Assert.Equal("", await _company.GetAsync(_advanced));
        }

        /// <summary>
        /// Unlocking clears the seeded summary's end date, which reopens that version for
        /// answering.
        /// </summary>
        [Fact]
        public async Task UnlockLetsTheCompanyAnswerThatVersionAgain()
        {
            var _seed = await SeedAsync("Unlock " + Guid.NewGuid().ToString("N"), 1, true);
            var _admin = await AdminAsync();

            await ActAsync(_admin, "UnlockUserAssessment", _seed.User, _seed.Type);

            // The anonymous object's member takes the name User from the tuple element, and that
            // name is what binds @User.
            using (var _db = Db())
                Assert.Null(await _db.ExecuteScalarAsync<DateTime?>("select ResponseEndDate from NS_TblAssessmentSummary where UserId = @User", new { _seed.User }));
        }

        /// <summary>
        /// A .docx upload is refused with 2 and stores no route. An upper-case .PDF is accepted,
        /// and a second PDF replaces the first in the mode 1 download.
        /// </summary>
        [Fact]
        public async Task UploadsAcceptOnlyPdfAndALaterOneReplacesTheFirst()
        {
            var _seed = await SeedAsync("Upload " + Guid.NewGuid().ToString("N"), 1, true);
            var _admin = await AdminAsync();
            string _download = "/AdminAssessments/DownloadAssessmentRecommendation?" + Keys(_seed.User, _seed.Type) + "&pAssessmentMode=1&pLanguageId=1";

            Assert.Equal("2", await UploadAsync(_admin, _seed.User, _seed.Type, "report.docx", new byte[] { 1, 2, 3 }));
            using (var _db = Db())
                Assert.Null(await _db.ExecuteScalarAsync<string>("select RecommendationsRoute from NS_TblAssessmentSummary where UserId = @User", new { _seed.User }));

            Assert.Equal("1", await UploadAsync(_admin, _seed.User, _seed.Type, "first.PDF", Encoding.ASCII.GetBytes("%PDF first")));
            Assert.Equal("1", await UploadAsync(_admin, _seed.User, _seed.Type, "second.pdf", Encoding.ASCII.GetBytes("%PDF second")));
            Assert.Equal("%PDF second", Encoding.ASCII.GetString(await _admin.GetBytesAsync(_download)));
        }

        /// <summary>
        /// With a null end date, the page offers no download link, the PDF endpoint returns no PDF,
        /// and the administrator's Word download returns no zip.
        /// </summary>
        [Fact]
        public async Task ReportsOfAnUnfinishedAssessmentAreRefused()
        {
            var _seed = await SeedAsync("Unfinished " + Guid.NewGuid().ToString("N"), 0, false);
            var _company = await SignInAsync(_seed.Email);
            var _admin = await AdminAsync();

            Assert.DoesNotContain("/AssessmentQuestions/GetAssessment", await _company.GetAsync("/AssessmentQuestions/ViewAssessmentBasicRecommendations?pAssessmentTypeId=" + _seed.Type + "&pAssessmentVersion=1"));
            Assert.NotEqual("%PDF", Encoding.ASCII.GetString((await _company.GetBytesAsync("/AssessmentQuestions/GetAssessmentBasicRecommendations?pAssessmentTypeId=" + _seed.Type + "&pAssessmentVersion=1")).Take(4).ToArray()));
            Assert.NotEqual("PK", Encoding.ASCII.GetString((await _admin.GetBytesAsync("/AdminAssessments/DownloadAssessmentRecommendation?" + Keys(_seed.User, _seed.Type) + "&pAssessmentMode=0&pLanguageId=1")).Take(2).ToArray()));
        }

        /// <summary>
        /// Three companies share one name prefix with suffixes 0, 1 and 2. Filtered by that prefix,
        /// the first page holds two rows and a link to page 2, and the company ending in 2 is on
        /// page 2.
        /// </summary>
        [Fact]
        public async Task CompaniesArePagedTwoAPage()
        {
            string _name = "Paged " + Guid.NewGuid().ToString("N");
            for (int i = 0; i < 3; i++)
                await SeedAsync(_name + " " + i, 0, true);
            var _admin = await AdminAsync();
            var _filter = new Dictionary<string, string> { { "NameOrEmail", _name } };

            string _first = await _admin.PostAsync("/AdminCompany/GridListCompaniesCallBack", _filter);
            string _second = await _admin.PostAsync("/AdminCompany/GridListCompaniesCallBack?pPage=2", _filter);

            // Each row has one adminCompany.open call, so counting the calls counts the rows.
            Assert.Equal(2, Regex.Matches(_first, "adminCompany.open").Count);
            Assert.Contains(_name + " 2", _second);
            Assert.Contains("pPage=2", _first);
        }
    }
}
