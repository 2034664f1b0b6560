/*
 * Handles administration of translation classifications: a paged grid, an add form and an edit
 * form, all returned as partial views. View models and DTOs are mapped with AutoMapper in both
 * directions, and every action shares the class-level role filter.
 */
using AutoMapper;
using ISOMSightServices;
using SOMSight.Models;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    [AdminAuthFilter(roles: new String[] { "Administrator", "Consultant", "Tenant Administrator", "Consultant Advanced" })]
    public class AdminTranslationClassificationController : Controller
    {

        #region Variables
        private readonly ITranslationClassificationService translationClassificationService;

        #endregion

        #region Constructor
        public AdminTranslationClassificationController(ITranslationClassificationService pTranslationClassificationService)
        {

            translationClassificationService = pTranslationClassificationService;
        }
        #endregion


        #region Methods
        // GET: AdminTranslationClassification
        public ActionResult Index()
        {
            return View();
        }

        public async Task<PartialViewResult> GridListCallBack(FilterTranslationClassificationVM pFilterModel, int? pPage, int? pPageSize)
        {
            var _pageNumber = pPage ?? 1;
            // Missing paging values fall back to page 1 and a page size of 2.
            var _pageSize = pPageSize ?? 2;

            var _model = new TranslationClassificationGridVM();
            var _filterModel = Mapper.Map<FilterTranslationClassificationVM, FilterTranslationClassificationDTO>(pFilterModel);

            // The page of classifications is fetched with the mapped filter and mapped straight
            // into the grid rows.
            _model.Details = Mapper.Map<IEnumerable<TranslationClassificationDTO>, List<TranslationClassificationVM>>(await translationClassificationService.GetAllClassifications(_filterModel, _pageNumber, _pageSize));
            _model.PageSettings = new NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            // The total uses the same filter as the page query so the grid's page count matches
            // the filtered rows.
            _model.PageSettings.dataItems = await translationClassificationService.GetAllNumberOfItemsAsync(_filterModel);

            return PartialView("_translationClassificationGrid", _model);

        }


        [HttpGet]
        public ActionResult Add()
        {
            var _model = new TranslationClassificationVM();
            // A new classification starts with Status set to true on the form.
            _model.Status = true;
            return PartialView("_add", _model);
        }


        [HttpPost]
        public async Task<ActionResult> Add(TranslationClassificationVM pModel)
        {

            // Only valid input is inserted and confirmed; otherwise the add form comes back with
            // the posted values.
            if (ModelState.IsValid)
            {
                await translationClassificationService.InsertTranslationClassification(Mapper.Map<TranslationClassificationVM, TranslationClassificationDTO>(pModel));
                return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The translation classification was created successfully" });
            }
            return PartialView("_add", pModel);

        }

        [HttpGet]
        public async Task<PartialViewResult> Edit(int pId)
        {
            // The classification found for the id is mapped directly into the edit form model.
            TranslationClassificationVM _model = Mapper.Map<TranslationClassificationDTO, TranslationClassificationVM>(await translationClassificationService.GetTranslationClassificationById(pId));
            return PartialView("_edit", _model);
        }

        [HttpPost]
        public async Task<ActionResult> Edit(TranslationClassificationVM pModel)
        {
            // Invalid input returns the edit form without calling the update.
            if(!ModelState.IsValid)
            {
                return PartialView("_edit", pModel);
            }

            await translationClassificationService.UpdateTranslationClassification(Mapper.Map<TranslationClassificationVM, TranslationClassificationDTO>(pModel));
            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The translation classification was updated successfully" });
        }

        #endregion
    }
}
