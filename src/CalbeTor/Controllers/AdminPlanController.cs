using AutoMapper;

using CalbeTor.Models;
using CalbeTor.Models.Plans;
using CalbeTor.Utils.Extensions;
using CalbeTor.Utils.Helpers;

using ICalbeTorServices;

using CalbeTorModels;
using CalbeTorModels.Tenant;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace CalbeTor.Controllers
{
    public class AdminPlanController : Controller
    {
        private readonly ICalbeTorPlanService _calbetorPlanService;

        public AdminPlanController(ICalbeTorPlanService pCalbetorPlanService)
        {
            this._calbetorPlanService = pCalbetorPlanService;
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
        public async Task<PartialViewResult> GridListCallBack(FilterCalbeTorPlanVM pFilterModel, int? pPage, int? pPageSize)
        {
            int _pageNumber = pPage.HasValue ? pPage.GetValueOrDefault() : 1;
            int _pageSize = pPageSize.HasValue ? pPageSize.GetValueOrDefault() : 2;

            CalbeTorPlansGridVM _model = new CalbeTorPlansGridVM();

            FilterCalbeTorPlanDTO _filterModel = Mapper.Map<FilterCalbeTorPlanVM, FilterCalbeTorPlanDTO>(pFilterModel);

            _model.Details = Mapper.Map<IEnumerable<CalbeTorPlanDTO>, List<CalbeTorPlanGridVMDetail>>(await this._calbetorPlanService.GetAllCalbeTorPlanByTenantIdAsync(_filterModel, _pageNumber, _pageSize));

            _model.PageSettings = new NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            _model.PageSettings.dataItems = await this._calbetorPlanService.GetTotalPlansByTenantAsync(_filterModel);

            return PartialView("_plansGrid", _model);
        }

        #endregion

        #region ADD

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public ActionResult Add()
        {
            CreateCalbeTorPlanVM _model = new CreateCalbeTorPlanVM();

            return PartialView("_add", _model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Add(CreateCalbeTorPlanVM pModel)
        {

            TenantDTO _tenantModel = this.Session.GetAdminSelectedTenant();

            if (!ModelState.IsValid)
            {
                return PartialView("_add", pModel);
            }

            pModel.TenantId = _tenantModel.Id;

            await this._calbetorPlanService.InsertCalbeTorPlanAsync(Mapper.Map<CreateCalbeTorPlanVM, CalbeTorPlanDTO>(pModel));

            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The plan was created successfully" });

        }

        #endregion

        #region EDIT

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(int pId)
        {
            EditCalbeTorPlanVM _model = Mapper.Map<CalbeTorPlanDTO, EditCalbeTorPlanVM>(await this._calbetorPlanService.GetCalbeTorPlanById(pId));
            return PartialView("_edit", _model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(EditCalbeTorPlanVM pModel)
        {
            if (!ModelState.IsValid)
            {
                return PartialView("_edit", pModel);
            }

            await this._calbetorPlanService.UpdateSingleCalbeTorPlanAsync(Mapper.Map<EditCalbeTorPlanVM, CalbeTorPlanDTO>(pModel));

            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The plan was updated successfully" });
        }

        #endregion

        #region FILTER

        [HttpPost]
        public PartialViewResult Filter(FilterCalbeTorPlanVM pFilterModel)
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
            Guid _tenantId = this.Session.GetCurrentUser().TenantId;
            IEnumerable<CalbeTorPlanPricesByRangeVM> _pricesByRangeList = Mapper.Map<IEnumerable<CalbeTorPlanPricesByRangeDTO>, IEnumerable<CalbeTorPlanPricesByRangeVM>>(await this._calbetorPlanService.GetPricesByRange(_tenantId, pPlanId));
            return PartialView("_pricesByRangeGrid", _pricesByRangeList);
        }

        /// <summary>
        /// Guardar Precios por rango
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public async Task<ActionResult> SavePricesByRange(IEnumerable<CalbeTorPlanPricesByRangeVM> _pricesByRange)
        {
            await this._calbetorPlanService.SavePricesByRange(Mapper.Map<IEnumerable<CalbeTorPlanPricesByRangeVM>, IEnumerable<CalbeTorPlanPricesByRangeDTO>>(_pricesByRange));
            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "Prices were updated successfully" });
        }

        #endregion

        #region Sort

        /// <summary>
        /// Ordenar plan
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public async Task<ActionResult> SortPlan(IEnumerable<CalbeTorPlanDTO> plans)
        {
            var _message = await this._calbetorPlanService.UpdateOrderCalbeTorPlanAsync(plans);
            if (String.IsNullOrEmpty(_message))
            {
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
