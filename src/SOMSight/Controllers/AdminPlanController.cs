/*
 * Manages the plans of the tenant chosen in the admin session. It provides a paged plan grid, add
 * and edit dialogs, a filter partial, a grid of prices by range with a bulk save, and a plan
 * reordering call that answers with a JSON flag. The class-level MultitenantAdminFilter covers
 * every action, and most actions add an Administrator check of their own. Tenant scoping comes
 * from Session.GetAdminSelectedTenant: new plans are stamped with that tenant's id, and the price
 * grid is queried with it. The grid, add and edit flows map between view models and DTOs with
 * AutoMapper before and after each service call.
 */
using AutoMapper;

using SOMSight.Models;
using SOMSight.Models.Plans;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;

using ISOMSightServices;

using SOMSightModels;
using SOMSightModels.Tenant;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Applies to every action of the controller, including those that carry no AdminAuthFilter of
    /// their own.
    /// </summary>
    [MultitenantAdminFilter]
    public class AdminPlanController : Controller
    {
        private readonly ISOMSightPlanService _somsightPlanService;

        public AdminPlanController(ISOMSightPlanService pSOMSightPlanService)
        {
            this._somsightPlanService = pSOMSightPlanService;
        }

        #region HTTP Methods

        #region Index

        [AdminAuthFilter("Administrator")]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region GridListCallBack

        [AdminAuthFilter("Administrator")]
        public async Task<PartialViewResult> GridListCallBack(FilterSOMSightPlanVM pFilterModel, int? pPage, int? pPageSize)
        {
            // Unset paging parameters default to page 1 with 2 rows per page.
            int _pageNumber = pPage ?? 1;
            int _pageSize = pPageSize ?? 2;

            SOMSightPlansGridVM _model = new SOMSightPlansGridVM();

            // The same mapped filter drives both the page query and the total count, keeping the
            // pager consistent with the rows shown.
            FilterSOMSightPlanDTO _filterModel = Mapper.Map<FilterSOMSightPlanVM, FilterSOMSightPlanDTO>(pFilterModel);

            _model.Details = Mapper.Map<IEnumerable<SOMSightPlanDTO>, List<SOMSightPlanGridVMDetail>>(await this._somsightPlanService.GetAllSOMSightPlanByTenantIdAsync(_filterModel, _pageNumber, _pageSize));

            _model.PageSettings = new NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            // Total plans for the filter across all pages; the grid uses it for its page count.
            _model.PageSettings.dataItems = await this._somsightPlanService.GetTotalPlansByTenantAsync(_filterModel);

            return PartialView("_plansGrid", _model);
        }

        #endregion

        #region ADD

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public ActionResult Add()
        {
            // An empty model gives the add dialog blank fields.
            CreateSOMSightPlanVM _model = new CreateSOMSightPlanVM();

            return PartialView("_add", _model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Add(CreateSOMSightPlanVM pModel)
        {

            // The tenant is read from the session, not from the form.
            TenantDTO _tenantModel = this.Session.GetAdminSelectedTenant();

            if (!ModelState.IsValid)
            {
                // Invalid input returns the dialog with the posted values and saves nothing.
                return PartialView("_add", pModel);
            }

            // Overwrites any posted TenantId, so a new plan is always stored under the session's
            // selected tenant.
            pModel.TenantId = _tenantModel.Id;

            await this._somsightPlanService.InsertSOMSightPlanAsync(Mapper.Map<CreateSOMSightPlanVM, SOMSightPlanDTO>(pModel));

            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The plan was created successfully" });

        }

        #endregion

        #region EDIT

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(int pId)
        {
            // Loads the plan by id and maps it straight into the edit view model.
            EditSOMSightPlanVM _model = Mapper.Map<SOMSightPlanDTO, EditSOMSightPlanVM>(await this._somsightPlanService.GetSOMSightPlanById(pId));
            return PartialView("_edit", _model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(EditSOMSightPlanVM pModel)
        {
            if (!ModelState.IsValid)
            {
                return PartialView("_edit", pModel);
            }

            // The whole edited view model is mapped back and passed to the service as a single
            // plan update.
            await this._somsightPlanService.UpdateSingleSOMSightPlanAsync(Mapper.Map<EditSOMSightPlanVM, SOMSightPlanDTO>(pModel));

            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The plan was updated successfully" });
        }

        #endregion

        #region FILTER

        [HttpPost]
        public PartialViewResult Filter(FilterSOMSightPlanVM pFilterModel)
        {
            return PartialView("_filter", pFilterModel);
        }

        #endregion

        #endregion

        #region Prices By Range


        /// <summary>
        /// Llenar Grid de precias por rangos
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public async Task<PartialViewResult> GridPricesByRangeCallBack(int pPlanId)
        {
            // Prices are scoped to both the session tenant and the requested plan.
            Guid _tenantId = this.Session.GetAdminSelectedTenant().Id;
            IEnumerable<SOMSightPlanPricesByRangeVM> _pricesByRangeList = Mapper.Map<IEnumerable<SOMSightPlanPricesByRangeDTO>, IEnumerable<SOMSightPlanPricesByRangeVM>>(await this._somsightPlanService.GetPricesByRange(_tenantId, pPlanId));
            return PartialView("_pricesByRangeGrid", _pricesByRangeList);
        }

        /// <summary>
        /// Guardar Precios por rango
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> SavePricesByRange(IEnumerable<SOMSightPlanPricesByRangeVM> _pricesByRange)
        {
            // The whole posted collection is mapped and handed to the service in one call; this
            // action saves nothing itself.
            await this._somsightPlanService.SavePricesByRange(Mapper.Map<IEnumerable<SOMSightPlanPricesByRangeVM>, IEnumerable<SOMSightPlanPricesByRangeDTO>>(_pricesByRange));
            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "Prices were updated successfully" });
        }

        #endregion

        #region Sort

        /// <summary>
        /// Ordenar plan
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> SortPlan(IEnumerable<SOMSightPlanDTO> plans)
        {
            // The service returns a message string; an empty or null message is treated as
            // success.
            var _message = await this._somsightPlanService.UpdateOrderSOMSightPlanAsync(plans);
            if (String.IsNullOrEmpty(_message))
            {
                // The client gets 1 on success and 0 when the service reported a message.
                return Json(new ResponseMessage<int>(1), JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(new ResponseMessage<int>(0), JsonRequestBehavior.AllowGet);
            }
        }

        #endregion
    }
}
