/*
 * Provides the administrator pages that decide which modules and submodules each tenant's plans,
 * countries, campaigns and users can reach, plus the navigation menu built from the current user's
 * modularity. Every admin action first reads the tenant picked in the session and passes its Id to
 * the services, so reads and writes stay scoped to that tenant. The GET actions fill view models
 * with constraint lists fetched one awaited service call at a time. The POST actions map their
 * submitted view model to a DTO with AutoMapper, save it and answer with a JSON object whose
 * Status is 1 on success and 0 when the service reports an error.
 */
using AutoMapper;
using SOMSight.Models.Modularity;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSightModels;
using SOMSightModels.Shared;
using SOMSightModels.Utils;
using ISOMSightServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Class-level Authorize requires a signed-in user for every action; the admin actions
    /// additionally carry the Administrator and multitenant filters, while the menu action uses
    /// AuthorizationFilter instead.
    /// </summary>
    [Authorize]
    public class ModularityController : BaseController
    {
        /// <summary>
        /// All collaborators come through the constructor and are readonly, so each stays the same
        /// for the life of the controller instance.
        /// </summary>
        private readonly IModuleService moduleService;
        private readonly IModuleConstraintService moduleConstrainService;
        private readonly ISubModuleService subModuleService;
        private readonly ISubModuleConstraintService subModuleConstrainService;
        private readonly IModuleDefaulSubModuleService moduleDefaultSubModuleService;
        private readonly ITranslatorUtility translatorUtility;
        private readonly ISessionState sessionState;

        public ModularityController(IModuleService pModuleservice, IModuleConstraintService pModuleConstrainService, ISubModuleService pSubModuleService, ISubModuleConstraintService pSubModuleConstrainService, ITranslatorUtility pTranslatorUtility, IModuleDefaulSubModuleService pModuleDefaultSubModuleService, ISessionState pSessionState)
        {
            this.moduleService = pModuleservice;
            this.moduleConstrainService = pModuleConstrainService;
            this.translatorUtility = pTranslatorUtility;
            this.subModuleService = pSubModuleService;
            this.subModuleConstrainService = pSubModuleConstrainService;
            this.moduleDefaultSubModuleService = pModuleDefaultSubModuleService;
            this.sessionState = pSessionState;
        }
        
        [AdminAuthFilter("Administrator")]
        [MultitenantAdminFilter]
        public async Task<ActionResult> Index()
        {
            // The tenant chosen by the administrator is held in the session; its Id decides which
            // modules are listed.
            var selectedTenant = this.Session.GetAdminSelectedTenant();
            IndexModularityViewModel model = new IndexModularityViewModel();
            model.SelectList = new List<SelectListItem>();
            // The inner await loads the tenant's modules first, and that result is the input from
            // which the outer call builds the submodule list shown on the page.
            model.ModuleList = await this.subModuleService.GetAllSubmodulesAsync(await this.moduleService.GetAllByTenantIdAsync(selectedTenant.Id));
            foreach (var item in model.ModuleList)
            {
                // The text is translated with the language id held under SELECTED_LANGUAGE_ID in
                // session state, while the value is the item's numeric Id as a string.
                model.SelectList.Add(new SelectListItem { Text = this.translatorUtility.TranslateTextByIdentifier(item.TraslatorAdministrator_NameTextIdent, this.sessionState.Get("SELECTED_LANGUAGE_ID").ToString()), Value = item.Id.ToString() });
            }

            return View(model);
        }

        [AdminAuthFilter("Administrator")]
        [MultitenantAdminFilter]
        public async Task<ActionResult> EditModule(int pModuleID)
        {
            var selectedTenant = this.Session.GetAdminSelectedTenant();
            Guid _tenantId = selectedTenant.Id;
            EditModularityViewModel _model = new EditModularityViewModel();
            _model.ModuleID = pModuleID;
            // ModuleName gets the translator identifier, not translated text; the module is read
            // with a synchronous call.
            _model.ModuleName = this.moduleService.Get(pModuleID).TraslatorAdministrator_NameTextIdent;
            // HasSubmodules is only ever set to true here; when the module has no submodules it
            // keeps the view model's default.
            if (await this.subModuleService.ExistSubmodulesAsync(pModuleID))
            {
                _model.HasSubmodules = true;
            }
            // Twelve lists are built from three constraint types (non-allowed, available, allowed)
            // times four zones (plan, country, campaign, user), each awaited in turn, so they run
            // one after another rather than in parallel.
            _model.NonAllowedPlanList = await this.moduleConstrainService.GetPlanModularityAsync(ModularityConstraintTypes.NonAllowed, pModuleID, _tenantId);
            _model.NonAllowedCountryList = await this.moduleConstrainService.GetCountryModularityAsync(ModularityConstraintTypes.NonAllowed, pModuleID, _tenantId);
            _model.NonAllowedCampaignList = await this.moduleConstrainService.GetCampaignModularityAsync(ModularityConstraintTypes.NonAllowed, pModuleID, _tenantId);
            _model.NonAllowedUserList = await this.moduleConstrainService.GetUserModularityAsync(ModularityConstraintTypes.NonAllowed, pModuleID, _tenantId);
            _model.AvailablePlanList = await this.moduleConstrainService.GetPlanModularityAsync(ModularityConstraintTypes.Available, pModuleID, _tenantId);
            _model.AvailableCountryList = await this.moduleConstrainService.GetCountryModularityAsync(ModularityConstraintTypes.Available, pModuleID, _tenantId);
            _model.AvailableCampaignList = await this.moduleConstrainService.GetCampaignModularityAsync(ModularityConstraintTypes.Available, pModuleID, _tenantId);
            _model.AvailableUserList = await this.moduleConstrainService.GetUserModularityAsync(ModularityConstraintTypes.Available, pModuleID, _tenantId);
            _model.AllowedPlanList = await this.moduleConstrainService.GetPlanModularityAsync(ModularityConstraintTypes.Allowed, pModuleID, _tenantId);
            _model.AllowedCountryList = await this.moduleConstrainService.GetCountryModularityAsync(ModularityConstraintTypes.Allowed, pModuleID, _tenantId);
            _model.AllowedCampaignList = await this.moduleConstrainService.GetCampaignModularityAsync(ModularityConstraintTypes.Allowed, pModuleID, _tenantId);
            _model.AllowedUserList = await this.moduleConstrainService.GetUserModularityAsync(ModularityConstraintTypes.Allowed, pModuleID, _tenantId);
            
            return View(_model);
        }

        /// <summary>
        /// POST counterpart of EditModule, told apart from the GET action by HttpPost and its
        /// view-model parameter.
        /// </summary>
        [HttpPost]
        [AdminAuthFilter("Administrator")]
        [MultitenantAdminFilter]
        public async Task<JsonResult> EditModule(EditModularitySubmitViewModel data)
        {
            var selectedTenant = this.Session.GetAdminSelectedTenant();
            // Any TenantId sent with the form is overwritten by the session tenant before mapping,
            // so the save cannot target another tenant.
            data.TenantId = selectedTenant.Id;
            await this.moduleConstrainService.SaveModuleConstrainsAsync(Mapper.Map<EditModularitySubmitViewModel, EditModularitySubmitDTO>(data));

            // Status 1 is returned whenever the save finishes; an exception from the service
            // propagates instead of producing Status 0.
            return Json(new { Status = 1 });
        }

        [HttpPost]
        [AdminAuthFilter("Administrator")]
        [MultitenantAdminFilter]
        public async Task<JsonResult> SortModule(SortInformationVM data)
        {
            var selectedTenant = this.Session.GetAdminSelectedTenant();
            data.TenantId = selectedTenant.Id;
            // The service reports failure as a message string; null or empty means the new order
            // was stored.
            string _error = await this.moduleService.UpdateModuleOrderAsync(Mapper.Map<SortInformationVM, SortInformationDTO>(data));
            if (string.IsNullOrEmpty(_error))
            {
                return Json(new { Status = 1 });
            }
            else
            {
                return Json(new { Status = 0 });
            }
        }

        [HttpPost]
        [AdminAuthFilter("Administrator")]
        [MultitenantAdminFilter]
        public async Task<JsonResult> UseModuleAsTemplate(int pSourceModuleId, int pTargetModuleId)
        {
            var selectedTenant = this.Session.GetAdminSelectedTenant();
            // Source and target module ids come from the request, while the tenant always comes
            // from the session.
            string _error = await this.moduleConstrainService.UseModuleAsTemplateAsync(pSourceModuleId, pTargetModuleId, selectedTenant.Id);

            if (string.IsNullOrEmpty(_error))
            {
                return Json(new { Status = 1 });
            }
            else
            {
                return Json(new { Status = 0 });
            }
        }

        [AdminAuthFilter("Administrator")]
        [MultitenantAdminFilter]
        public async Task<ActionResult> EditSubModule(int pModuleID)
        {
            EditSubModularityViewModel _model = new EditSubModularityViewModel();
            var selectedTenant = this.Session.GetAdminSelectedTenant();
            Guid _tenantId = selectedTenant.Id;

            // The module is loaded synchronously only to take its translator name identifier.
            var module = this.moduleService.Get(pModuleID);
            _model.ModuleID = pModuleID;
            _model.ModuleName = module.TraslatorAdministrator_NameTextIdent;
            _model.SubModuleList = await this.subModuleService.GetSubmodulesByModuleIdAsync(pModuleID);
            var defaultSubmodule = await this.moduleDefaultSubModuleService.GetByModuleIdAndTenantIdAsync(pModuleID, _tenantId);
            // When the tenant has no default-submodule record, the null-conditional yields null
            // and the id falls back to 0.
            _model.DefaultSubModuleId = defaultSubmodule?.DefaultSubModuleId ?? 0;
            // Builds the default-submodule dropdown from the list loaded above, translating names
            // through the static TranslatorHelper rather than the injected translator utility, so
            // no language id is passed explicitly.
            _model.DefaultSubModuleSelectList = _model.SubModuleList.Select(x => new SelectListItem { Value = x.SubModuleId.ToString(), Text = TranslatorHelper.TranslateTextByIdentifier(x.TraslatorAdministrator_NameTextIdent) }).ToList();
            // These available lists cover the whole module for the tenant, not one submodule.
            _model.AvailablePlanList = await this.subModuleConstrainService.GetAvailablePlanSubModularityByModuleIdAndTenantIdAsync(pModuleID, _tenantId);
            _model.AvailableCountryList = await this.subModuleConstrainService.GetAvailableCountrySubModularityByModuleIdAndTenantIdAsync(pModuleID, _tenantId);
            _model.AvailableCampaignList = await this.subModuleConstrainService.GetAvailableCampaignSubModularityByModuleIdAndTenantIdAsync(pModuleID, _tenantId);
            _model.AvailableUserList = await this.subModuleConstrainService.GetAvailableUserSubModularityByModuleIdAndTenantIdAsync(pModuleID, _tenantId);

            // Each zone is passed as the integer value of its ModularityZone member, giving four
            // separate per-zone data sets.
            _model.SubModulePlanData = await this.subModuleConstrainService.GetSubModuleDataByModuleIdAndZoneIDAndTenantIdAsync(pModuleID, (int)ModularityZone.Plan, _tenantId);
            _model.SubModuleCountryData = await this.subModuleConstrainService.GetSubModuleDataByModuleIdAndZoneIDAndTenantIdAsync(pModuleID, (int)ModularityZone.Country, _tenantId);
            _model.SubModuleCampaignData = await this.subModuleConstrainService.GetSubModuleDataByModuleIdAndZoneIDAndTenantIdAsync(pModuleID, (int)ModularityZone.Campaign, _tenantId);
            _model.SubModuleUserData = await this.subModuleConstrainService.GetSubModuleDataByModuleIdAndZoneIDAndTenantIdAsync(pModuleID, (int)ModularityZone.User, _tenantId);

            return View(_model);
        }

        [HttpPost]
        [AdminAuthFilter("Administrator")]
        [MultitenantAdminFilter]
        public async Task<JsonResult> EditSubModule(EditSubModularitySubmitViewModel data)
        {
            var selectedTenant = this.Session.GetAdminSelectedTenant();
            // As in the module save, the session tenant replaces any posted TenantId.
            data.TenantId = selectedTenant.Id;
            await this.subModuleConstrainService.SaveSubModuleConstrainsAsync(Mapper.Map<EditSubModularitySubmitViewModel, EditSubModularitySubmitDTO>(data));

            return Json(new { Status = 1 });
        }

        [AuthorizationFilter]
        public PartialViewResult LoadModularityMenu(string pActiveModuleName)
        {
            // Starting from an empty view model means the menu still renders when the session
            // holds no modularity for the user.
            ModularityVM modularity = new ModularityVM();

            ModularityVM modularityVM = this.Session.GetCurrentUserModularity();
            if (modularityVM != null)
            {
                modularity = modularityVM;
            }
            // A null module name becomes "0", while any other value, including an empty string, is
            // used as given for the active tab.
            modularity.ActiveTab = pActiveModuleName == null ? "0" : pActiveModuleName;

            return PartialView("Modularity/_ModularMenu", modularity);
        }
    }
}
