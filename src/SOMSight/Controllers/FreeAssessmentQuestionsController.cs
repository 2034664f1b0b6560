/*
 * Runs the question pages of the free assessment for visitors without a login. Index finds or
 * creates the temporary user: an existing cookie supplies the user Guid, otherwise the temp-user
 * service creates one for the session's tenant and its id goes into a new cookie that lasts 15
 * days. It then loads that user's summary for the requested assessment type, maps its questions
 * and fills the shared AssessmentQuestions view. SaveAssessmentInfo always saves the answers as a
 * draft, saves them again as final when asked and then sends the visitor to registration.
 */
#region using directives

using AutoMapper;
using SOMSight.Models;
using SOMSight.Utils.Extensions;
using ISOMSightServices;
using ISOMSightServices.Users;
using SOMSightModels;
using SOMSightModels.DTOs;
using SOMSightModels.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

#endregion using directives

namespace SOMSight.Controllers
{
    public class FreeAssessmentQuestionsController : BaseController
    {
        #pragma warning disable CS0169 //The field XXX is never used
        IAssessmentQuestionService assessmentQuestionService;
        IAssessmentService assessmentService;
        IUserService userService;
        ITempUsersService tempUsersService;
        ITranslatorUtility translatorUtility;

        public FreeAssessmentQuestionsController(
            IAssessmentQuestionService pAssessmentQuestionService,
            IAssessmentService pAssessmentService,
            IUserService pUserService,
            ITranslatorUtility pTranslatorUtility,
            ITempUsersService pTempUsersService)
        {
            assessmentQuestionService = pAssessmentQuestionService;
            assessmentService = pAssessmentService;
            userService = pUserService;
            translatorUtility = pTranslatorUtility;
            tempUsersService = pTempUsersService;
        }

        public async Task<ActionResult> Index(int pAssessmentTypeId)
        {
            System.Guid userGuid = System.Guid.Empty;
            System.Guid tenantId = Session.GetDataWithOutLogin().TenantId;
            // ContainsFreeAssessmentCookie returns a Guid, and a non-empty one is taken as the
            // cookie being present; the user id is then parsed again from the cookie value itself.
            if (ContainsFreeAssessmentCookie() != System.Guid.Empty)
            {
                userGuid = System.Guid.Parse(ControllerContext.HttpContext.Request.Cookies["TEMP_USER_INDENTIFIER"].Value);
            }
            else
            {
                // The new cookie only goes out with the response, so this request works with
                // userGuid directly instead of reading it back.
                HttpCookie _cookie = new HttpCookie("TEMP_USER_INDENTIFIER");
                _cookie.Expires = System.DateTime.Now.AddDays(15);

                userGuid = tempUsersService.CreateUser(tenantId);
                _cookie.Value = userGuid.ToString();
                ControllerContext.HttpContext.Response.Cookies.Add(_cookie);
            }
            AssessmentViewModel _model = new AssessmentViewModel();
            IEnumerable<AssessmentQuestionsViewModel> _questions;
            // This summary drives the rest of the action: the question list is loaded from it, and
            // its id, type, icon and translator keys fill the model.
            AssessmentSummaryDTO _summary = await assessmentService.GetAssessmentsSummaryTempByUserAndAssessmentAsync(tenantId, pAssessmentTypeId, userGuid);

            _questions = Mapper.Map<IEnumerable<AssessmentQuestionDTO>, IEnumerable<AssessmentQuestionsViewModel>>(await assessmentQuestionService.GetAssessmentQuestionsAsync(_summary, true));
            _model.AssessmentQuestions = _questions;

            _model.AssessmentTypeTranslatorTI = _summary.AssessmentTypeTraslatorTI;
            _model.UserId = _summary.UserId;
            _model.AssessmentSummaryId = _summary.Id;
            _model.IconName = _summary.IconName;
            _model.AssessmentTypeId = _summary.AssessmentTypeId;
            _model.TotalQuestion = _questions.Count();
            // A question counts as answered when it has a selected maturity level, e.g. 12
            // questions with 5 selections give TotalQuestion 12 and AnsweredQuestions 5.
            _model.AnsweredQuestions = _questions.Count(x => x.SelectedMaturityLevelId != null);
            _model.AssessmentMaturityLevelTranslatorTI = _summary.GlobalMaturityLevelTranslatorTI;
            // An assessment counts as final once its summary has a response start date.
            _model.IsFinal = _summary.ResponseStartDate.HasValue;
            // These names let the shared view point its posts and back link at this controller and
            // at FreeAssessment.
            _model.ControllerName = "FreeAssessmentQuestions";
            _model.PreviousControllerName = "FreeAssessment";
            return View("AssessmentQuestions", _model);
        }

        public async Task<ActionResult> SaveAssessmentInfo(AssessmentQuestionAnswerViewModel pQuestionAnswersModel)
        {
            AssessmentSummaryDTO _summary;
            // Any user id sent with the form is replaced by the one from the cookie, so answers
            // are stored against the visitor's own temporary id.
            pQuestionAnswersModel.UserId = ContainsFreeAssessmentCookie();

            // The draft is saved on every call, so when IsFinal is set the final save follows an
            // up-to-date draft.
            await assessmentQuestionService.SaveAssessmentQuestionsDraftAsync(
                                            Mapper.Map<IEnumerable<AssessmentQuestionAnswerDetailsViewModel>,
                                                       IEnumerable<AssessmentQuestionAnswerDetailsDTO>>(pQuestionAnswersModel.AnswerDetails),
                                                       pQuestionAnswersModel.UserId,
                                                       pQuestionAnswersModel.AssessmentSummaryId,
                                                       pQuestionAnswersModel.AssessmentTypeId,
                                                       pQuestionAnswersModel.AssessmentVersion,
                                                       pQuestionAnswersModel.AssessmentMode, true);

            if (pQuestionAnswersModel.IsFinal)
            {
                // The summary is read again only for RelatedBasicAssessmentVersion, which the
                // final save needs.
                _summary = await assessmentService.GetAssessmentsSummaryByIdAsync(pQuestionAnswersModel.AssessmentSummaryId, true);
                await assessmentQuestionService.SaveAssessmentQuestionsFinalAsync(
                                                Mapper.Map<IEnumerable<AssessmentQuestionAnswerDetailsViewModel>,
                                                           IEnumerable<AssessmentQuestionAnswerDetailsDTO>>(pQuestionAnswersModel.AnswerDetails),
                                                           pQuestionAnswersModel.UserId,
                                                           pQuestionAnswersModel.AssessmentSummaryId,
                                                           pQuestionAnswersModel.AssessmentTypeId,
                                                           pQuestionAnswersModel.AssessmentVersion,
                                                           pQuestionAnswersModel.AssessmentMode,
                                                           _summary.RelatedBasicAssessmentVersion, true);

                // This key is what FreeAssessment's Index reads to set ViewBag.IsFinalAssessment.
                TempData["IsFinalAssessment"] = true;
            }
            // Draft and final saves both end at the registration page.
            return RedirectToAction("Register", "Account");
        }
    }
}
