/*
 * Administrator screens for the campaigns of the tenant selected in the admin session. A paged
 * grid callback and a filter echo serve the list page. The Add and Edit GET actions build a plan
 * dropdown from the selected tenant's SOMSight plans, headed by a "Without Plan" choice. The POST
 * actions rebuild that dropdown when validation fails, because it is not posted back. Creating a
 * campaign first registers it in the CRM, keeps the returned CRM id on the model, then stores it
 * locally through the campaign service. Mapping between view models and DTOs goes through
 * AutoMapper's static Mapper.
 */
using AutoMapper;
using ISOMSightServices;
using SOMSight.Models;
using SOMSight.Models.Campaign;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels;
using SOMSightModels.CRM;
using SOMSightModels.Tenant;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Every action needs the multitenant admin filter; all but Filter also require the
    /// Administrator role.
    /// </summary>
    [MultitenantAdminFilter]
    public class AdminCampaignController : BaseController
    {
        private readonly ICampaignService campaignService;
        private readonly ISOMSightPlanService somsightPlanService;
        private ICRMServices _CRMServices;
        /// <summary>
        /// Supplies the default CRM owner id set on new CRM campaigns.
        /// </summary>
        private readonly SOMSightModels.Utils.IConfigUtility configUtility;

        public AdminCampaignController(
                                        ICampaignService pCampaignService,
                                        ISOMSightPlanService pSOMSightPlanService,
                                        ICRMServices pCRMService,
                                        SOMSightModels.Utils.IConfigUtility pConfigUtility)
        {
            this.campaignService = pCampaignService;
            this.somsightPlanService = pSOMSightPlanService;
            this._CRMServices = pCRMService;
            configUtility = pConfigUtility;
        }

        // GET: AdminCampaign
        [AdminAuthFilter("Administrator")]
        public ActionResult Index()
        {
            return View();
        }


        [HttpPost]
        [AdminAuthFilter("Administrator")]
        public async Task<PartialViewResult> GridListCallBack(int? pPage, int? pPageSize, FilterCampaignVM pFilterModel)
        {
            // Missing paging values default to page 1 with 2 rows. A request with neither value
            // therefore returns the first two campaigns.
            int _pageNumber = pPage ?? 1;
            int _pageSize = pPageSize ?? 2;

            var _model = new CampaignsGridVM();
            FilterCampaignDTO _filterModel = Mapper.Map<FilterCampaignVM, FilterCampaignDTO>(pFilterModel);
            // The service applies the filter and paging, and each returned CampaignDTO is mapped
            // to a grid row.
            List<CampaignsGridVMDetail> _campaigns = Mapper.Map<IEnumerable<CampaignDTO>, List<CampaignsGridVMDetail>>(await campaignService.GetAllCampaignsAsync(_filterModel, _pageNumber, _pageSize));

            _model.PageSettings = new NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            _model.Details = _campaigns;
            // The total count uses the same filter without paging, so the pager can reach rows
            // beyond the current page.
            _model.PageSettings.dataItems = await campaignService.GetAllNumberOfItemsAsync(_filterModel);
            return PartialView("_campaignsGrid", _model);
        }


        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Add()
        {
            CreateCampaignVM _model = new CreateCampaignVM();
            // The selected tenant is read from session under SELECTED_TENANT. If nothing is stored
            // there, selectedTenant is null and reading Id throws a NullReferenceException.
            var selectedTenant = (TenantDTO)Session[ConstantHelpers.SESSION.SELECTED_TENANT];
            var SOMSightPlanResults = await somsightPlanService.GetAllSOMSightPlanByTenantIdAsync(selectedTenant.Id);
            _model.SelectListPlan = new List<SelectListItem>();
            // The leading entry has an empty value, standing for a campaign with no plan; each
            // plan that follows uses its Id as value and PlanName as text.
            _model.SelectListPlan.Add(new SelectListItem { Text = "Without Plan", Value = "" });
            foreach (var item in SOMSightPlanResults)
            {
                _model.SelectListPlan.Add(new SelectListItem
                {
                    Value = item.Id.ToString(),
                    Text = item.PlanName
                });
            }
            return PartialView("_add", _model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Add(CreateCampaignVM pModel)
        {
            // The tenant comes from the session extension and the creator from the current user;
            // both are passed to the insert.
            TenantDTO tenant = Session.GetAdminSelectedTenant();
            var _userData = this.Session.GetCurrentUser();
            
            // A select list is not posted back with the form, so on a validation failure it is
            // rebuilt the same way as in the GET action before _add is shown again.
            if(!ModelState.IsValid)
            {
                var selectedTenant = (TenantDTO)Session[ConstantHelpers.SESSION.SELECTED_TENANT];
                var SOMSightPlanResults = await somsightPlanService.GetAllSOMSightPlanByTenantIdAsync(selectedTenant.Id);
                pModel.SelectListPlan = new List<SelectListItem>();
                pModel.SelectListPlan.Add(new SelectListItem { Text = "Without Plan", Value = "" });
                foreach (var item in SOMSightPlanResults)
                {
                    pModel.SelectListPlan.Add(new SelectListItem
                    {
                        Value = item.Id.ToString(),
                        Text = item.PlanName
                    });
                }
                return PartialView("_add", pModel);
            }

            //sync data to CRM
            CRMCampaignDTO campaign = new CRMCampaignDTO
            {
                Name = pModel.Name,
                Ownerid = new Guid(configUtility.GetDefaultCrmOwnerId())
            };

            // The CRM campaign is created before the local insert, so its id is on the model when
            // it is mapped to CampaignDTO. new Guid throws FormatException if the configured owner
            // id is not a GUID string.
            pModel.CRMCampaignId = _CRMServices.InsertCRMCampaign(campaign).Value;

            // The mapped campaign is stored together with the creating user's id and the selected
            // tenant's id.
            await campaignService.InsertCampaignAsync(Mapper.Map<CreateCampaignVM,CampaignDTO>(pModel), _userData.Id, tenant.Id);


            GenericMessageVM _model = new GenericMessageVM{ MessageText = "The Campaign was created successfully" };
            return PartialView("_genericMessage", _model);
        }

        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public async Task<PartialViewResult> Edit(int pId)
        {

            // A missing campaign shows the generic "not found" message instead of the edit form.
            CampaignDTO _campaign = await campaignService.GetCampaignByIdAsync(pId);
            if (_campaign != null)
            {
                // Stored values are mapped onto the edit model, then the plan dropdown is added in
                // the same way as for Add.
                EditCampaignVM _model = Mapper.Map<CampaignDTO, EditCampaignVM>(_campaign);

                var selectedTenant = (TenantDTO)Session[ConstantHelpers.SESSION.SELECTED_TENANT];
                var SOMSightPlanResults = await somsightPlanService.GetAllSOMSightPlanByTenantIdAsync(selectedTenant.Id);
                _model.SelectListPlan = new List<SelectListItem>();
                _model.SelectListPlan.Add(new SelectListItem { Text = "Without Plan", Value = "" });
                foreach (var item in SOMSightPlanResults)
                {
                    _model.SelectListPlan.Add(new SelectListItem
                    {
                        Value = item.Id.ToString(),
                        Text=item.PlanName
                    });
                }

                return PartialView("_edit", _model);

            }
            else
            {
                GenericMessageVM _model = new GenericMessageVM { MessageText = "The Campaign was not found" };
                return PartialView("_genericMessage", _model);
            }


        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator")]
        public async Task<ActionResult> Edit(EditCampaignVM pModel)
        {

            // As in Add, an invalid post needs its plan list rebuilt before _edit can render.
            if (!ModelState.IsValid)
            {
                var selectedTenant = (TenantDTO)Session[ConstantHelpers.SESSION.SELECTED_TENANT];
                var SOMSightPlanResults = await somsightPlanService.GetAllSOMSightPlanByTenantIdAsync(selectedTenant.Id);
                pModel.SelectListPlan = new List<SelectListItem>();
                pModel.SelectListPlan.Add(new SelectListItem { Text = "Without Plan", Value = "" });
                foreach (var item in SOMSightPlanResults)
                {
                    pModel.SelectListPlan.Add(new SelectListItem
                    {
                        Value = item.Id.ToString(),
                        Text = item.PlanName
                    });
                }
                return PartialView("_edit", pModel);
            }

            SOMSight.Models.Account.UserSession _userData = this.Session.GetCurrentUser();
            // The update receives only the mapped campaign and the editing user's id; the tenant
            // is not passed here.
            await campaignService.UpdateCampaignAsync(Mapper.Map<EditCampaignVM, CampaignDTO>(pModel), _userData.Id);
            GenericMessageVM _model = new GenericMessageVM { MessageText = "The campaign was updated successfully" };
            return PartialView("_genericMessage", _model);
        }

        /// <summary>
        /// Returns the posted filter unchanged in the _filter partial so the client can redraw the
        /// filter form.
        /// </summary>
        [HttpPost]
        public PartialViewResult Filter(FilterCampaignVM pFilterModel)
        {
            return PartialView("_filter", pFilterModel);
        }


    }
}
