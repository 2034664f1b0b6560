/*
 * Serves the free-assessment landing page and the grid of a visitor's assessments to people who
 * have not logged in and are known only by the TEMP_USER_INDENTIFIER cookie. Index requires that
 * cookie before it renders anything. It stores language id 1 in session state, loads the matching
 * translations and passes on a final-assessment flag that other actions may leave in TempData. The
 * grid callback parses the cookie value as the user Guid and takes the tenant from the session. It
 * then maps the service's summaries to grid view models for the partial view.
 */
#region using directives

using AutoMapper;
using SOMSight.Utils.Extensions;
using ISOMSightServices;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using SOMSightModels.DTOs;
using SOMSight.Models;

#endregion using directives

namespace SOMSight.Controllers
{
    public class FreeAssessmentController : BaseController
    {
        #pragma warning disable CS0169 //The field XXX is never used
        private ISessionState sessionState;

        private ITranslatorService translatorService;

        private IAssessmentService assessmentSummaryService;

        private IAssessmentQuestionService assessmentQuestionsService;

        public FreeAssessmentController(
            ISessionState pSessionState,
            ITranslatorService pTranslatorService,
            IAssessmentService pAssessmentSummaryService,
            IAssessmentQuestionService pAssessmentQuestionsService)
        {
            sessionState = pSessionState;
            translatorService = pTranslatorService;
            assessmentSummaryService = pAssessmentSummaryService;
            assessmentQuestionsService = pAssessmentQuestionsService;
        }

        public ActionResult Index()
        {
            if (ControllerContext.HttpContext.Request.Cookies.AllKeys.Contains("TEMP_USER_INDENTIFIER"))
            {
                // Language id 1 is always stored, replacing any earlier choice, and the
                // translation file is loaded from the value read back from session state.
                sessionState.Store("SELECTED_LANGUAGE_ID", 1);
                translatorService.SaveTranslationFileObject(sessionState.Get("SELECTED_LANGUAGE_ID").ToString());

                // TempData entries survive only until read, so the flag shows once; when absent
                // the view gets "false", otherwise the stored value's text, e.g. a stored true
                // becomes "True".
                ViewBag.IsFinalAssessment = TempData["IsFinalAssessment"] == null ? "false" : TempData["IsFinalAssessment"].ToString();
                return View();
            }
            else
            {
                // Without the cookie the visitor goes to the home page, so this page never opens
                // without a temporary user id.
                return RedirectToAction("Index", "Home");
            }
        }

        [HttpPost]
        public async Task<PartialViewResult> GridListMyAssessmentCallback()
        {
            // The cookie must be present and hold a Guid, or Guid.Parse throws.
            System.Guid userId = System.Guid.Parse(ControllerContext.HttpContext.Request.Cookies["TEMP_USER_INDENTIFIER"].Value);
            System.Guid tenantId = Session.GetDataWithOutLogin().TenantId;

            IEnumerable<AssessmentGridViewModel> _assessments = Mapper.Map<IEnumerable<AssessmentSummaryDTO>, IEnumerable<AssessmentGridViewModel>>(await assessmentSummaryService.GetAssessmentsSummaryAsync(tenantId, userId, true));
            return PartialView("_myAssessmentsGrid", _assessments);
        }
    }
}
