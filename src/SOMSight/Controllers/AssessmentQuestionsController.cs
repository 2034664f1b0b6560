/*
 * Produces assessment recommendation reports as PDF for the signed-in user, in basic and advanced
 * modes. A report is either saved to a per-user folder and shown through a view, or sent straight
 * back as a download. Each action reads the user from the session and picks that user's assessment
 * summary for the given type, version and mode. It then builds an ASCII-folded file name from the
 * translated type name, the mode name, the version and the current date. Basic reports are built
 * locally: recommendations are translated, split into pages by character count, rendered through a
 * Razor view into HTML and converted by HiQPdf. Advanced reports are fetched ready-made from the
 * SharePoint file service and are only served when the summary says they exist.
 */
using Newtonsoft.Json;
using SOMSight.Models;
using SOMSight.Models.Assessments;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels.DTOs;
using SOMSightModels.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using HiQPdf;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Every action reads the user from the session and scopes its summary lookup, its stored
    /// folder and its downloads by that user's Id and TenantId.
    /// </summary>
    [AuthorizationFilter]
    public class AssessmentQuestionsController : Controller
    {
        /// <summary>
        /// Set once by the constructor; the actions call the assessment, assessment question and
        /// SharePoint file services.
        /// </summary>
        private ISOMSightServices.IAssessmentQuestionService assessmentQuestionService;
        private ISOMSightServices.IAssessmentService assessmentService;
        private ISOMSightServices.Users.IUserService userService;
        private SOMSightModels.Utils.ITranslatorUtility translatorUtility;
        private SOMSightModels.Utils.IConfigUtility configUtility;
        private readonly ISOMSightServices.Files.IFileManagerSharePointService fileManagerSharePointService;        

        public AssessmentQuestionsController(ISOMSightServices.IAssessmentQuestionService pAssessmentQuestionService, 
            ISOMSightServices.IAssessmentService pAssessmentService, ISOMSightServices.Users.IUserService pUserService, 
            SOMSightModels.Utils.ITranslatorUtility pTranslatorUtility, SOMSightModels.Utils.IConfigUtility pConfigUtility,
            ISOMSightServices.Files.IFileManagerSharePointService pFileManagerSharePointService)
        {
            assessmentQuestionService = pAssessmentQuestionService;
            assessmentService = pAssessmentService;            
            userService = pUserService;
            translatorUtility = pTranslatorUtility;
            configUtility = pConfigUtility;
            fileManagerSharePointService = pFileManagerSharePointService;
        }

        /// <summary>
        /// Renders the basic report to PDF and stores it as the only file in the user's folder.
        /// Returns a view that names it and links to its download for the signed-in user.
        /// </summary>
        public async Task<ActionResult> ViewAssessmentBasicRecommendations(int pAssessmentTypeId, int pAssessmentVersion)
        {
            var _userData = Session.GetCurrentUser();
            var _assessments = await assessmentService.GetAssessmentsSummaryAsync(_userData.TenantId, _userData.Id, false);
            // Takes the first summary for this type, version and Basic mode; when nothing matches,
            // _summary is null and the member accesses below throw.
            var _summary = _assessments.Where(x => x.AssessmentTypeId == pAssessmentTypeId && x.AssessmentVersion == pAssessmentVersion  && x.AssessmentMode == (int)AssessmentMode.Basic).FirstOrDefault();

            DateTime _date = DateTime.Now;
            // The name is the translated type name and the mode name, then V, the version and .0_,
            // then the month, day and year from the server's local clock without zero padding, so
            // version 2 ends in V2.0_ followed by month_day_year.pdf.
            string FileName = TranslatorHelper.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI) + AssessmentModeHelper.GetModeName((int)AssessmentMode.Basic) + "V" + pAssessmentVersion + ".0_" + _date.Month + "_" + _date.Day + "_" + _date.Year + ".pdf";

            // Removes spaces and folds only the Spanish accented vowels and ñ/Ñ to plain letters,
            // so a translated name such as Evaluación Nube becomes EvaluacionNube; any other
            // non-ASCII character stays.
            FileName = FileName.Replace(" ", string.Empty).Replace("á", "a").Replace("Á", "A").Replace("é", "e").Replace("É", "E").Replace("í", "i").Replace("Í", "I").Replace("ó", "o").Replace("Ó", "O").Replace("ú", "u").Replace("Ú", "U").Replace("ñ", "n").Replace("Ñ", "N");

            var _model = new AssessmentRecommendationViewModel();
            // Returns the title and the ordered recommendation list for this user's Basic scoring;
            // each item carries a translation identifier that the loop below resolves to text.
            var _recommendations = await assessmentQuestionService.AssessmentScoringModelAsync(_summary.AssessmentTypeId, pAssessmentVersion, (int)AssessmentMode.Basic, _userData.Id, false);

            var _pages = new List<AssessmentRecommendationPage>();
            // _characters counts translated characters on the page being filled, _currentPage
            // numbers pages from 1, and _totalRecommendations is the 1-based position of the
            // current item, used to detect the last one.
            int _characters = 0;
            int _currentPage = 0;
            int _totalRecommendations = 0;
            AssessmentRecommendationPage _current = null;
            
            foreach (RecommendationDTO _recommendation in _recommendations.TextTranslationsIds)
            {
                _totalRecommendations++;
                _recommendation.TranslatedText = TranslatorHelper.TranslateTextByIdentifier(_recommendation.TextTranslationsTI);
                // A break is considered on the first item, when the text would reach 3200
                // characters on page 1 or 4000 on later pages, or on the last item. With lengths
                // 2000, 1500 and 1000, item one opens page 1. Then 2000+1500 reaches 3200, so page
                // 1 is stored and item two opens page 2. Item three is last and 1500+1000 stays
                // under 3200, so it joins page 2, which is then stored.
                if (_characters == 0 || (_currentPage == 1 && _characters + _recommendation.TranslatedText.Length >= 3200) || (_currentPage > 1 && _characters + _recommendation.TranslatedText.Length >= 4000) || _totalRecommendations == _recommendations.TextTranslationsIds.Count)
                {
                    if (_characters > 0)
                    {
                        // The open page is stored here unless this is the last item and it still
                        // fits; for the last item the limit is 3200 whatever the page number.
                        if (_totalRecommendations != _recommendations.TextTranslationsIds.Count || _characters + _recommendation.TranslatedText.Length >= 3200)
                        {
                            _pages.Add(_current);
                        }
                    }
                    // A new page is opened for any non-last item that reached this branch, for a
                    // last item that overflows, and for a single-item list, where the first item
                    // is also the last.
                    if (_characters + _recommendation.TranslatedText.Length >= 3200 || _totalRecommendations != _recommendations.TextTranslationsIds.Count || _recommendations.TextTranslationsIds.Count == 1)
                    {
                        _current = new AssessmentRecommendationPage();
                        _currentPage++;
                        _current.PageNumber = _currentPage;
                        _current.Recomendations = new AssessmentRecommendationsDTO();
                        _current.Recomendations.TitleTranslationTI = _recommendations.TitleTranslationTI;
                        _current.Recomendations.TextTranslationsIds = new List<RecommendationDTO>();
                        _current.Recomendations.TextTranslationsIds.Add(_recommendation);
                    }
                    else
                    {
                        _current.Recomendations.TextTranslationsIds.Add(_recommendation);
                    }
                    // The final page is added only here, so the page list is complete only once
                    // the loop ends.
                    if (_totalRecommendations == _recommendations.TextTranslationsIds.Count)
                    {
                        _pages.Add(_current);
                    }
                    // Reset before the addition below, so a new page starts its count with the
                    // item that opened it.
                    _characters = 0;
                }
                else
                {
                    // The item fits on the open page; the first iteration always takes the branch
                    // above, so _current is already set when this runs.
                    _current.Recomendations.TextTranslationsIds.Add(_recommendation);
                }
                _characters = _characters + _recommendation.TranslatedText.Length;
            }

            _model.Pages = _pages;
            _model.Recomendations = _recommendations;
            _model.IconName = _summary.IconName;
            _model.AssessmentTypeTranslationAdministrationTI = _summary.AssessmentTypeTraslatorTI;
            _model.GlobalMaturityLevelTranslatorTI = _summary.GlobalMaturityLevelTranslatorTI;
            // Maps grade letters to numbers: A is 1, B is 2, C is 3, and any other value, null
            // included, is 4.
            _model.GlobalMaturityLevelId = _summary.GlobalMaturityLevelId == "A" ? 1 : _summary.GlobalMaturityLevelId == "B" ? 2 : _summary.GlobalMaturityLevelId == "C" ? 3 : 4;
            // Renders the AssessmentRecommendations view to an HTML string from the paged model.
            string _html = RenderRazorViewToString("AssessmentRecommendations", _model);

            HtmlToPdf converter = new HtmlToPdf();
            // Renders at a 1200-pixel browser width onto portrait Letter pages with margins of 60
            // on every side, allowing 120 seconds for the HTML to load and waiting 2 seconds
            // before converting.
            converter.BrowserWidth = 1200;
            converter.HtmlLoadedTimeout = 120;
            converter.Document.PageSize = PdfPageSize.Letter;
            converter.Document.PageOrientation = PdfPageOrientation.Portrait;
            converter.Document.Margins = new PdfMargins(60);
            converter.WaitBeforeConvert = 2;
            // The empty second argument is the base URL, so relative links in the HTML have no
            // base to resolve against.
            byte[] _pdfBuffer = converter.ConvertHtmlToMemory(_html, "");

            // Each user has a folder under App_Data\pdf, which the site never serves, named by user id.
            string path = Server.MapPath("~/") + @"\App_Data\pdf\" + _userData.Id.ToString();
            string _target = path + "\\" + FileName;

            // Every existing file is deleted first, so afterwards the folder holds only this PDF,
            // replacing any report saved earlier for this user in either mode.
            if (Directory.Exists(path))
            {
                DirectoryInfo directory = new DirectoryInfo(path);
                foreach (FileInfo file in directory.GetFiles()) file.Delete();
            }
            else
            {
                Directory.CreateDirectory(path);
            }

            // The folder was just emptied or created, so OpenOrCreate creates a fresh file at the
            // target path.
            FileStream _file = new FileStream(_target, FileMode.OpenOrCreate);

            _file.Write(_pdfBuffer, 0, _pdfBuffer.Length);
            _file.Close();

            // The view model carries only the file name, identifiers and display hints, not the
            // PDF bytes, which stay in the user's folder.
            var _fileModel = new AssessmentRecommendationFileVM();
            _fileModel.fileName = FileName;
            _fileModel.AssessmentTypeId = pAssessmentTypeId;
            _fileModel.AssessmentVersion = pAssessmentVersion;
            _fileModel.AssessmentTypeTranslatorTI = _summary.AssessmentTypeTraslatorTI;
            // The back link points to AssessmentBoard, and basic_text is passed as the class
            // translation identifier for the view.
            _fileModel.PreviousControllerName = "AssessmentBoard";
            _fileModel.AssessmentClassTI = "basic_text";

            return View("ViewAssessmentBasicRecommendations", _fileModel);
        }        

        /// <summary>
        /// Works like the basic view action but does no rendering: it downloads the stored PDF from
        /// the SharePoint file service for this user, tenant, type and version, saves it to the
        /// same per-user folder under the same naming rules and shows the same view.
        /// </summary>
        public async Task<ActionResult> ViewAssessmentAdvancedRecommendations(int pAssessmentTypeId, int pAssessmentVersion)
        {
            var _userData = Session.GetCurrentUser();
            var _assessments = await assessmentService.GetAssessmentsSummaryAsync(_userData.TenantId, _userData.Id, false);
            var _summary = _assessments.Where(x => x.AssessmentTypeId == pAssessmentTypeId && x.AssessmentVersion == pAssessmentVersion  && x.AssessmentMode == (int)AssessmentMode.Advanced).FirstOrDefault();

            // Only runs when the summary reports advanced recommendations; otherwise the action
            // returns null, which MVC sends as an empty response.
            if (_summary.HasAdvancedRecommendations)
            {
                DateTime _date = DateTime.Now;
                // The download finishes before the folder is touched, so a download that throws
                // leaves the previously saved file in place.
                var _pdfBuffer = await fileManagerSharePointService.DownloadFileByTenantAsync(_userData.Id, _userData.TenantId, pAssessmentTypeId, pAssessmentVersion);

                string FileName = TranslatorHelper.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI) + AssessmentModeHelper.GetModeName((int)AssessmentMode.Advanced) + "V" + pAssessmentVersion + ".0_" + _date.Month + "_" + _date.Day + "_" + _date.Year + ".pdf";
                FileName = FileName.Replace(" ", string.Empty).Replace("á", "a").Replace("Á", "A").Replace("é", "e").Replace("É", "E").Replace("í", "i").Replace("Í", "I").Replace("ó", "o").Replace("Ó", "O").Replace("ú", "u").Replace("Ú", "U").Replace("ñ", "n").Replace("Ñ", "N");

                string path = Server.MapPath("~/") + @"\App_Data\pdf\" + _userData.Id.ToString();
                string _target = path + "\\" + FileName;

                if (Directory.Exists(path))
                {
                    DirectoryInfo directory = new DirectoryInfo(path);
                    foreach (FileInfo file in directory.GetFiles()) file.Delete();
                }
                else
                {
                    Directory.CreateDirectory(path);
                }

                FileStream _file = new FileStream(_target, FileMode.OpenOrCreate);

                _file.Write(_pdfBuffer, 0, _pdfBuffer.Length);
                _file.Close();

                var _fileModel = new AssessmentRecommendationFileVM();
                _fileModel.fileName = FileName;
                _fileModel.AssessmentTypeId = pAssessmentTypeId;
                _fileModel.AssessmentVersion = pAssessmentVersion;
                _fileModel.AssessmentTypeTranslatorTI = _summary.AssessmentTypeTraslatorTI;
                _fileModel.PreviousControllerName = "AssessmentBoard";
                _fileModel.AssessmentClassTI = "advanced_text";

                // Reuses the basic view; the advanced_text class identifier set above is what
                // marks the mode.
                return View("ViewAssessmentBasicRecommendations", _fileModel);
            }
            return null;
        }

        /// <summary>
        /// Builds and paginates the basic report much like the view action does, but sends the PDF
        /// back as a download instead of saving it to disk.
        /// </summary>
        public async Task<ActionResult> GetAssessmentBasicRecommendations(int pAssessmentTypeId, int pAssessmentVersion)
        {
            var _userData = Session.GetCurrentUser();
            var _assessments = await assessmentService.GetAssessmentsSummaryAsync(_userData.TenantId, _userData.Id, false);
            var _summary = _assessments.Where(x => x.AssessmentTypeId == pAssessmentTypeId && x.AssessmentVersion == pAssessmentVersion  && x.AssessmentMode == (int)AssessmentMode.Basic).FirstOrDefault();

            DateTime _date = DateTime.Now;
            string FileName = TranslatorHelper.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI) + AssessmentModeHelper.GetModeName((int)AssessmentMode.Basic) + "V" + pAssessmentVersion + ".0_" + _date.Month + "_" + _date.Day + "_" + _date.Year + ".pdf";

            FileName = FileName.Replace(" ", string.Empty).Replace("á", "a").Replace("Á", "A").Replace("é", "e").Replace("É", "E").Replace("í", "i").Replace("Í", "I").Replace("ó", "o").Replace("Ó", "O").Replace("ú", "u").Replace("Ú", "U").Replace("ñ", "n").Replace("Ñ", "N");

            var _model = new AssessmentRecommendationViewModel();
            var _recommendations = await assessmentQuestionService.AssessmentScoringModelAsync(_summary.AssessmentTypeId, pAssessmentVersion, (int)AssessmentMode.Basic, _userData.Id, false);

            var _pages = new List<AssessmentRecommendationPage>();
            int _characters = 0;
            int _currentPage = 0;
            int _totalRecommendations = 0;
            AssessmentRecommendationPage _current = null;

            foreach (var _recommendation in _recommendations.TextTranslationsIds)
            {
                _totalRecommendations++;
                _recommendation.TranslatedText = TranslatorHelper.TranslateTextByIdentifier(_recommendation.TextTranslationsTI);
                // Differs from the view action in two ways: page 1 breaks at 2800 characters, and
                // the last item is always added to the open page, never starting its own. So
                // lengths 2000 then 1500 give a single page of 3500 characters.
                if (_characters == 0 || (_currentPage == 1 && _characters + _recommendation.TranslatedText.Length >= 2800) || (_currentPage > 1 && _characters + _recommendation.TranslatedText.Length >= 4000) || _totalRecommendations == _recommendations.TextTranslationsIds.Count)
                {
                    if (_characters > 0 && _totalRecommendations != _recommendations.TextTranslationsIds.Count)
                    {
                        _pages.Add(_current);
                    }
                    // A single-item list still needs its first page opened here, because that item
                    // is both first and last.
                    if (_totalRecommendations != _recommendations.TextTranslationsIds.Count || _recommendations.TextTranslationsIds.Count == 1)
                    {
                        _current = new AssessmentRecommendationPage();
                        _currentPage++;
                        _current.PageNumber = _currentPage;
                        _current.Recomendations = new AssessmentRecommendationsDTO();
                        _current.Recomendations.TitleTranslationTI = _recommendations.TitleTranslationTI;
                        _current.Recomendations.TextTranslationsIds = new List<RecommendationDTO>();
                        _current.Recomendations.TextTranslationsIds.Add(_recommendation);
                    }
                    else
                    {
                        _current.Recomendations.TextTranslationsIds.Add(_recommendation);
                    }
                    if (_totalRecommendations == _recommendations.TextTranslationsIds.Count)
                    {
                        _pages.Add(_current);
                    }
                    _characters = 0;
                }
                else
                {
                    _current.Recomendations.TextTranslationsIds.Add(_recommendation);
                }

                _characters = _characters + _recommendation.TranslatedText.Length;
            }

            _model.Pages = _pages;
            _model.IconName = _summary.IconName;
            _model.AssessmentTypeTranslationAdministrationTI = _summary.AssessmentTypeTraslatorTI;
            _model.GlobalMaturityLevelTranslatorTI = _summary.GlobalMaturityLevelTranslatorTI;
            _model.GlobalMaturityLevelId = _summary.GlobalMaturityLevelId == "A" ? 1 : _summary.GlobalMaturityLevelId == "B" ? 2 : _summary.GlobalMaturityLevelId == "C" ? 3 : 4;
            string _html = RenderRazorViewToString("AssessmentRecommendations", _model);

            HtmlToPdf converter = new HtmlToPdf();
            converter.BrowserWidth = 1200;
            converter.HtmlLoadedTimeout = 120;
            converter.Document.PageSize = PdfPageSize.Letter;
            converter.Document.PageOrientation = PdfPageOrientation.Portrait;
            converter.Document.Margins = new PdfMargins(60);
            converter.WaitBeforeConvert = 2;
            var _pdfBuffer = converter.ConvertHtmlToMemory(_html, "");

            // Existing headers are cleared, and the attachment content-disposition makes the
            // browser save the PDF under the folded file name instead of showing it inline.
            HttpContext.Response.ClearHeaders();
            HttpContext.Response.ContentType = "application/pdf";
            HttpContext.Response.ContentEncoding = System.Text.Encoding.UTF8;
            HttpContext.Response.AppendHeader("content-disposition", string.Format("attachment; filename={0}", FileName));

            return new FileContentResult(_pdfBuffer, "application/pdf");
        }

        /// <summary>
        /// Sends the stored advanced PDF from the SharePoint file service straight back as a
        /// download, without writing it to disk. It returns null, an empty response, when the
        /// summary reports no advanced recommendations.
        /// </summary>
        public async Task<ActionResult> GetAssessmentAdvancedRecommendations(int pAssessmentTypeId, int pAssessmentVersion)
        {            
            var _userData = Session.GetCurrentUser();
            var _assessments = await assessmentService.GetAssessmentsSummaryAsync(_userData.TenantId, _userData.Id, false);
            var _summary = _assessments.Where(x => x.AssessmentTypeId == pAssessmentTypeId && x.AssessmentVersion == pAssessmentVersion  && x.AssessmentMode == (int)AssessmentMode.Advanced).FirstOrDefault();

            if (_summary.HasAdvancedRecommendations)
            {
                DateTime _date = DateTime.Now;
                var _pdfBuffer = await fileManagerSharePointService.DownloadFileByTenantAsync(_userData.Id, _userData.TenantId, pAssessmentTypeId, pAssessmentVersion);

                string FileName = TranslatorHelper.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI) + AssessmentModeHelper.GetModeName((int)AssessmentMode.Advanced) + "V" + pAssessmentVersion + ".0_" + _date.Month + "_" + _date.Day + "_" + _date.Year + ".pdf";
                FileName = FileName.Replace(" ", string.Empty).Replace("á", "a").Replace("Á", "A").Replace("é", "e").Replace("É", "E").Replace("í", "i").Replace("Í", "I").Replace("ó", "o").Replace("Ó", "O").Replace("ú", "u").Replace("Ú", "U").Replace("ñ", "n").Replace("Ñ", "N");


                HttpContext.Response.ContentType = "application/pdf";
                HttpContext.Response.ContentEncoding = System.Text.Encoding.UTF8;
                HttpContext.Response.AppendHeader("content-disposition", string.Format("attachment; filename={0}", FileName));

                return new FileContentResult(_pdfBuffer, "application/pdf");
            }
            return null;
        }

        /// <summary>
        /// Renders the named view as a partial, without layout, into a string, using this
        /// controller's context, ViewData and TempData.
        /// </summary>
        public string RenderRazorViewToString(string viewName, object model)
        {
            // Mono loses HttpContext.Current after an await, and the view lookup needs it.
            System.Web.HttpContext.Current = HttpContext.ApplicationInstance.Context;
            // The view context below is built from this same ViewData, so the view sees this
            // model.
            ViewData.Model = model;

            using (var sw = new StringWriter())
            {
                ViewEngineResult viewResult = ViewEngines.Engines.FindPartialView(ControllerContext, viewName);
                ViewContext viewContext = new ViewContext(ControllerContext, viewResult.View, ViewData, TempData, sw);
                viewResult.View.Render(viewContext, sw);
                // The view is handed back to its engine after rendering and before the buffered
                // text is returned.
                viewResult.ViewEngine.ReleaseView(ControllerContext, viewResult.View);
                return sw.GetStringBuilder().ToString();
            }
        }
    }
}
