/*
 * Admin and consultant area for browsing client companies and handling their assessments. AJAX
 * callbacks return partial views for a paged company grid, a selected user's basic and advanced
 * assessments, and that user's platform data. Advanced assessment recommendations are handled as
 * PDF uploads to SharePoint per tenant, then confirmed or unconfirmed. Confirming also emails the
 * user a translated notification rendered from a Razor template with the tenant's skin. The JSON
 * actions report results as numeric success codes rather than HTTP statuses.
 */
using AutoMapper;
using ISOMSightServices;
using ISOMSightServices.Files;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Models.Company;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels;
using SOMSightModels.DTOs;
using SOMSightModels.Email;
using SOMSightModels.Shared;
using SOMSightModels.Users;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Both filters apply to every action, so each request needs a multitenant admin context and
    /// one of the three roles.
    /// </summary>
    [MultitenantAdminFilter]
    [AdminAuthFilter("Administrator", "Consultant", "Consultant Advanced")]
    public class AdminCompanyController : BaseController
    {
        #region "Constructor"

        private readonly IIndustryInsightsService industryInsightsService;
        /// <summary>
        /// Holds a second IAssessmentService from its own constructor parameter; in the code shown
        /// it is read only when confirming recommendations.
        /// </summary>
        private readonly IAssessmentService assessmentSummaryService;
        private readonly ISOMSightServices.Users.IUserService userService;
        private readonly IAssessmentService assessmentService;
        private SOMSightModels.Utils.ITranslatorUtility translatorUtility;
        private readonly ITenantService tenantService;
        private readonly IFileManagerSharePointService fileManagerSharePointService;
        private readonly IFileManagerLocalStorageService fileManagerLocalStorageService;
        private IEmailService emailService;
        private ITranslatorService translatorService;
        /// <summary>
        /// Session wrapper that supplies SELECTED_LANGUAGE_ID, the language of the assessment type
        /// name in the confirmation email.
        /// </summary>
        private ISessionState sessionState;
        private readonly ILanguageMongoService languageMongoService;
        public AdminCompanyController(IIndustryInsightsService pIndustryInsightsService,
                                        IAssessmentService pAssessmentSummaryService,
                                        ISOMSightServices.Users.IUserService pUserService,
                                        IAssessmentService pAssessmentService,
                                        IFileManagerSharePointService pFileManagerSharePointService,
                                        IEmailService pEmailService,
                                        SOMSightModels.Utils.ITranslatorUtility pTranslatorUtility,
                                        IFileManagerLocalStorageService pFileManagerLocalStorageService,
                                        ITenantService pTenantService,
                                        ITranslatorService pTranslatorService,
                                        ISessionState psessionState,
                                        ILanguageMongoService pLanguageMongoService)

        {
            this.industryInsightsService = pIndustryInsightsService;
            this.assessmentSummaryService = pAssessmentSummaryService;
            this.userService = pUserService;
            this.assessmentService = pAssessmentService;
            this.fileManagerSharePointService = pFileManagerSharePointService;
            this.emailService = pEmailService;
            this.translatorUtility = pTranslatorUtility;
            this.fileManagerLocalStorageService = pFileManagerLocalStorageService;
            this.tenantService = pTenantService;
            this.translatorService = pTranslatorService;
            this.sessionState = psessionState;
            this.languageMongoService = pLanguageMongoService;
        }

        #endregion
        // GET: AdminCompany
        public async Task<ActionResult> Index()
        {
            // The index view receives the list of available languages as its model.
            var languages = await languageMongoService.GetLanguagesAsync();
            return View(languages);
        }

        [HttpPost]
        public PartialViewResult GridListCompaniesCallBack(int? pPage, int? pPageSize, FilterCompanyGridVM pFilterModel)
        {
            int _pageNumber = pPage ?? 1;
            // As in the other grids, the defaults are page 1 with 2 rows.
            int _pageSize = pPageSize ?? 2;

            // A missing name or email search becomes an empty string, so the mapped filter never
            // carries null.
            pFilterModel.NameOrEmail = pFilterModel.NameOrEmail == null ? "" : pFilterModel.NameOrEmail;

            var _model = new AdminCompanyGridVM();
            var _filterModel = Mapper.Map<FilterCompanyGridVM, FilterCompanyGridDTO>(pFilterModel);
            // This lookup runs synchronously, unlike the assessment callbacks.
            var _companies = userService.GetAssessmentUserByCompany(_filterModel, _pageNumber, _pageSize);
            var _assessmentUsers = Mapper.Map<List<CompanyUserDTO>, List<AssessmentGridVM>>(_companies);

            _model.PageSettings = new NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            // Only rows whose Total is 0 are shown. dataItems is counted from the full _companies
            // list, before this filter.
            _model.Details = _assessmentUsers.Where(p => p.Total == 0);
            _model.PageSettings.dataItems = userService.GetDataItemsCount(_companies);
            return PartialView("_companiesGrid", _model);
        }

        [HttpPost]
        public async Task<PartialViewResult> GridListAssessmentsCallBack(Guid pUserId, string pLanguageId)
        {
            var _assessmentResult = new AssessmentResultVM();

            // Find All Assessments of selected user id
            var userTenantId = this.Session.GetCurrentUser().TenantId;
            var _assessments = Mapper.Map<IEnumerable<AssessmentSummaryDTO>, IEnumerable<AssessmentGridViewModel>>(await assessmentService.GetAssessmentsSummaryAsync(userTenantId, pUserId, false));

            // Orders by assessment type, and within a type puts industry insights entries first,
            // since true sorts before false when descending.
            _assessments = _assessments.OrderBy((x) => x.AssessmentTypeId).ThenByDescending((x) => x.IsIndustryInsights);

            _assessmentResult.UserId = pUserId;
            _assessmentResult.LanguageId = pLanguageId;

            // Both cultures are set to the requested language before the partial renders, so the
            // grid text appears in that language.
            SetCultureInteno(pLanguageId);
            TranslatorHelper.SetCulture(pLanguageId);
            // Basic Assessments
            _assessmentResult.BasicAssessments = _assessments.Where(x => x.AssessmentMode == (int)AssessmentModes.Basic).OrderBy(x => x.AssessmentTypeId).ThenByDescending(x => x.IsIndustryInsights);

            // Advanced Assessments
            _assessmentResult.AdvancedAssessments = _assessments.Where(x => x.AssessmentMode == (int)AssessmentModes.Advanced).OrderBy(x => x.AssessmentTypeId).ThenByDescending(x => x.IsIndustryInsights);

            return PartialView("_assessmentGrid", _assessmentResult);
        }

        [HttpPost]
        public async Task<PartialViewResult> GridListMyPlatformCallBack(Guid pUserId)
        {
            // The selected user's platform client data is mapped straight to the grid model.
            var _myPlatformResult = Mapper.Map<SOMSightModels.MyPlatform.MyPlatformResultDTO, MyPlatformResultVM>(await userService.GetSAMClientByUserIdAsync(pUserId));

            return PartialView("_myPlatformGrid", _myPlatformResult);
        }

        [HttpPost]
        public PartialViewResult Filter(FilterCompanyGridVM pFilterModel)
        {
            return PartialView("_filterCompanies", pFilterModel);
        }

        /// <summary>
        /// Uploads the advanced assessment recommendations file
        /// </summary>
        /// <param name="pUserId"></param>
        /// <param name="pAssessmentTypeId"></param>
        /// <param name="pAssessmentVersion"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<JsonResult> SubmitFile(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, HttpPostedFileBase file)
        {
            // With no file the method stores nothing and still answers success 1. The codes are 1
            // for stored (or no file), 2 for a wrong extension and 3 for a storage failure.
            if (file != null)
            {
                // Only PDF files are accepted. The extension is lower-cased first, so "plan.PDF"
                // passes while "plan.docx" returns success 2.
                string[] FileExtensions = new string[] { ".pdf" };

                var FileExtension = Path.GetExtension(file.FileName).ToLower();

                if (!FileExtensions.Contains(FileExtension))
                {
                    return Json(new { success = 2 }, JsonRequestBehavior.AllowGet);
                }

                // Get current Assessment Summary
                var _summary = await assessmentService.GetAssessmentsSummaryByTypeIdAndVersionAndModeAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, (int)AssessmentModes.Advanced);

                // Get User Data
                var _user = await userService.GetbyUserIdAsync(pUserId);

                // A null RecommendationsRoute means no file has been stored yet, so the file is
                // just saved. Otherwise the old SharePoint file is deleted before the new one is
                // saved.
                if (_summary.RecommendationsRoute == null)
                {
                    try
                    {
                        // Save File in SharePoint
                        string _fileName = await fileManagerSharePointService.SaveFileByTenantAsync(pUserId, _user.TenantId, pAssessmentTypeId, pAssessmentVersion, ConvertHttpPostedFileToDTO(file));

                        // An empty returned name is turned into an exception so it ends in the
                        // catch below and returns success 3.
                        if (string.IsNullOrEmpty(_fileName))
                        {
                            throw new Exception();
                        }

                        // Change RecommendationsRoute
                        await assessmentService.ChangeRecommendationsRouteAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, (int)AssessmentModes.Advanced);

                    }
                    catch (Exception)
                    {
                        return Json(new { success = 3 }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    // Delete runs before save. If the save then fails, the old file is already
                    // gone and the caller still gets success 3.
                    try
                    {
                        // Delete File in SharePoint
                        await fileManagerSharePointService.DeleteFileByTenantAsync(pUserId, _user.TenantId, pAssessmentTypeId, pAssessmentVersion);
                        // Save new File in SharePoint
                        string _fileName = await fileManagerSharePointService.SaveFileByTenantAsync(pUserId, _user.TenantId, pAssessmentTypeId, pAssessmentVersion, ConvertHttpPostedFileToDTO(file));

                        if (string.IsNullOrEmpty(_fileName))
                        {
                            throw new Exception();
                        }

                        // Change RecommendationsRoute
                        await assessmentService.ChangeRecommendationsRouteAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, (int)AssessmentModes.Advanced);

                    }
                    catch (Exception)
                    {
                        return Json(new { success = 3 }, JsonRequestBehavior.AllowGet);
                    }

                }

            }



            // Reached on a successful save or when no file was posted.
            return Json(new { success = 1 }, JsonRequestBehavior.AllowGet);
        }



        [HttpPost]
        public async Task<JsonResult> ConfirmAdvancedAssessmentRecommendation(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion)
        {
            // Any exception, from lookup, confirmation, rendering or mail, returns success 2;
            // success 1 means the email was also sent.
            try
            {


                // Get Selected User Data
                var _selectedUserData = await userService.GetbyUserIdAsync(pUserId);
                // The selected user's own tenant supplies the subdomain, skin and name used in the
                // email.
                var _selectedUserTenantData = await tenantService.GetTenantByIdAsync(_selectedUserData.TenantId);

                // The confirmation is stored before the email is built. A later failure still
                // leaves it confirmed while the response reports success 2.
                await assessmentService.ConfirmAssessmentRecommendationsAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, (int)AssessmentModes.Advanced);

                // ?Send Email
                // ?Data Configuration
                var _summary = await assessmentSummaryService.GetAssessmentsSummaryByTypeIdAndVersionAndModeAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, (int)AssessmentModes.Advanced);

                // The subject template is filled with the assessment type name, lower-cased and
                // translated into the session language, then with the version number.
                string _messageSubject = String.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Adv_Comfirmed_Recomm_Subject"),
                translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, sessionState.Get("SELECTED_LANGUAGE_ID").ToString()).ToLower(),
                    pAssessmentVersion);

                string _meesageTo = _selectedUserData.Email;
                // Keeps only the text before the first '|'. For example, "acme|acme-alt" gives
                // "acme".
                var _subdomain = _selectedUserTenantData.TenantSubdomain.Split('|')[0];

                // The selected user is mapped to a UserSession with the tenant subdomain and skin,
                // so the template can brand the message for that user's tenant.
                var _userSession = Mapper.Map<UserDTO, UserSession>(_selectedUserData);
                _userSession.TenantSubdomain = _subdomain;

                _userSession.TenantSkin = await tenantService.GetTenantSkinAsync(_userSession.TenantId, Server.MapPath("~/"));

                var notification = new NotificationEmailVM()
                {
                    Name = String.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Adv_Comfirmed_Recomm_Name"), _selectedUserData.ContactName, _selectedUserData.CompanyName),
                    IntroduceText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Adv_Comfirmed_Recomm_IntroduceText"),
                        translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, sessionState.Get("SELECTED_LANGUAGE_ID").ToString()),
                        pAssessmentVersion, _selectedUserTenantData.Name),
                    FinalText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_FinalText"), _selectedUserTenantData.Name),
                    user = _userSession
                };

                var msg = new Email()
                {
                    EmailTo = _meesageTo,
                    Subject = _messageSubject,
                    Body = RenderRazorViewToString("AdvancedAssessments/NotificationTemplate", notification),
                    TenantId = _selectedUserData.TenantId
                };

                // Sent through the tenant's default mail account configuration.
                await emailService.SendEmailAsync(msg, _selectedUserData.TenantId, EmailAccountConfigurationType.DefaultMail);


                return Json(new { success = 1 }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { success = 2 }, JsonRequestBehavior.AllowGet);
            }

        }

        /// <summary>
        /// The version arrives as a short here, while the other actions take an int.
        /// </summary>
        [HttpPost]
        public async Task<JsonResult> UnconfirmAdvancedAssessmentRecommendation(Guid pUserId, int pAssessmentTypeId, short pAssessmentVersion)
        {
            try
            {
                // Success 1 on completion; any exception gives success 2.
                await assessmentService.UnconfirmAssessmentRecommendationsAsync(pUserId, pAssessmentTypeId, pAssessmentVersion, (int)AssessmentModes.Advanced);
                return Json(new { success = 1 }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { success = 2 }, JsonRequestBehavior.AllowGet);
            }
        }


        /// <summary>
        /// Repeats the roles already required by the class attribute.
        /// </summary>
        [AdminAuthFilter("Administrator", "Consultant", "Consultant Advanced")]
        public async Task<JsonResult> UnlockUserAssessment(Guid pUserId, int pAssessmentTypeId, int pAssessmentVersion, int pAssessmentMode)
        {
            // Arguments follow this service's order: type, version, mode, then user id.
            await assessmentService.UnlockAssessmentAsync(pAssessmentTypeId, pAssessmentVersion, pAssessmentMode, pUserId);
            return Json(new { success = "false" });
        }
    }
}
