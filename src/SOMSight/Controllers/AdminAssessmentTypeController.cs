/*
 * Serves the administrator pages that create, list, edit and delete assessment types and attach
 * their three images, answering browser calls with partial views and JSON. Records go through the
 * assessment service, with AutoMapper converting between the view model and the stored type.
 * Editing also rewrites the translator text identifiers held on the linked module and on its Basic
 * and Advanced offered modules. Image uploads are saved through the local-storage file service
 * under the application root, and the record is then updated with the file's extension. Every
 * create and every edit sets IsFree to true.
 */
using AutoMapper;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Models.Assessments;
using SOMSight.Utils.Extensions;
using SOMSightModels;
using SOMSightModels.Files;
using SOMSightModels.Shared;
using SOMSightModels.Translator;
using SOMSightServices.Files;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Services;
using System.Web.Script.Serialization;
using ISOMSightServices;
using ISOMSightServices.Files;

namespace SOMSight.Controllers
{
    [MultitenantAdminFilter]
    [AdminAuthFilter("Administrator", "Consultant Advanced")]
    public class AdminAssessmentTypeController : Controller
    {
        private readonly ITranslatorMongoService itranslatorMongoService;
        private readonly IAssessmentService iassessmentService;
        private readonly IFileManagerLocalStorageService fileManagerLocalStorageService;
        private readonly IModuleService moduleService;
        private readonly ISOMSightOfferedModuleService somsightOfferedModuleService;

        /// <summary>
        /// The extensions an assessment type image may have; the form's accept list can only narrow them
        /// </summary>
        private static readonly string[] ImageExtensions = { "png", "jpg", "jpeg", "gif", "svg" };

        /// <summary>
        /// All five services arrive through the constructor and are kept for the controller's
        /// lifetime.
        /// </summary>
        public AdminAssessmentTypeController(ITranslatorMongoService _itranslatorMongoService, 
            IAssessmentService _iassessmentService, IFileManagerLocalStorageService _fileManagerLocalStorageService, IModuleService pModuleService, ISOMSightOfferedModuleService pSOMSightOfferedModuleService)
        {
            itranslatorMongoService = _itranslatorMongoService;
            iassessmentService = _iassessmentService;
            fileManagerLocalStorageService = _fileManagerLocalStorageService;
            moduleService = pModuleService;
            somsightOfferedModuleService = pSOMSightOfferedModuleService;
        }

        public ActionResult Index()
        {
            return View();
        }

        [HttpGet]
        public ActionResult AddAssessmentType()
        {
            return PartialView("_addAssessmentType");
        }
          
