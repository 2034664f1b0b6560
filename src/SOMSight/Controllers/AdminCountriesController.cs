/*
 * Serves the admin screens for countries: a paged and filtered grid, an edit dialog that changes
 * only a country's region, a filter partial and a JSON list of a country's states. The grid maps
 * the posted filter view model to a DTO with AutoMapper. It then uses that same DTO twice against
 * the country service, once for the current page of rows and once for the total count, and packs
 * both into the page settings the grid partial receives. Editing is two steps: the GET builds a
 * region dropdown around the stored country, and the POST validates and sends only the id and
 * region back.
 */
using ISOMSightServices;
using ISOMSightServices.Region;
using SOMSightModels;
using SOMSightModels.Country;
using SOMSightModels.Region;
using SOMSight.Models;
using SOMSight.Models.Countries;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using System.Web.Mvc;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

using AutoMapper;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Every action reads from the three services injected through the constructor and keeps no
    /// other state between requests.
    /// </summary>
    public class AdminCountriesController : Controller
    {
        private readonly ICountryService countryService;
        private readonly IRegionService regionService;
        private readonly IStatesService statesService;


        /// <summary>
        /// Stores the services once; no action reassigns them.
        /// </summary>
        public AdminCountriesController(ICountryService pCountryService, IRegionService pRegionService, IStatesService pStatesService)
        {
            this.countryService = pCountryService;
            this.regionService = pRegionService;
            this.statesService = pStatesService;
        }

        /// <summary>
        /// Renders the page with no model; its grid and filter content come from the partial
        /// actions below.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }

        [AdminAuthFilter("Administrator")]
        public async Task<PartialViewResult> GridListCallBack(FilterCountriesGridVM pFilterModel, int? pPage, int? pPageSize)
        {
            // Missing paging values fall back to page 1 with 2 rows per page.
            int _pageNumber = pPage ?? 1;
            int _pageSize = pPageSize ?? 2;
            CountriesGridVM _model = new CountriesGridVM();
            // One mapped filter feeds both the page query and the count query, so the row list and
            // the total describe the same filtered set.
            FilterCountriesGridDTO _filterModel = Mapper.Map<FilterCountriesGridVM, FilterCountriesGridDTO>(pFilterModel);
            _model.Details = Mapper.Map<IEnumerable<SOMSightModels.CountryDTO>, List<CountryVM>>(await this.countryService.GetAllCountriesAsync(_filterModel, _pageNumber, _pageSize));
            _model.PageSettings = new NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            // Total matching rows across all pages, not just this page, so the pager can work out
            // how many pages exist.
            _model.PageSettings.dataItems = await this.countryService.GetAllNumberOfItemsAsync(_filterModel);
            return PartialView("_countriesGrid", _model);
        }

         /// <summary>
        /// Returns view to edit the selected country
        /// </summary>
        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(int pId)
        {
            CountryDTO _country = await this.countryService.GetCountryById(pId);
            // Only the id, name and region are copied; the edit view model carries nothing else
            // from the DTO.
            var _model = new EditCountryVM {
                Id = _country.Id,
                CountryName = _country.CountryName,
                RegionId = _country.RegionId
            };

            //Se agrega lista para que el usuario seleccione la region
            List<RegionDTO> _listRegions = (await this.regionService.GetAllRegionsAsync()).ToList();
            // A placeholder with a null Id is put at index 0, so the dropdown opens on
            // "--<translated select_text>--" and leaving it unchosen posts an empty RegionId.
            _listRegions.Insert(0, new RegionDTO { Id = null, RegionName = string.Format("--{0}--", TranslatorHelper.TranslateTextByIdentifier("select_text")) });
            _model.RegionList = new SelectList(_listRegions, "Id", "RegionName");

            return PartialView("_edit", _model);
        }

        /// <summary>
        /// Updates the Country and return view acorrding to operation result
        /// </summary>
        /// <param name="pModel"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(EditCountryVM pModel)
        {
            if (!ModelState.IsValid)
            {
                // An invalid post re-renders the dialog with the posted values so the user can
                // correct them.
                return PartialView("_edit", pModel);
            }

            // Only Id and RegionId are sent, so the update can change the region but not the
            // country name.
            await this.countryService.UpdateCountryRegion(new CountryDTO { Id = pModel.Id, RegionId = pModel.RegionId });

            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The country was updated successfully" });
        }

        [HttpPost]
        public PartialViewResult Filter(FilterCountriesGridVM pFilterModel)
        {
            // Echoes the posted filter back into the filter partial without calling any service.
            return PartialView("_filter", pFilterModel);
        }

        [HttpGet]
        public async Task<JsonResult> GetStatesById(int pCountryId)
        {
            var _states = await this.statesService.GetStatesByCountryIdAsync(pCountryId);
            // AllowGet is needed because an MVC JsonResult refuses GET requests by default.
            return Json(_states, JsonRequestBehavior.AllowGet);
        }
    }
}
