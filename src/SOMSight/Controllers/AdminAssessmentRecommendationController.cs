/*
 * Serves the admin screens for the assessment recommendations of one assessment type: the Index
 * page, a paged grid of basic-mode recommendations, add and edit dialogs, and a two-step delete.
 * Create and update stamp the session user's id and the server's local time onto the posted
 * recommendation before the recommendation service saves it. The translator service is used only
 * for the tag lookup. The assessment service only reads the assessment type for Index and the add
 * dialog.
 */
using AutoMapper;
using ISOMSightServices;
using SOMSight.Models.Assessments;
using SOMSight.Utils.Extensions;
using SOMSightModels;
using SOMSightModels.Shared;
using SOMSightServices;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using SOMSight.Utils.Helpers;

namespace SOMSight.Controllers
{
    [MultitenantAdminFilter]
    [AdminAuthFilter(new string[] { "Administrator", "Consultant Advanced" })]
    public class AdminAssessmentRecommendationController : Controller
    {
        private readonly ITranslatorMongoService itranslatorMongoService;
        private readonly IAssessmentService iassessmentService;
        private readonly IAssessmentRecommendationService assessmentRecommendationService;

        public AdminAssessmentRecommendationController(ITranslatorMongoService _itranslatorMongoService,
                                                       IAssessmentService _iassessmentService,
                                                       IAssessmentRecommendationService pAssessmentRecommendationService)
        {
            this.itranslatorMongoService = _itranslatorMongoService;
            this.iassessmentService = _iassessmentService;
            this.assessmentRecommendationService = pAssessmentRecommendationService;
        }

        // Reads the type to title the page. The model carries only the id and the type's
        // translator text, so a missing type fails when its property is read.
        public async Task<ActionResult> Index(int idAssessmentType)
        {
            AssessmentTypeVM model = new AssessmentTypeVM();
            var assessmentType = await iassessmentService.GetAssessmentTypeById(idAssessmentType);
            model.Id = idAssessmentType;
            model.TranslatorAdministratorTI = assessmentType.TranslatorAdministratorTI;
            return View(model);
        }

        [HttpPost]
        public async Task<PartialViewResult> GridListCallBack(int? pPage, int? pPageSize, int pidAssessmentTypeId, NS_TblRecommendation pFilterModel)
        {
            try
            {
                // Absent paging values default to page 1 with 2 rows per page, and the pager
                // settings below reuse these numbers.
                int _pageNumber = pPage ?? 1;
                int _pageSize = pPageSize ?? 2;

                AssessmentGridVM<NS_TblRecommendation> _model = new AssessmentGridVM<NS_TblRecommendation>();
                // The basic mode and the type id are written into the filter, so the count below sees the
                // same type and mode as the page query even though it gets only the filter.
                pFilterModel.AssessmentMode = (int)AssessmentModes.Basic;
                pFilterModel.AssessmentTypeId = pidAssessmentTypeId;
                _model.Details = await assessmentRecommendationService.GetAssessmentsBasicRecommendations(_pageNumber, _pageSize, pidAssessmentTypeId, pFilterModel);
                _model.PageSettings = new NSPageSettings();
                _model.PageSettings.page = _pageNumber;
                _model.PageSettings.size = _pageSize;
                _model.PageSettings.dataItems = await assessmentRecommendationService.GetAllNumberOfItemsAsync(pFilterModel);
                return PartialView("_assessmentGrid", _model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpGet]
        public async Task<ActionResult> AddAssessmentRecommendation(int pidAssessmentTypeId)
        {
            var assessmentType = await iassessmentService.GetAssessmentTypeById(pidAssessmentTypeId);
            AssessmentTypeVM model = Mapper.Map<NS_TblAssessmentType, AssessmentTypeVM>(assessmentType);
            return PartialView("_addAssessmentRecommendation", model);
        }

        // The creator id and creation time are set here and overwrite whatever the form posted for
        // them. DateTime.Now is the server's local time, not UTC.
        [HttpPost]
        public async Task<PartialViewResult> AddRecommendation(NS_TblRecommendation recommendation)
        {
            try
            {
                var user = Session.GetCurrentUser();
                recommendation.CreatedById = user.Id;
                recommendation.CreatedDate = DateTime.Now;
                await assessmentRecommendationService.CreateAssessmentRecommendation(recommendation);
                return PartialView("_genericMessage", new Models.GenericMessageVM() { MessageText = "Assesstment Recommendation created successfully" });
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        // Runs the same translator tag lookup as the question controller; on failure it returns
        // Resultado false with the exception text.
        [System.Web.Services.WebMethod]
        public string TextIdentifierCharge(string textIdentifier, string DefaultText, string Description)
        {
            DTResultado<List<TranslatorLanguageDTO>> resultadoModel = new DTResultado<List<TranslatorLanguageDTO>>();
            try
            {
                resultadoModel.Data = itranslatorMongoService.GetTagsLikeText(textIdentifier, DefaultText, Description);
                resultadoModel.Resultado = true;
            }
            catch (Exception ex)
            {
                resultadoModel.Resultado = false;
                resultadoModel.Mensaje = ex.ToString();
            }
            return new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = 500000000 }.Serialize(resultadoModel);
        }

        // Passes the entity from the service straight to the edit partial, with no mapping step,
        // unlike the add dialog.
        public async Task<PartialViewResult> Edit(int AssessmentRecommendation)
        {
            var assessmentRecommendation = await assessmentRecommendationService.GetRecommendationById(AssessmentRecommendation);
            return PartialView("_editAssessmentRecommendation", assessmentRecommendation);
        }

        // Only the updated-by and updated-date fields are stamped here; the created fields stay as
        // the model binder filled them from the form.
        [HttpPost]
        public async Task<PartialViewResult> UpdateRecommendation(NS_TblRecommendation recommendation)
        {
            try
            {
                var user = Session.GetCurrentUser();
                recommendation.UpdatedById = user.Id;
                recommendation.UpdatedDate = DateTime.Now;
                await assessmentRecommendationService.UpdateRecommendation(recommendation);
                return PartialView("_genericMessage", new Models.GenericMessageVM() { MessageText = "Assesstment Recommendation updated successfully" });
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        // Both delete actions share one name. The HttpGet and HttpPost attributes make MVC pick
        // this one for GET and the int overload for POST. This one only renders the confirmation
        // partial, with the id string as its model.
        [HttpGet]
        public ActionResult DeleteAssessmentRecommendation(string pId)
        {
            return PartialView("_delete", pId);
        }

        // The service's boolean picks the error or success message, and an exception thrown by the
        // service propagates.
        [HttpPost]
        public async Task<ActionResult> DeleteAssessmentRecommendation(int pId)
        {
            if (!await assessmentRecommendationService.DeleteAssementRecommendation(pId))
            {
                return PartialView("_genericMessage", new Models.GenericMessageVM() { MessageText = "There was an error, the assessment recommendation could not be deleted" });
            }
            return PartialView("_genericMessage", new Models.GenericMessageVM() { MessageText = "The assessment recommendation was delete successfully" });
        }
    }
}
