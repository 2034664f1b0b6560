/*
 * Serves the admin screens for assessment questions: a full Index page for one assessment type,
 * partial views for the add, edit, grid and delete dialogs, and WebMethod-tagged actions that
 * return JSON strings for client-side lookups. Each action passes its work to the injected
 * assessment or translator service and only shapes the result. The JSON actions wrap their data in
 * a DTResultado, whose Resultado flag tells the caller whether Mensaje holds exception text
 * instead of Data. Create and update read the signed-in user from the session and pass that id on.
 * Deletion takes two calls: a GET that renders the confirmation partial, then a POST that deletes.
 */
using AutoMapper;
using ISOMSightServices;
using SOMSight.Models.Assessments;
using SOMSight.Utils.Extensions;
using SOMSightModels;
using SOMSightModels.Assessments;
using SOMSightModels.DTOs;
using SOMSightModels.Shared;
using SOMSightServices;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity.Validation;
using SOMSight.Utils.Helpers;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Both filter attributes apply to every action in this class, and the authorization filter is
    /// given the two admin role names.
    /// </summary>
    [MultitenantAdminFilter]
    [AdminAuthFilter(new string[] { "Administrator", "Consultant Advanced" })]
    public class AdminAssessmentQuestionController : Controller
    {
        private readonly ITranslatorMongoService itranslatorMongoService;
        private readonly IAssessmentService iassessmentService;

        public AdminAssessmentQuestionController(ITranslatorMongoService _itranslatorMongoService,
                                         IAssessmentService _iassessmentService)
        {
            this.itranslatorMongoService = _itranslatorMongoService;
            this.iassessmentService = _iassessmentService;
        }

        // Builds the page model from the requested id and the assessment type's translator text;
        // the type must exist, because its property is read without a null check.
        public async Task<ActionResult> Index(int idAssessmentType)
        {
            AssessmentQuestionsVM model = new AssessmentQuestionsVM();
            var assessmentType = await iassessmentService.GetAssessmentTypeById(idAssessmentType);
            model.Id = idAssessmentType;
            model.TranslatorAdministratorText = assessmentType.TranslatorAdministratorTI;
            return View(model);
        }

        [HttpGet]
        public async Task<ActionResult> AddAssessmentQuestion(int pidAssessmentTypeId)
        {
            var assessmentType = await iassessmentService.GetAssessmentTypeById(pidAssessmentTypeId);
            // AutoMapper copies the entity into the view model, so the add dialog renders against
            // the chosen type's data.
            AssessmentTypeVM model = Mapper.Map<NS_TblAssessmentType, AssessmentTypeVM>(assessmentType);
            return PartialView("_addAssessmentQuestion", model);
        }

        // Looks up translator tags that match the identifier, default text and description. A
        // failure comes back as Resultado false with the full exception text, not as an HTTP
        // error.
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
            // MaxJsonLength is set far above the serializer's default so a large list is
            // serialized instead of making Serialize throw; every JSON action here uses the same
            // limit.
            return new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = 500000000 }.Serialize(resultadoModel);
        }

        [System.Web.Services.WebMethod]
        public string GetAssessmentTypes()
        {
            DTResultado<IEnumerable<NS_TblAssessmentTypeDTO>> resultadoModel = new DTResultado<IEnumerable<NS_TblAssessmentTypeDTO>>();
            try
            {
                resultadoModel.Data = iassessmentService.GetAssessmentType();
                resultadoModel.Resultado = true;
            }
            catch (Exception ex)
            {
                resultadoModel.Resultado = false;
                resultadoModel.Mensaje = ex.ToString();
            }
            return new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = 500000000 }.Serialize(resultadoModel);
        }

        // Returns the maturity levels; option rows carry a MaturityLevelId, which Edit uses to
        // find advanced questions.
        [System.Web.Services.WebMethod]
        public string GetAssessmentMaturity()
        {
            DTResultado<IEnumerable<NS_TblMaturityLevel>> resultadoModel = new DTResultado<IEnumerable<NS_TblMaturityLevel>>();
            try
            {
                resultadoModel.Data = iassessmentService.GetAssessmentsMaturityLevels();
                resultadoModel.Resultado = true;
            }
            catch (Exception ex)
            {
                resultadoModel.Resultado = false;
                resultadoModel.Mensaje = ex.ToString();
            }
            return new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = 500000000 }.Serialize(resultadoModel);
        }

        // Saves a new question with its options and advanced entries in one service call, stamped
        // with the session user's id. The model binder fills both lists from the posted form, so
        // either can be null when nothing was posted for it.
        [HttpPost]
        public async Task<PartialViewResult> AddQuestion(NS_TblAssessmentQuestion objQuestion, List<NS_TblAssessmentQuestionOption> ListObjOptions, List<NS_TblAssessmentQuestionOption> ListObjAdvance)
        {
            try
            {
                var user = Session.GetCurrentUser();
                await iassessmentService.CreateAssessmentQuestion(user.Id, objQuestion, ListObjOptions, ListObjAdvance);
                return PartialView("_genericMessage", new Models.GenericMessageVM() { MessageText = "Assesstment Question created successfully" });
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        [HttpPost]
        public async Task<PartialViewResult> GridListCallBack(int? pPage, int? pPageSize, int pidAssessmentTypeId, NS_TblAssessmentQuestion pFilterModel)
        {
            try
            {
                // Missing paging values fall back to page 1 with 2 rows. For example, a first load
                // that posts neither gets page 1, size 2, and the same numbers go into
                // PageSettings for the pager.
                int _pageNumber = pPage ?? 1;
                int _pageSize = pPageSize ?? 2;
                AssessmentGridVM<NS_TblAssessmentQuestion> _model = new AssessmentGridVM<NS_TblAssessmentQuestion>();
                // The basic mode is forced on the filter, so this grid never lists rows of another mode
                // whatever the client posts. Both the page query and the count query below see the
                // same filter.
                pFilterModel.AssessmentMode = (int)AssessmentModes.Basic;
                _model.Details = await iassessmentService.GetAssessmentsQuestions(_pageNumber, _pageSize, pidAssessmentTypeId, pFilterModel);
                _model.PageSettings = new NSPageSettings();
                _model.PageSettings.page = _pageNumber;
                _model.PageSettings.size = _pageSize;
                // The total is counted with the same type id and filter as the page query, so
                // dataItems matches the set the pager moves through.
                _model.PageSettings.dataItems = await iassessmentService.GetAllNumberOfItemsAsync(pidAssessmentTypeId, pFilterModel);
                return PartialView("_assessmentGrid", _model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Finds questions of the given assessment type by text identifier and returns either the
        // list or the error text in the JSON wrapper.
        [System.Web.Services.WebMethod]
        public async Task<string> SearchAdvanceQuestion(string TextIdentifier, int AssessmentTypeId)
        {
            DTResultado<List<NS_TblAssessmentQuestion>> resultadoModel = new DTResultado<List<NS_TblAssessmentQuestion>>();

            try
            {
                resultadoModel.Data = await iassessmentService.SearchAdvanceQUestion(TextIdentifier, AssessmentTypeId);
                resultadoModel.Resultado = true;
            }
            catch (Exception ex)
            {
                resultadoModel.Resultado = false;
                resultadoModel.Mensaje = ex.ToString();
            }
            return new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = 500000000 }.Serialize(resultadoModel);
        }

        // Loads one question and maps it to the edit DTO. It then fetches, for each option, the
        // advanced question tied to this question and that option's maturity level.
        public async Task<PartialViewResult> Edit(int AssessmentQuestion)
        {
            //get question
            var assessmentQuestion = await iassessmentService.GetAssessmentsQuestionsById(AssessmentQuestion);
            var question = Mapper.Map<NS_TblAssessmentQuestion, AssessmentQuestionDTO>(assessmentQuestion);

            // The lookups run one after another, with one awaited call per option, so three
            // options mean three service calls. When a match is found, its translator text and id
            // are copied onto the option; an option without one is left unchanged.
            foreach (var option in question.AssessmentQuestionOptions)
            {
                var advQuestion = await iassessmentService.GetAssessmentsQuestionsByRelatedQuestionId(question.Id, option.MaturityLevelId);
                if (advQuestion != null)
                {
                    option.TranslatorAdministratorAdvancedQuestion = advQuestion.TranslatorAdministratorText;
                    option.IdAdvancedQuestion = advQuestion.Id;
                }
            }

            return PartialView("_editAssessmentQuestion", question);
        }

        // Returns the question's options as view models in the JSON wrapper; this call is
        // synchronous, unlike the advanced option search.
        [System.Web.Services.WebMethod]
        public string GetOptions(int AssessmentQuestion)
        {
            DTResultado<List<AssessmentOptionsVM>> resultadoModel = new DTResultado<List<AssessmentOptionsVM>>();
            try
            {
                resultadoModel.Data = iassessmentService.GetOption(AssessmentQuestion);
                resultadoModel.Resultado = true;
            }
            catch (Exception ex)
            {
                resultadoModel.Resultado = false;
                resultadoModel.Mensaje = ex.ToString();
            }
            return new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = 500000000 }.Serialize(resultadoModel);
        }

        // Takes the same inputs as AddQuestion but calls the update service, with null passed as
        // its fifth argument.
        [HttpPost]
        public async Task<PartialViewResult> UpdateQuestion(NS_TblAssessmentQuestion objQuestion, List<NS_TblAssessmentQuestionOption> ListObjOptions, List<NS_TblAssessmentQuestionOption> ListObjAdvance)
        {
            try
            {
                var user = Session.GetCurrentUser();
                await iassessmentService.UpdateAssessmentQuestion(user.Id, objQuestion, ListObjOptions, ListObjAdvance, null);
                return PartialView("_genericMessage", new Models.GenericMessageVM() { MessageText = "Assesstment Question updated successfully" });
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        // First step of deletion: renders the confirmation partial with the id string as its model
        // and changes no data.
        [HttpGet]
        public ActionResult DeleteAssessmentQuestionConfirm(string pId)
        {
            return PartialView("_delete", pId);
        }

        // Second step: the service's boolean picks the message, false giving the error text and
        // true the success text. An exception thrown by the service is not caught here.
        [HttpPost]
        public async Task<ActionResult> DeleteAssessmentQuestion(int pId)
        {
            if (!await iassessmentService.DeleteAssementTQuestion(pId))
            {
                return PartialView("_genericMessage", new Models.GenericMessageVM() { MessageText = "There was an error, the assessment question could not be deleted" });
            }
            return PartialView("_genericMessage", new Models.GenericMessageVM() { MessageText = "The assessment question was delete successfully" });
        }

        // Lists the options of the given question id, wrapped like the other JSON results.
        [System.Web.Services.WebMethod]
        public async Task<string> SearchAdvanceQuestionOption(int Question)
        {
            DTResultado<List<NS_TblAssessmentQuestionOption>> resultadoModel = new DTResultado<List<NS_TblAssessmentQuestionOption>>();

            try
            {
                resultadoModel.Data = await iassessmentService.SearchAdvanceQUestionOptions(Question);
                resultadoModel.Resultado = true;
            }
            catch (Exception ex)
            {
                resultadoModel.Resultado = false;
                resultadoModel.Mensaje = ex.ToString();
            }
            return new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = 500000000 }.Serialize(resultadoModel);
        }
    }
}
