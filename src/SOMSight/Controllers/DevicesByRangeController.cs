/*
 * Serves the administrator pages for device ranges. Index renders the page shell, and
 * GridListCallBack returns one filtered page of ranges as a grid partial. The Add and Edit pairs
 * return a form partial on GET. On POST they either show the form again with its validation errors
 * or save through the injected service and return a confirmation partial. The static AutoMapper
 * Mapper converts view models and service DTOs in both directions, so each pair's mapping must be
 * configured before any action runs.
 */
using AutoMapper;
using ISOMSightServices;
using SOMSight.Models;
using SOMSight.Models.Plans;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    [MultitenantAdminFilter]
    public class DevicesByRangeController : Controller
    {
        #region Private Declerations

        /// <summary>
        /// Set once by the constructor and shared by every action, since every read and write goes
        /// through it.
        /// </summary>
        private IDevicesByRangeService _devicesByRangeService;

        #endregion

        #region Constructors

        public DevicesByRangeController(IDevicesByRangeService pDevicesByRangeService)
        {
            _devicesByRangeService = pDevicesByRangeService;
        }

        #endregion

        #region Config
        [AdminAuthFilter("Administrator")]
        public ActionResult Index()
        {
            return View();
        }

        [AdminAuthFilter("Administrator")]
        public async Task<PartialViewResult> GridListCallBack(FilterDevicesByRangeVM pFilterModel, int? pPage, int? pPageSize)
        {
            // When a paging argument is missing it falls back to page 1 and a page size of 2, so a
            // request with neither returns the first two ranges.
            int _pageNumber = pPage ?? 1, _pageSize = pPageSize ?? 2;

            DevicesByRangeGridVM _model = new DevicesByRangeGridVM();

            //Map user selected filters
            FilterDevicesByRangeDTO _filterModel = Mapper.Map<FilterDevicesByRangeVM, FilterDevicesByRangeDTO>(pFilterModel);

            //Fill grid data
            var _ranges = await _devicesByRangeService.GetAllDevicesByRangeByTenantIdAsync(_filterModel, _pageNumber, _pageSize);
            // The page query and the count query below get the same filter DTO, so the total
            // matches the filtered set that the rows come from.
            _model.Details = Mapper.Map<System.Collections.Generic.IEnumerable<DevicesByRangeDTO>, System.Collections.Generic.List<DevicesByRangeGridVMDetail>>(_ranges);

            //Get total count
            int _totalCount = await _devicesByRangeService.GetTotalDevicesByRangeByTenantAsync(_filterModel);


            // Page, size and total are handed to the grid partial for paging; for example, 7
            // matching ranges with size 2 make four pages.
            _model.PageSettings = new NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            _model.PageSettings.dataItems = _totalCount;

            return PartialView("_devicesByRangeGrid", _model);
        }

        #endregion

        #region Add-Edit 

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public ActionResult Add()
        {
            var _model = new CreateDevicesByRangeVM();
            
            return PartialView("_add", _model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Add(CreateDevicesByRangeVM pModel)
        {
            var selectedTenant = Session.GetAdminSelectedTenant();

            // An invalid model goes back into the same form partial, so its errors show and
            // nothing is saved.
            if (!ModelState.IsValid)
            {
                return PartialView("_add", pModel);
            }

            // The tenant is taken from the admin's session selection and overwrites any posted
            // value before the model is mapped and inserted.
            pModel.TenantId = selectedTenant.Id;
            await _devicesByRangeService.InsertDevicesByRangeAsync(Mapper.Map<CreateDevicesByRangeVM, DevicesByRangeDTO>(pModel));

            return PartialView("_genericMessage", new GenericMessageVM() { MessageText = "The range was created successfully" });
        }

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(int pId)
        {
            // The stored range is loaded by id and mapped into the edit model, so the form opens
            // filled in.
            var loadedRange = await _devicesByRangeService.GetDevicesByRangeById(pId);
            var _model = Mapper.Map<DevicesByRangeDTO, EditDevicesByRangeVM>(loadedRange);
            
            return PartialView("_edit", _model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(EditDevicesByRangeVM pModel)
        {
            // As in Add, an invalid edit is shown again without calling the service.
            if (!ModelState.IsValid)
            {
                return PartialView("_edit", pModel);
            }

            await _devicesByRangeService.UpdateDevicesByRangeAsync(Mapper.Map<EditDevicesByRangeVM, DevicesByRangeDTO>(pModel));

            return PartialView("_genericMessage", new GenericMessageVM() { MessageText = "The range was updated successfully" });
        }
        #endregion
    }
}
