/*
 * Builds the assessment board for one assessment type and handles answers posted for it. Index
 * reads the user's module settings and stored summaries and fills a page model with a basic and an
 * advanced section. The two question actions load one questionnaire into a shared view.
 * SaveAssessmentInfo saves a draft on every post. On a final submit it also sends notification
 * emails and adds entries through _CRMSynchronizeService, then always redirects back to Index for
 * the same type. The private helpers read only the page model, so Index must set each mode's
 * Assessment and IsIndustryInsights before calling them.
 */
using AutoMapper;
using HiQPdf;
using ISOMSightServices;
using ISOMSightServices.Users;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Models.Company;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSightModels;
using SOMSightModels.DTOs;
using SOMSightModels.Email;
using SOMSightModels.Shared;
using SOMSightModels.Users;
using SOMSightModels.Utils;
using SOMSightRepositories.Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    /// <summary>
    /// A filter on the class applies to every action below, on top of each action's own attributes.
    /// </summary>
    [AuthorizationFilter]
    public class AssessmentBoardController : BaseController
    {
        /// <summary>
        /// The constructor fills these services, and the code here assigns them nowhere else.
        /// </summary>
        private ISessionState sessionState;
        private ITranslatorService translatorService;
        private IAssessmentService assessmentSummaryService;
        private IAssessmentQuestionService assessmentQuestionsService;
        private IAssessmentQuestionAdvancedService assessmentQuestionsAdvancedService;
        private IConfigUtility configUtility;
        private IUserService userService;
        private ITranslatorUtility translatorUtility;
        private IEmailService emailService;
        private readonly ICRMSynchronizeService _CRMSynchronizeService;

        /// <summary>
        /// There is no parameterless constructor, so MVC can only build this controller through a
        /// dependency resolver that supplies all ten services.
        /// </summary>
        public AssessmentBoardController(ISessionState pSessionState, ITranslatorService pTranslatorService, IAssessmentService pAssessmentSummaryService, IAssessmentQuestionService pAssessmentQuestionsService, IUserService pUserService, ITranslatorUtility pTranslatorUtility, IConfigUtility pConfigUtility, IAssessmentQuestionAdvancedService pAssessmentQuestionsAdvancedService, IEmailService pEmailService, ICRMSynchronizeService pCRMSynchronizeService)
        {
            sessionState = pSessionState;
            translatorService = pTranslatorService;
            assessmentSummaryService = pAssessmentSummaryService;
            assessmentQuestionsService = pAssessmentQuestionsService;
            assessmentQuestionsAdvancedService = pAssessmentQuestionsAdvancedService;
            userService = pUserService;
            translatorUtility = pTranslatorUtility;
            configUtility = pConfigUtility;
            emailService = pEmailService;
            _CRMSynchronizeService = pCRMSynchronizeService;
        }


        /// <summary>
        /// The id in the route is the assessment type id. Both action filters run before the body.
        /// </summary>
        [Authorize]
        [ModularityValidationFilter]
        public async Task<ActionResult> Index(int id)
        {
            // This object is filled step by step, and the helper calls further down read fields
            // that were set on it earlier.
            var _model = new AssessmentPackageVM();

            // Reading a TempData value marks it for removal at the end of the request. Writing it
            // straight back keeps the warning flag set by an advanced final save, so the rendered
            // view can still read it.
            TempData["shouldSeeWarning"] = TempData["shouldSeeWarning"];

            // Finds the current user's module entry for this assessment type id. If several
            // entries match, the first one wins.
            var _assessmentModuleSettings = Session.GetCurrentUserModularity().
                                            ModulesDetail.FirstOrDefault(x => x.IsAssessment && x.AssessmentId == id);

            // With no matching module entry the page is not built, and the user goes to MyBoard.
            if(_assessmentModuleSettings == null)
                return RedirectToAction("Index", "MyBoard");

            // Each mode's visibility comes from the module settings, not from the stored
            // assessments. Disabled skips that mode's whole section below.
            _model.BasicAssessmentVisibilityMode = _assessmentModuleSettings.AssessmentVisibilityMode.BasicAssessment;
            _model.AdvancedAssessmentVisibilityMode = _assessmentModuleSettings.AssessmentVisibilityMode.AdvancedAssessment;

            // The user is redirected only when both modes are Disabled. One mode that is not
            // Disabled is enough to render the page.
            if ((_model.BasicAssessmentVisibilityMode == SystemModuleValueVisibilityMode.Disabled) &&
                (_model.AdvancedAssessmentVisibilityMode == SystemModuleValueVisibilityMode.Disabled))
            {
                return RedirectToAction("Index", "MyBoard");
            }

            var _assessmentType = await assessmentSummaryService.GetAssessmentTypeByIdAsync(id);

            var _userData = Session.GetCurrentUser();

            //Load all Assessment Versions
            var _listOfVersions = await assessmentSummaryService.GetAssessmentsSummaryAsync(_userData.TenantId, _userData.Id, false);

            // The summaries are filtered by AssessmentTypeId here, so the service result may hold
            // other types. They are sorted by ascending version, so versions 3, 1, 2 list as 1, 2,
            // 3, oldest first.
            var _listOfVersionsSorted = _listOfVersions.Where(x => x.AssessmentTypeId == id).OrderBy(x => x.AssessmentVersion)
                                                       .ToList();

            _model.IsIndustryInsights = _assessmentType.IsIndustryInsights;
            _model.AssessmentType = _assessmentType;
            _model.IdIndustry = _userData.IdIndustry_Id;

            // The current basic summary is the last basic entry in the order the service returned
            // them, taken from the unsorted list.
            var _summaryBasic = _listOfVersions.Where(x => x.AssessmentTypeId == id && x.AssessmentMode == (int)AssessmentMode.Basic).LastOrDefault();

            // The mapped summary is stored in the model and then gets its version list attached
            // below, so both places refer to this one object.
            var _summaryBasicMapped = Mapper.Map<AssessmentSummaryDTO, AssessmentSummaryVM>(_summaryBasic);

            _model.AssessmentTypeId = id;

            _model.TranslatorAdministratorTI = _assessmentType.TranslatorAdministratorTI;

            // The null-conditional covers a user with no basic summary for this type, and the
            // description id is then null.
            _model.TranslatorAdministratorDescriptionTI = _summaryBasic?.AssessmentDescriptionTranslatorTI;

            // BasicAssessmentMode is always created, even when basic is Disabled. This is why
            // GetStateMode can read its Assessment for industry-insights types without checking
            // the mode object for null.
            _model.BasicAssessmentMode = new AssessmentModeVM();
            _model.BasicAssessmentMode.Assessment = _summaryBasicMapped;

            if(_model.BasicAssessmentVisibilityMode != SystemModuleValueVisibilityMode.Disabled) 
            { 
                // The version list is attached only when a current basic summary exists. Without
                // one, the section holds a null Assessment and no list.
                if (_summaryBasicMapped != null)
                {
                    // Each basic version becomes one row. DownloadPDF is true once an end date
                    // exists, and IsInProgress once a start date exists. A version with both dates
                    // has both flags true.
                    _summaryBasicMapped.AssessmentVersionsList = _listOfVersionsSorted.Where(x => x.AssessmentMode == (int)AssessmentMode.Basic)
                                                                                        .Select(x => new AssessmentSummaryVersionVM()
                                                                                        {
                                                                                            AssessmentVersion = x.AssessmentVersion,
                                                                                            AssessmentTypeId = x.AssessmentTypeId,
                                                                                            AssessmentMode = x.AssessmentMode,
                                                                                            DownloadPDF = x.ResponseEndDate != null,
                                                                                            IsInProgress = x.ResponseStartDate != null,
                                                                                            IsIndustryInsights = x.IsIndustryInsights
                                                                                        })
                                                                                        .ToList();
                }

                //Assesment Basic Section
                _model.BasicAssessmentMode.AssessmentVersionToShow = GetAssessmentVersionToShow(_model, AssessmentMode.Basic);
                // Both helpers run only after Assessment and IsIndustryInsights are set. Called
                // earlier, they would see a null Assessment and return 0 and Available.
                _model.BasicAssessmentMode.StateMode = GetStateMode(_model, AssessmentMode.Basic);
            }

            if (_model.AdvancedAssessmentVisibilityMode != SystemModuleValueVisibilityMode.Disabled) 
            { 
                //Assessment Advanced Section
                var _summaryAdvanced = _listOfVersions.Where(x => x.AssessmentTypeId == id && x.AssessmentMode == (int)AssessmentMode.Advanced).LastOrDefault();

                // Picks the advanced summary the same way as the basic one: the last advanced
                // entry in service order.
                var _summaryAdvancedMapped = Mapper.Map<AssessmentSummaryDTO, AssessmentSummaryVM>(_summaryAdvanced);

                if (_summaryAdvancedMapped != null)
                {
                    // Advanced rows carry extra fields: recommendation data, the start date in
                    // default ToString form, the end date as two-digit day/month/four-digit year,
                    // and the related basic version.
                    _summaryAdvancedMapped.AssessmentVersionsList = _listOfVersionsSorted.Where(x => x.AssessmentMode == (int)AssessmentMode.Advanced)
                                                                                        .Select(x => new AssessmentSummaryVersionVM()
                                                                                        {
                                                                                            AssessmentVersion = x.AssessmentVersion,
                                                                                            AssessmentTypeId = x.AssessmentTypeId,
                                                                                            AssessmentMode = x.AssessmentMode,
                                                                                            DownloadPDF = x.ResponseEndDate != null,
                                                                                            IsInProgress = x.ResponseStartDate != null,
                                                                                            IsIndustryInsights = x.IsIndustryInsights,
                                                                                            HasAdvancedRecommendations = x.HasAdvancedRecommendations,
                                                                                            RecommendationsRoute = x.RecommendationsRoute,
                                                                                            ResponseStartDate = x.ResponseStartDate != null ? x.ResponseStartDate.Value.ToString() : null,
                                                                                            ResponseEndDate = x.ResponseEndDate != null ? x.ResponseEndDate.Value.ToString("dd/MM/yyyy") : null,
                                                                                            RelatedBasicVersion = x.RelatedBasicAssessmentVersion
                                                                                        })
                                                                                        .ToList();
                }

                // AdvancedAssessmentMode is created only in this branch. When advanced is Disabled
                // it stays unset, and the helpers are never called for Advanced.
                _model.AdvancedAssessmentMode = new AssessmentModeVM();
                _model.AdvancedAssessmentMode.Assessment = _summaryAdvancedMapped;
                _model.AdvancedAssessmentMode.AssessmentVersionToShow = GetAssessmentVersionToShow(_model, AssessmentMode.Advanced);
                _model.AdvancedAssessmentMode.StateMode = GetStateMode(_model, AssessmentMode.Advanced);

                // The service is asked whether this type has an advanced mode only when advanced
                // is not Disabled. Otherwise HasAdvancedMode keeps its default.
                _model.HasAdvancedMode = await assessmentSummaryService.HasAssessmentAvancedAsync(id);
            }

            return View(_model);
        }

        /// <summary>
        /// Shows the basic questionnaire for one type and version belonging to the current user.
        /// </summary>
        [Authorize]
        public async Task<ActionResult> AssessmentQuestions(int pAssessmentTypeId, int pAssessmentVersion)
        {
            var _userData = Session.GetCurrentUser();

            var _model = new AssessmentViewModel();

            // This lookup is synchronous, unlike the other service calls here. A null result means
            // the user has no basic summary for that type and version, so the user goes back to
            // the board.
            var _summary = assessmentSummaryService.GetAssessmentsBasic(_userData.Id, _userData.TenantId, pAssessmentTypeId, pAssessmentVersion);

            if (_summary == null)
            {
                return RedirectToAction("Index", new { id = pAssessmentTypeId });
            }

            // The questions for the found summary are mapped to the view models the questionnaire
            // view binds to.
            var _questions = Mapper.Map<IEnumerable<AssessmentQuestionDTO>, IEnumerable<AssessmentQuestionsViewModel>>(
              await assessmentQuestionsService.GetAssessmentQuestionsAsync(_summary)
            );

            _model.AssessmentQuestions = _questions;

            _model.AssessmentTypeTranslatorTI = _summary.AssessmentTypeTraslatorTI;

            _model.UserId = _summary.UserId;

            _model.AssessmentSummaryId = _summary.Id;

            _model.AssessmentVersion = pAssessmentVersion;

            _model.IconName = _summary.IconName;

            _model.AssessmentTypeId = _summary.AssessmentTypeId;

            // A question counts as answered when it has a selected maturity level. For example, 10
            // questions with 7 levels chosen give 7 answered of 10.
            _model.TotalQuestion = _questions.Count();

            _model.AnsweredQuestions = _questions.Where(x => x.SelectedMaturityLevelId != null).Count();

            _model.AssessmentMaturityLevelTranslatorTI = _summary.GlobalMaturityLevelTranslatorTI;

            // Both controller names point to this controller.
            _model.ControllerName = "AssessmentBoard";

            _model.PreviousControllerName = "AssessmentBoard";

            // A summary with a response end date is final, and the view receives that as IsFinal.
            _model.IsFinal = _summary.ResponseEndDate != null;

            // The basic and advanced actions render the same view name.
            return View("AssessmentQuestions", _model);
        }

        /// <summary>
        /// Follows the steps of AssessmentQuestions, but uses the advanced lookup and question
        /// service. It also copies AssessmentMode from the summary, which the basic action does not
        /// set.
        /// </summary>
        [System.Web.Mvc.Authorize]
        public async Task<ActionResult> AssessmentQuestionsAdvanced(int pAssessmentTypeId, int pAssessmentVersion)
        {
            var _userData = Session.GetCurrentUser();

            var _model = new AssessmentViewModel();

            // A null result means there is no advanced summary for this user, type and version, so
            // the user returns to the board.
            var _summary = assessmentSummaryService.GetAssessmentsAdvanced(_userData.Id, _userData.TenantId, pAssessmentTypeId, pAssessmentVersion);

            if (_summary == null)
            {
                return RedirectToAction("Index", new { id = pAssessmentTypeId });
            }

            var _questions = Mapper.Map<IEnumerable<AssessmentQuestionDTO>, IEnumerable<AssessmentQuestionsViewModel>>(
              await assessmentQuestionsAdvancedService.GetAssessmentQuestionsAdvancedAsync(_summary)
            );

            _model.AssessmentQuestions = _questions;

            _model.AssessmentTypeTranslatorTI = _summary.AssessmentTypeTraslatorTI;

            _model.UserId = _summary.UserId;

            _model.AssessmentSummaryId = _summary.Id;

            _model.AssessmentVersion = pAssessmentVersion;

            _model.AssessmentMode = _summary.AssessmentMode;

            _model.IconName = _summary.IconName;

            _model.AssessmentTypeId = _summary.AssessmentTypeId;

            _model.TotalQuestion = _questions.Count();

            _model.AnsweredQuestions = _questions.Where(x => x.SelectedMaturityLevelId != null).Count();

            _model.AssessmentMaturityLevelTranslatorTI = _summary.GlobalMaturityLevelTranslatorTI;

            _model.ControllerName = "AssessmentBoard";

            _model.PreviousControllerName = "AssessmentBoard";

            _model.IsFinal = _summary.ResponseEndDate != null;

            return View("AssessmentQuestions", _model);

        }

        /// <summary>
        /// A post must carry a valid anti-forgery token. The action saves a draft on every post and
        /// runs the final steps only when IsFinal is set.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> SaveAssessmentInfo(AssessmentQuestionAnswerViewModel pQuestionAnswersModel)
        {
            // The user id comes from the session and overwrites any posted value, so answers are
            // always stored for the signed-in user.
            pQuestionAnswersModel.UserId = Session.GetCurrentUser().Id;

            #region Save Draft
            // The draft save is awaited before anything else, including on final posts. The
            // answers are therefore stored before the final save or any email is tried.
            await assessmentQuestionsService.SaveAssessmentQuestionsDraftAsync(
                    Mapper.Map<IEnumerable<AssessmentQuestionAnswerDetailsViewModel>,
                                IEnumerable<AssessmentQuestionAnswerDetailsDTO>>(pQuestionAnswersModel.AnswerDetails),
                                pQuestionAnswersModel.UserId,
                                pQuestionAnswersModel.AssessmentSummaryId,
                                pQuestionAnswersModel.AssessmentTypeId,
                                pQuestionAnswersModel.AssessmentVersion,
                                pQuestionAnswersModel.AssessmentMode);
            #endregion

            // A non-final post skips straight to the redirect.
            if (pQuestionAnswersModel.IsFinal)
            {
                #region Save Final 
                // Rereads the summary by user, type, version and mode. Its
                // RelatedBasicAssessmentVersion goes to the final save, and its translator id and
                // version feed the email texts.
                var _summary = await assessmentSummaryService.GetAssessmentsSummaryByTypeIdAndVersionAndModeAsync(pQuestionAnswersModel.UserId, pQuestionAnswersModel.AssessmentTypeId,
                                                                                                                    pQuestionAnswersModel.AssessmentVersion, pQuestionAnswersModel.AssessmentMode);

                //Get user info
                var _user = await userService.GetbyUserIdAsync(pQuestionAnswersModel.UserId);

                // The user record loaded just above supplies the company name and email. This
                // session copy supplies the tenant, the tenant name and the completion flags.
                var _userData = Session.GetCurrentUser();

                // The final save gets the same mapped answers as the draft, plus the related basic
                // version. Its string result decides whether anything below runs.
                var _savedInfo = await assessmentQuestionsService.SaveAssessmentQuestionsFinalAsync(
                                        Mapper.Map<IEnumerable<AssessmentQuestionAnswerDetailsViewModel>,
                                                    IEnumerable<AssessmentQuestionAnswerDetailsDTO>>(pQuestionAnswersModel.AnswerDetails),
                                                    pQuestionAnswersModel.UserId,
                                                    pQuestionAnswersModel.AssessmentSummaryId,
                                                    pQuestionAnswersModel.AssessmentTypeId,
                                                    pQuestionAnswersModel.AssessmentVersion,
                                                    pQuestionAnswersModel.AssessmentMode,
                                                    _summary.RelatedBasicAssessmentVersion);

                // Only a null or empty result counts as success. Any returned text skips every
                // email and queue entry, and the action still redirects to Index.
                if (string.IsNullOrEmpty(_savedInfo))
                {
                    // The configured consultant address receives the consultant notification in
                    // both modes.
                    string _meesageTo = configUtility.GetConsultantEmail();

                    // A basic finish sends one email to the consultant and then adds queue
                    // entries.
                    if (pQuestionAnswersModel.AssessmentMode == (int)AssessmentMode.Basic)
                    {
                        // The intro text takes the company name, the user's email, the type name
                        // translated into the session's selected language, and a version label
                        // built as "V." + version + ".0". For example, version 2 gives V.2.0.
                        var _notification = new NotificationEmailVM
                        {
                            Name = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Adv_Finished_Name"), configUtility.GetAssignedConsultant()),
                            IntroduceText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Basic_Assess_Finished_IntroduceText"),
                                                                                    _user.CompanyName,
                                                                                    _user.Email,
                                                                                    translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, sessionState.Get("SELECTED_LANGUAGE_ID").ToString()),
                                                                                    "V." + _summary.AssessmentVersion + ".0"),
                            FinalText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_FinalText"), _userData.TenantName),
                            user = _userData
                        };

                        // The subject holds the translated type name and the company name.
                        string _subject = (string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Basic_Assess_Finished_Subject"),
                                                                                    translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, sessionState.Get("SELECTED_LANGUAGE_ID").ToString()),
                                                                                    _user.CompanyName));

                        // The body is the notification template rendered with the model above. It
                        // is sent through the tenant's NoReply account with the configured CC.
                        await emailService.SendEmailAsync(new Email
                        {
                            EmailTo = _meesageTo,
                            Subject = _subject,
                            Body = RenderRazorViewToString("AdvancedAssessments/NotificationTemplate", _notification),
                            TenantId = _userData.TenantId,
                            EmailCC = configUtility.GetConsultantEmailCCo()
                        }, _userData.TenantId, EmailAccountConfigurationType.NoReply);

                        // The flag is read from the session user object. Only when it is false
                        // does the code queue an AssessmentFinalized entry and call the service to
                        // update the stored flag.
                        if(!_userData.HasAssessmentBasic)
                        {
                            await _CRMSynchronizeService.InsertCRMQueueAsync(new CRMQueueDTO
                            {
                                UserId = _userData.Id,
                                TypeActivity = (int)CRMQueueTypeActivity.AssessmentFinalized,
                                State = false,
                                EnqueueDate = DateTime.Now
                            });

                            await userService.UpdateHasAssessmentBasicAsync(_userData.Id);
                        }

                        // The posted type id is cast to the enum. Any value other than the three
                        // cases below leaves the marker at -1.
                        var _assessmentTypeId = (AssessmentTypeId)pQuestionAnswersModel.AssessmentTypeId;
                        
                        // -1 means there is no type-specific activity to queue.
                        var _activityTypeId = -1;

                        switch (_assessmentTypeId)
                        {
                            case AssessmentTypeId.BeaconOfPerformance:
                                _activityTypeId = (int)CRMQueueTypeActivity.BeaconOfPerformanceFinalized;
                                break;
                            case AssessmentTypeId.CrystalOfInnovation:
                                _activityTypeId = (int)CRMQueueTypeActivity.CrystalOfInnovationFinalized;
                                break;
                            case AssessmentTypeId.EyeOfTeam:
                                _activityTypeId = (int)CRMQueueTypeActivity.EyeOfTeamFinalized;
                                break;
                            default:
                                break;
                        }

                        // Only the three listed types queue a second, type-specific entry. For
                        // example, EyeOfTeam adds EyeOfTeamFinalized, and any other type adds
                        // nothing.
                        if (_activityTypeId != -1)
                        {
                            await _CRMSynchronizeService.InsertCRMQueueAsync(new CRMQueueDTO
                            {
                                UserId = _userData.Id,
                                TypeActivity = _activityTypeId,
                                State = false,
                                EnqueueDate = DateTime.Now
                            });
                        }
                    }
                    else if (pQuestionAnswersModel.AssessmentMode == (int)AssessmentMode.Advanced)
                    {
                        TempData["shouldSeeWarning"] = true;

                        // The advanced subject uses its own text key but the same arguments as the
                        // basic one.
                        string _subject = (string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Adv_Finished_Subject"),
                                                                                    translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, sessionState.Get("SELECTED_LANGUAGE_ID").ToString()),
                                                                                    _user.CompanyName));

                        // This consultant notification has the same shape as the basic one, with
                        // the advanced intro key.
                        var _notification = new NotificationEmailVM
                        {
                            Name = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Adv_Finished_Name"), configUtility.GetAssignedConsultant()),
                            IntroduceText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Adv_Finished_IntroduceText"),
                                                                                    _user.CompanyName,
                                                                                    _user.Email,
                                                                                    translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, sessionState.Get("SELECTED_LANGUAGE_ID").ToString()),
                                                                                    "V." + _summary.AssessmentVersion + ".0"),
                            FinalText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_FinalText"), _userData.TenantName),
                            user = _userData
                        };

                        // Goes to the consultant with the configured CC through the tenant's
                        // NoReply account.
                        await emailService.SendEmailAsync(new Email
                        {
                            EmailTo = _meesageTo,
                            EmailCC = configUtility.GetConsultantEmailCCo(),
                            Subject = _subject,
                            Body = RenderRazorViewToString("AdvancedAssessments/NotificationTemplate", _notification),
                            TenantId = _userData.TenantId

                        }, _userData.TenantId, EmailAccountConfigurationType.NoReply);

                        // The subject variable is reused for a second email, meant for the user
                        // rather than the consultant.
                        _subject = (string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Assessments_Finished_Subject"),
                                                                                    translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, sessionState.Get("SELECTED_LANGUAGE_ID").ToString()),
                                                                                    _user.CompanyName));

                        // The greeting uses the company name. The intro text has no arguments.
                        _notification = new NotificationEmailVM
                        {
                            Name = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Assessments_Finished_CompanyName"), _user.CompanyName),
                            IntroduceText = TranslatorHelper.TranslateTextByIdentifier("Mail_Assessments_Finished_IntroduceText"),
                            FinalText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_FinalText"), _userData.TenantName),
                            user = _userData
                        };

                        // This email goes to the address on the stored user record, with no CC.
                        await emailService.SendEmailAsync(new Email
                        {
                            EmailTo = _user.Email,
                            Subject = _subject,
                            Body = RenderRazorViewToString("AdvancedAssessments/NotificationTemplate", _notification),
                            TenantId = _userData.TenantId

                        }, _userData.TenantId, EmailAccountConfigurationType.NoReply);

                        // Applies the same first-completion rule as basic, keyed on the session's
                        // HasAssessmentAdvanced flag, and it also queues AssessmentFinalized.
                        if (!_userData.HasAssessmentAdvanced)
                        {
                            await _CRMSynchronizeService.InsertCRMQueueAsync(new CRMQueueDTO
                            {
                                UserId = _userData.Id,
                                TypeActivity = (int)CRMQueueTypeActivity.AssessmentFinalized,
                                State = false,
                                EnqueueDate = DateTime.Now
                            });

                            await userService.UpdateHasAssessmentAdvancedAsync(_userData.Id);
                        }

                        var _assessmentTypeId = (AssessmentTypeId)pQuestionAnswersModel.AssessmentTypeId;

                        var _activityTypeId = -1;

                        // Advanced finishes map to the activities ending in 2, which keeps them
                        // apart from basic finishes of the same type.
                        switch (_assessmentTypeId)
                        {
                            case AssessmentTypeId.BeaconOfPerformance:
                                _activityTypeId = (int)CRMQueueTypeActivity.BeaconOfPerformanceFinalized2;
                                break;
                            case AssessmentTypeId.CrystalOfInnovation:
                                _activityTypeId = (int)CRMQueueTypeActivity.CrystalOfInnovationFinalized2;
                                break;
                            case AssessmentTypeId.EyeOfTeam:
                                _activityTypeId = (int)CRMQueueTypeActivity.EyeOfTeamFinalized2;
                                break;
                            default:
                                break;
                        }

                        // For the three known types this queues the type activity and then an
                        // Opportunity entry. Other types get neither.
                        if (_activityTypeId != -1)
                        {
                            await _CRMSynchronizeService.InsertCRMQueueAsync(new CRMQueueDTO
                            {
                                UserId = _userData.Id,
                                TypeActivity = _activityTypeId,
                                State = false,
                                EnqueueDate = DateTime.Now
                            });

                            // Value and Value2 translate the type name with the DefaultLanguage
                            // app setting, not the session language. Value adds the version label.
                            // Value2 adds the current local time as dd/MM/yyyy with a 12-hour
                            // clock and AM/PM.
                            await _CRMSynchronizeService.InsertCRMQueueAsync(new CRMQueueDTO
                            {
                                UserId = _userData.Id,
                                TypeActivity = (int)CRMQueueTypeActivity.Opportunity,
                                State = false,
                                EnqueueDate = DateTime.Now,
                                Value = string.Format("Actividad {0} {1}", translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, ConfigurationManager.AppSettings.Get("DefaultLanguage")), " V." + _summary.AssessmentVersion + ".0"),
                                Value2 = string.Format("Ha finalizado el {0} {1}", translatorUtility.TranslateTextByIdentifier(_summary.AssessmentTypeTraslatorTI, ConfigurationManager.AppSettings.Get("DefaultLanguage")), DateTime.Now.ToString("dd/MM/yyyy hh:mm tt"))
                            });
                        }
                    }
                }
                #endregion
               
            }
            
            // Every path returns to the board for the same type, whether draft or final, saved or
            // not.
            return RedirectToAction("Index", new { id = pQuestionAnswersModel.AssessmentTypeId });
        }




        #region Private Methods
        /// <summary>
        /// Chooses the version number the board shows for a mode, based on that mode's current
        /// summary.
        /// </summary>
        private int GetAssessmentVersionToShow(AssessmentPackageVM pModel, AssessmentMode pAssessmentMode)
        {
            // 0 is the fallback for three cases: no summary, an unstarted version 0, or the
            // advanced mode of an industry-insights type.
            int assessmentVersionToGet = 0;

            if (AssessmentMode.Basic.Equals(pAssessmentMode))
            {
                if (pModel.BasicAssessmentMode.Assessment != null)
                {
                    // A summary that has a start date shows its own version.
                    if (pModel.BasicAssessmentMode.Assessment.ResponseStartDate != null)
                    {
                        assessmentVersionToGet = pModel.BasicAssessmentMode.Assessment.AssessmentVersion;
                    }
                    else
                    {
                        // A summary that has not started shows the version before it. For example,
                        // version 3 gives 2, and version 0 stays 0 instead of becoming -1.
                        if (pModel.BasicAssessmentMode.Assessment.AssessmentVersion != 0)
                        {
                            assessmentVersionToGet = pModel.BasicAssessmentMode.Assessment.AssessmentVersion - 1;
                        }
                    }
                }
            }
            else if (AssessmentMode.Advanced.Equals(pAssessmentMode))
            {
                // Industry-insights types never get an advanced version here, so they keep 0.
                if (!pModel.IsIndustryInsights)
                {
                    // This reads AdvancedAssessmentMode, which Index sets only inside its advanced
                    // branch before making this call.
                    if (pModel.AdvancedAssessmentMode.Assessment != null)
                    {
                        if (pModel.AdvancedAssessmentMode.Assessment.ResponseStartDate != null)
                        {
                            assessmentVersionToGet = pModel.AdvancedAssessmentMode.Assessment.AssessmentVersion;
                        }
                        else
                        {
                            if (pModel.AdvancedAssessmentMode.Assessment.AssessmentVersion != 0)
                            {
                                assessmentVersionToGet = pModel.AdvancedAssessmentMode.Assessment.AssessmentVersion - 1;
                            }
                        }
                    }
                }
            }

            return assessmentVersionToGet;
        }

        /// <summary>
        /// Maps a mode's current summary to Available, InProgress or Done. InProgress is checked
        /// before Done, so a summary with both flags true reads as InProgress.
        /// </summary>
        private StateMode GetStateMode(AssessmentPackageVM pModel, AssessmentMode pAssessmentMode)
        {
            StateMode stateModeToReturn = StateMode.Available;

            if (AssessmentMode.Basic.Equals(pAssessmentMode))
            {
                // Basic always reads Available for industry-insights types, and also when there is
                // no summary.
                if (pModel.IsIndustryInsights || pModel.BasicAssessmentMode.Assessment == null)
                {
                    stateModeToReturn = StateMode.Available;
                }
                else
                {
                    // These flags come from the mapped summary, not from the version rows built in
                    // Index.
                    if (pModel.BasicAssessmentMode.Assessment.IsInProgress)
                    {
                        stateModeToReturn = StateMode.InProgress;
                    }
                    else if (pModel.BasicAssessmentMode.Assessment.DownloadPDF)
                    {
                        stateModeToReturn = StateMode.Done;
                    }
                    else
                    {
                        stateModeToReturn = StateMode.Available;
                    }
                }
            }
            else if (AssessmentMode.Advanced.Equals(pAssessmentMode))
            {
                // For industry-insights types the advanced state follows the basic summary.
                // Comparing with true turns a missing basic summary into Available.
                if (pModel.IsIndustryInsights)
                {
                    if (pModel.BasicAssessmentMode.Assessment?.IsInProgress == true)
                    {
                        stateModeToReturn = StateMode.InProgress;
                    }
                    else if (pModel.BasicAssessmentMode.Assessment?.DownloadPDF == true)
                    {
                        stateModeToReturn = StateMode.Done;
                    }
                    else
                    {
                        stateModeToReturn = StateMode.Available;
                    }
                }
                else if (pModel.AdvancedAssessmentMode.Assessment == null)
                {
                    // For other types the advanced summary is checked in the same order as basic:
                    // no summary gives Available, then InProgress, then Done.
                    stateModeToReturn = StateMode.Available;
                }
                else if (pModel.AdvancedAssessmentMode.Assessment.IsInProgress)
                {
                    stateModeToReturn = StateMode.InProgress;
                }
                else if (pModel.AdvancedAssessmentMode.Assessment.DownloadPDF)
                {
                    stateModeToReturn = StateMode.Done;
                }
                else
                {
                    stateModeToReturn = StateMode.Available;
                }
            }

            return stateModeToReturn;
        }
        #endregion
    }
}
