/*
 * Serves the promotional-code admin screens as partial views. Each screen is scoped to the tenant
 * from Session.GetAdminSelectedTenant, not to the site's own tenant. GridListCallBack asks the
 * service twice with the same filter: once for a page of rows and once for the total. Add and Edit
 * each have a GET that returns a form partial. Their POST returns that partial again on validation
 * failure, or _genericMessage on success.
 */
using AutoMapper;
using ISOMSightServices;
using SOMSight.Models;
using SOMSight.Models.PromotionalCode;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels.PromoCodes;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Promotional codes of the selected tenant: grid with filter, add (a batch of codes for a plan), edit (status)
    /// </summary>
    [MultitenantAdminFilter]
    public class AdminPromotionalCodeController : Controller
    {
        private readonly IPromoCodesService promoCodesService;
        private readonly ISOMSightPlanService somsightPlanService;

        public AdminPromotionalCodeController(IPromoCodesService pPromoCodesService, ISOMSightPlanService pSOMSightPlanService)
        {
            promoCodesService = pPromoCodesService;
            somsightPlanService = pSOMSightPlanService;
        }

        [AdminAuthFilter("Administrator")]
        public ActionResult Index()
        {
            return View();
        }

        [AdminAuthFilter("Administrator")]
        public async Task<PartialViewResult> GridListCallBack(FilterPromoCodesVM pFilterModel, int? pPage, int? pPageSize)
        {
            // Missing paging values default to page 1 with 10 rows.
            int _pageNumber = pPage ?? 1, _pageSize = pPageSize ?? 10;
            var _filter = Mapper.Map<FilterPromoCodesVM, FilterPromoCodesDTO>(pFilterModel);
            // dataItems is the count for the whole filter, not for this page.
            var _model = new PromoCodesGridVM
            {
                Details = Mapper.Map<IEnumerable<PromoCodesDTO>, List<PromoCodesGridVMDetail>>(await promoCodesService.GetAllPromoCodesAsync(_filter, _pageNumber, _pageSize)),
                PageSettings = new NSPageSettings { page = _pageNumber, size = _pageSize, dataItems = await promoCodesService.GetTotalPromoCodesAsync(_filter) }
            };
            return PartialView("_promoCodesGrid", _model);
        }

        [HttpPost]
        [AdminAuthFilter("Administrator")]
        public async Task<PartialViewResult> Filter(FilterPromoCodesVM pFilterModel)
        {
            // The plan list is not posted back, so it is loaded again before the filter partial is
            // returned.
            pFilterModel.PlanSelectListItem = await PlanItemsAsync();
            return PartialView("_filter", pFilterModel);
        }

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Add()
        {
            // A new form starts with one code to create and the plans of the selected tenant.
            return PartialView("_add", new CreatePromoCodeVM { PlanSelectListItem = await PlanItemsAsync(), AmountOfCodes = 1 });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Add(CreatePromoCodeVM pModel)
        {
            if (!ModelState.IsValid)
            {
                // The plan list is rebuilt before the form is redisplayed with its errors.
                pModel.PlanSelectListItem = await PlanItemsAsync();
                return PartialView("_add", pModel);
            }
            // The batch goes to the admin-selected tenant, with the current user's id passed last.
            // Code text, days, plan and count come straight from the form.
            await promoCodesService.CreatePromoCodesAsync(pModel.Code, pModel.PromoDays, pModel.PlanId, pModel.AmountOfCodes, Session.GetAdminSelectedTenant().Id, Session.GetCurrentUser().Id);
            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The promotional codes were created successfully" });
        }

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(long pId)
        {
            return PartialView("_edit", Mapper.Map<PromoCodesDTO, EditPromoCodeVM>(await promoCodesService.GetPromoCodeByIdAsync(pId)));
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(EditPromoCodeVM pModel)
        {
            if (!ModelState.IsValid)
                return PartialView("_edit", pModel);
            // Only the status is saved; the other fields of the posted model are not passed on.
            await promoCodesService.UpdatePromoCodeStatusAsync(pModel.Id, pModel.Status);
            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The promotional code was updated successfully" });
        }

        private async Task<List<SelectListItem>> PlanItemsAsync()
        {
            // Each option holds the plan Id as text in Value and shows PlanName.
            return (await somsightPlanService.GetAllSOMSightPlanByTenantIdAsync(Session.GetAdminSelectedTenant().Id))
                .Select(p => new SelectListItem { Value = p.Id.ToString(), Text = p.PlanName }).ToList();
        }
    }
}