        /// <summary>
        /// Searches translator tags by identifier, default text and description and returns the
        /// result as a JSON string. On failure Resultado is false and Mensaje carries the exception
        /// text, so the caller always gets the same envelope shape.
        /// </summary>
        [WebMethod]
        public string TextIdentifierCharge(string textIdentifier, string DefaultText, string Description)
        {
            DTResultado<List<TranslatorLanguageDTO>> resultadoModel = new DTResultado<List<TranslatorLanguageDTO>>();
            try
            {
                resultadoModel.Data = itranslatorMongoService.GetTagsLikeText(textIdentifier, DefaultText, Description);
                resultadoModel.Resultado = true;
            }
            catch (Exception e)
            {
                resultadoModel.Resultado = false;
                resultadoModel.Mensaje = e.ToString();
            }
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // Raises the serializer's length cap above its default, so a long list of matching
            // tags is serialized rather than making Serialize throw.
            serializer.MaxJsonLength = 500000000;
            return serializer.Serialize(resultadoModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> AddAssessmentType(AssessmentTypeVM Model)
        {

            try
            {  
                // The user is read from session before validation because its Id is passed to the
                // service along with the new record.
                UserSession _userData = Session.GetCurrentUser();
           

                if (!ModelState.IsValid)  
                    return PartialView("_addAssessmentType", Model);

                var _assessmentType = Mapper.Map<AssessmentTypeVM, NS_TblAssessmentType>(Model);
                // Every new type is stored as free, whatever the form posted.
                _assessmentType.IsFree = true;
                // The four translator text identifiers come from the form and go to the service
                // with the record. A false return shows the generic failure message instead of
                // throwing.
                if (await iassessmentService.AddAssessmentType(_assessmentType,_userData.Id, Model.TranslatorAdministratorModuleNameTI, Model.TranslatorAdministratorModuleDescriptionTI, Model.TranslatorAdministratorModuleNameBasicTI, Model.TranslatorAdministratorModuleNameAdvancedTI))
                    return PartialView("_genericMessage", new GenericMessageVM()
                    {
                        MessageText = "The assessment type was created successfully"
                    });
                else
                    return PartialView("_genericMessage", new GenericMessageVM()
                    {
                        MessageText = "There was a problem with your request"
                    });
            }
            catch (Exception)
            {
                throw;
            }
        }

        [HttpPost]
        public async Task<PartialViewResult> GridListCallBack(int? pPage, int? pPageSize, NS_TblAssessmentType pFilterModel)
        {
            try
            {
                // Missing paging values default to page 1 and two rows per page. For example,
                // pPage 3 with no size asks for the third pair of rows.
                int _pageNumber = pPage ?? 1;
                int _pageSize = pPageSize ?? 2;
                var _model = new AssessmentGridVM<AssessmentTypeVM>();
                // The service applies both the paging and the filter and returns only the
                // requested page, which is mapped into grid rows.
                _model.Details = Mapper.Map<IEnumerable<NS_TblAssessmentType>, List<AssessmentTypeVM>>(await iassessmentService.GetAssessmentTypeAsync(_pageNumber, _pageSize, pFilterModel));
                _model.PageSettings = new Utils.Helpers.NSPageSettings();
                _model.PageSettings.page = _pageNumber;
                _model.PageSettings.size = _pageSize;
                // The total is counted with the same filter, so the pager's page count matches the
                // filtered rows.
                _model.PageSettings.dataItems = await iassessmentService.GetAllNumberOfItemsAsync(pFilterModel);
                return PartialView("_assessmentGrid", _model);
            }
            catch (Exception)
            {
                throw;
            }
        }

        [HttpGet]
        [AdminAuthFilter("Administrator", "Consultant Advanced")]
        public ActionResult DeleteAssessmentTypeConfirm(string pId)
        {
            return PartialView("_delete", pId);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteAssessmentType(int pId)
        {
            // A false result from the service is reported as most likely caused by the type still
            // being linked to an assessment question.
            if (!await iassessmentService.DeleteAssementType(pId))
                return PartialView("_genericMessage", new GenericMessageVM()
                {
                    MessageText = "There was an error, possibly the assessment type is associated with an assessment question"
                });
            return PartialView("_genericMessage", new GenericMessageVM()
            {
                MessageText = "The assessment type was delete successfully"
            });
        }
        /*******************
        *Edit Section

        *Description: Methods to render the edit view and post the updated data
        */
        [HttpGet]
        [AdminAuthFilter("Administrator", "Consultant Advanced")]
        public async Task<PartialViewResult> Edit(int pId)
        {
            var _model = Mapper.Map<NS_TblAssessmentType, AssessmentTypeVM>(await iassessmentService.GetAssessmentTypeById(pId));

            // Finds the module tied to this type's Id and copies that module's name and
            // description text identifiers into the form.
            var module = moduleService.GetByAssessmentId(_model.Id);
            _model.TranslatorAdministratorModuleNameTI = module.TraslatorAdministrator_NameTextIdent;
            _model.TranslatorAdministratorModuleDescriptionTI = module.TraslatorAdministrator_DescriptionTextIdent;
            // The offered modules of that module are expected to hold one entry per assessment
            // mode, and SingleOrDefault throws if two entries share a mode. The Basic and Advanced
            // entries supply the two per-mode name identifiers.
            var somsightModules = somsightOfferedModuleService.GetOfferedModulesByModule(module.Id);
            _model.TranslatorAdministratorModuleNameBasicTI = somsightModules.SingleOrDefault(d => d.AssessmentModeId == AssessmentMode.Basic).TraslatorAdministrator_NameTextIdent;
            _model.TranslatorAdministratorModuleNameAdvancedTI = somsightModules.SingleOrDefault(d => d.AssessmentModeId == AssessmentMode.Advanced).TraslatorAdministrator_NameTextIdent;
            return PartialView("_editAssessmentType", _model);
        }

        [HttpPost]
        [AdminAuthFilter("Administrator", "Consultant Advanced")]
        public async Task<ActionResult> Edit(AssessmentTypeVM pModel)
        {
            UserSession _userData = Session.GetCurrentUser();
            if (!ModelState.IsValid)
                return PartialView("_editAssessmentType", pModel);

            // IsFree is set to true here as on create, so an edit never makes a type non-free.
            pModel.IsFree = true;
            // A null extension is passed because no image changes here; only the upload action
            // passes a real one.
            bool _Save = await iassessmentService.UpdateAssesstmenType(_userData.Id, Mapper.Map<AssessmentTypeVM, NS_TblAssessmentType>(pModel), null);

            // The module and both offered modules are rewritten whether or not the record update
            // succeeded, and the message below reflects only _Save.
            var module = moduleService.GetByAssessmentId(pModel.Id);
            module.TraslatorAdministrator_NameTextIdent = pModel.TranslatorAdministratorModuleNameTI;
            module.TraslatorAdministrator_DescriptionTextIdent = pModel.TranslatorAdministratorModuleDescriptionTI;
            moduleService.EditModule(module);
            var somsightModules = somsightOfferedModuleService.GetOfferedModulesByModule(module.Id);
            // The Basic and Advanced entries are changed in place on the fetched list, and the
            // whole list is then sent back to EditOfferedModule.
            somsightModules.SingleOrDefault(d => d.AssessmentModeId == AssessmentMode.Basic).TraslatorAdministrator_NameTextIdent = pModel.TranslatorAdministratorModuleNameBasicTI;
            somsightModules.SingleOrDefault(d => d.AssessmentModeId == AssessmentMode.Advanced).TraslatorAdministrator_NameTextIdent = pModel.TranslatorAdministratorModuleNameAdvancedTI;
            somsightOfferedModuleService.EditOfferedModule(somsightModules);



            if (_Save)
                return PartialView("_genericMessage", new GenericMessageVM()
                {
                    MessageText = "The assessment type was updated successfully"
                });
            else
                return PartialView("_genericMessage", new GenericMessageVM()
                {
                    MessageText = "Something's wrong please contact your administrator"
                });
        }

        /*******************
        *Upload Images Tenant

        *Description: Methods to upload tenant images section
        */
        [HttpGet]
        public async Task<ActionResult> UpdateTenantImages(int pId)
        {
            var _data = await iassessmentService.GetAssessmentTypeById(pId);

            var _model = Mapper.Map<NS_TblAssessmentType, AssessmentTypeVM>(_data);
            // The file service turns each stored image name into a URL, keyed by the type's Id and
            // the application root. Each URL replaces the raw name on the view model.
            _model.BackgroudImage = await fileManagerLocalStorageService.GetFileUrlRequestAsync(_data.Id, Server.MapPath("~/"), _data.BackgroudImage);
            _model.IconLanding = await fileManagerLocalStorageService.GetFileUrlRequestAsync(_data.Id, Server.MapPath("~/"), _data.IconLanding);
            _model.IconName = await fileManagerLocalStorageService.GetFileUrlRequestAsync(_data.Id, Server.MapPath("~/"), _data.IconName);
            return PartialView("_updateAssessmentType", _model);
        }

        /// <summary>
        /// Returns success 1 when the image is saved, 2 when the extension is not allowed, and 3
        /// when no file arrived or saving failed.
        /// </summary>
        [HttpPost]
        public async Task<JsonResult> UploadImageAssessmentType(int pAssessmentTypeId, HttpPostedFileBase file, string accept, string standarfilename)
        {
            if (file != null)
            {
                UserSession _userData = Session.GetCurrentUser();
                // Only extensions that appear both in the form's pipe-separated list and in
                // ImageExtensions are allowed. The match is case-sensitive, so accept must be
                // lowercase. For example, accept "png|jpg|pdf" yields png and jpg.
                string[] _accept = accept.Split('|').Intersect(ImageExtensions).ToArray();
                // The extension is taken from the file name without its dot and lowercased, so
                // "Logo.PNG" gives "png" and passes the check.
                var checkextension = System.IO.Path.GetExtension(file.FileName).Replace(".", "").ToLower();

                AssessmentTypeVM _model = new AssessmentTypeVM();
                _model.Id = pAssessmentTypeId;
                // The standard file name chooses which single image field is set on an otherwise
                // empty model; any other value sets none of them.
                if (standarfilename == "assessmenttype-background")
                {
                    _model.BackgroudImage = standarfilename;
                }
                else if (standarfilename == "assessmenttype-iconlanding")
                {
                    _model.IconLanding = standarfilename;
                }
                else if (standarfilename == "assessmenttype-iconname")
                {
                    _model.IconName = standarfilename;
                }


                if (!_accept.Contains(checkextension))
                    return Json(new { success = 2 }, JsonRequestBehavior.AllowGet);

                try
                {
                    // The file is saved under the standard name before the record is updated. Both
                    // calls share the catch below, so a failure in either returns 3.
                    await fileManagerLocalStorageService.SaveImageAsync(pAssessmentTypeId, Server.MapPath("~/"), ConvertHttpPostedFileToDTO(file), standarfilename);
                    await iassessmentService.UpdateAssesstmenType(_userData.Id, Mapper.Map<AssessmentTypeVM, NS_TblAssessmentType>(_model), checkextension);
                    return Json(new { success = 1 }, JsonRequestBehavior.AllowGet);
                }
                catch (Exception)
                {
                    return Json(new { success = 3 }, JsonRequestBehavior.AllowGet);
                }
            }
            else
                return Json(new { success = 3 }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Ext comes from the content type's subtype, so "image/svg+xml" gives "svg+xml". MimeType
        /// is looked up from the file name instead, so these values can differ from the extension
        /// checked in the upload action.
        /// </summary>
        public FileDTO ConvertHttpPostedFileToDTO(HttpPostedFileBase pFile)
        {
            return new FileDTO()
            {
                FileName = pFile.FileName,
                InputStream = pFile.InputStream,
                MimeType = MimeMapping.GetMimeMapping(pFile.FileName),
                Ext = pFile.ContentType.Substring(pFile.ContentType.LastIndexOf('/') + 1).ToLower(),

            };
        }
    }
}
