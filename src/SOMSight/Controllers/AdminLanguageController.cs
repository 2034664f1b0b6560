/*
 * Manages the translator's language list. Partial views for create, edit and delete post back
 * here, and each action maps between view models and the language DTOs kept by the language
 * service. Ids travel as GUID strings and are parsed with new Guid, which throws FormatException
 * for any other text. The grid fetches the full list and pages it in memory, with the total coming
 * from a separate count.
 */
using AutoMapper;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Models.Languages;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels.Translator;
using SOMSightServices.Files;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Microsoft.AspNet.Identity;

using Microsoft.Owin.Security;
using ISOMSightServices;

namespace SOMSight.Controllers
{
    [MultitenantAdminFilter]
    public class AdminLanguageController : BaseController
    {
        private readonly ILanguageMongoService languageMongoService;

        public AdminLanguageController(ILanguageMongoService pLanguageMongoService)
        {
            languageMongoService = pLanguageMongoService;
        }

        [AdminAuthFilter("Administrator")]
        public ActionResult Index()
        {
            return View();
        }

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public ActionResult AddLanguage()
        {
            var model = new CreateLanguageVM();
            return PartialView("_addLanguage", model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> AddLanguage(CreateLanguageVM pModel)
        {
            try
            {
                if (!ModelState.IsValid)
                    return PartialView("_addLanguage", pModel);
                // Only the code, name and status are copied from the form; the new record's Id is
                // left for the service to assign.
                var language = new NS_tblTranslatorLanguageMongoDTO()
                {
                    CodeLanguage = pModel.CodeLanguage,
                    Language = pModel.Language,
                    Status = pModel.Status
                };
                // A false return from InsertLanguage is shown as the language already existing.
                if (await languageMongoService.InsertLanguage(language))
                    return PartialView("_genericMessage", new GenericMessageVM()
                    {
                        MessageText = "The Language was created successfully"
                    });
                else
                    return PartialView("_genericMessage", new GenericMessageVM()
                    {
                        MessageText = "The Language aldeady exist"
                    });
            }
            catch (Exception)
            {
                throw;
            }
        }
        

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        [ValidateInput(false)]
        public ActionResult Add(CreateLanguageVM pModel)
        {
            if (!ModelState.IsValid)
                return PartialView("_add");

            return PartialView();
        }

        /*******************
        *Edit Section

        *Description: Methods to render the edit view and post the updated data
        */
        [HttpGet]
        [AdminAuthFilter("Administrator", "Consultant", "Tenant Administrator")]
        public async Task<PartialViewResult> Edit(string pId)
        {
         
            // pId must be a GUID string; the stored language is fetched by that Id and mapped into
            // the edit form.
            var _model = Mapper.Map<NS_tblTranslatorLanguageMongoDTO, EditLanguageVM>(await languageMongoService.GetLanguagebyIdAsync(new Guid(pId)));
            return PartialView("_editLanguage", _model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator", "Consultant", "Tenant Administrator")]
        public async Task<ActionResult> Edit(EditLanguageVM pModel)
        {
            // The DTO is built before validation, so a non-GUID Id throws here even when the model
            // state would have been rejected anyway.
            var language = new NS_tblTranslatorLanguageMongoNotIdDTO()
            {
                Id = new Guid(pModel.Id),
                CodeLanguage = pModel.CodeLanguage,
                Language = pModel.Language,
                Status = pModel.Status
            };

            if (!ModelState.IsValid)
                return PartialView("_editLanguage", pModel);

            // The Id is passed on its own and also inside the DTO. A false return shows the
            // generic failure message.
            if (await languageMongoService.UpdateLanguageAdmin(language.Id, language))
                return PartialView("_genericMessage", new GenericMessageVM()
                {
                    MessageText = "The user was updated successfully"
                });
            else
                return PartialView("_genericMessage", new GenericMessageVM()
                {
                    MessageText = "Something's w rong please contact your administrator"
                });
        }
        
        [HttpPost]
        public async Task<PartialViewResult> GridListCallBack(int? pPage, int? pPageSize)
        {
            int _pageNumber = pPage ?? 1;
            int _pageSize = pPageSize ?? 2;
            var _model = new LanguagesGridVM();
            // Every language is loaded and then paged in memory. Page 3 with size 2 skips four
            // entries and takes the fifth and sixth. The default size is 2, as in the assessment
            // type grid.
            _model.Details = Mapper.Map<IEnumerable<NS_tblTranslatorLanguageMongoDTO>, List<LanguagesGridVMDetail>>((await languageMongoService.GetAllLanguagesAsync()).Skip((_pageNumber - 1) * _pageSize).Take(_pageSize));
            _model.PageSettings = new NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            // The total comes from a separate count call, which the pager uses to work out the
            // number of pages.
            _model.PageSettings.dataItems = await languageMongoService.GetAllNumberOfItemsAsync();
            return PartialView("_languagesGrid", _model);
        }

        /// <summary>
        /// The confirm dialog is open to Consultant and Tenant Administrator as well, but
        /// DeleteLanguage below accepts only Administrator.
        /// </summary>
        [HttpGet]
        [AdminAuthFilter("Administrator", "Consultant", "Tenant Administrator")]
        public ActionResult DeleteLanguageConfirm(string pId)
        {
            return PartialView("_delete", pId);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> DeleteLanguage(string pId)
        {
            // A false result from the service becomes a generic error message. A non-GUID pId
            // throws before the service is called.
            if (!await languageMongoService.DeleteLanguage(new Guid(pId)))
                return PartialView("_genericMessage", new GenericMessageVM()
                {
                    MessageText = "There was an error"
                });
            return PartialView("_genericMessage", new GenericMessageVM()
            {
                MessageText = "The lenguage was delete successfully"
            });
        }
        /// <summary>
        /// Copies each Identity error into model state under the empty key, which attaches it to
        /// the whole form rather than to a field.
        /// </summary>
        private void AddErrors(IdentityResult result)
        {
            foreach (var error in result.Errors)
            {
                ModelState.AddModelError("", error);
            }
        }

       
    }
}
