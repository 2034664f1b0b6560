/*
 * Builds, for one tenant, the menu of modules a user may open, as a ModularityVM.
 * GetModularitySessionAsync returns the ModularityVM held in session, or builds one through
 * GetModularityAsync. GetModularityAsync combines two lists. The first is the modules the plan's
 * modularity settings make visible, from GetSOMSightPlanModularity. The second is the modules the
 * per-module constraints allow, from GetModularityConstraintAsync. A plan entry is kept only when
 * the constraint list holds a module with the same controller, action and assessment id. Both list
 * builders use GetSubModuleIdAsync to pick a submodule id for modules that have submodules, and
 * RemoveModularitySessionInfo clears the session entry.
 */
using ISOMSightServices;
using ISOMSightServices.Files;
using SOMSight.Models.Modularity;
using SOMSightModels;
using SOMSightModels.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SOMSight.Utils.Helpers
{
    public class ModularityUtility
    {
        private readonly ISessionState sessionState;
        private readonly IModuleService moduleService;
        private readonly IModuleZoneService moduleZoneService;
        private readonly ISubModuleService subModuleService;
        private readonly ISubModuleConstraintService subModuleConstraintService;
        private readonly IModuleConstraintService moduleConstraintService;
        private readonly IModuleDefaulSubModuleService moduleDefaulSubModuleService;
        private readonly ISOMSightPlanModularityService somsightPlanModularityService;
        private readonly IFileManagerLocalStorageService fileManagerLocalStorageService;

        /// <summary>
        /// Arguments are bound by type, but a caller passing them by position must follow this
        /// list, whose order differs from the field order (module constraint, then submodule
        /// constraint, then submodule service).
        /// </summary>
        public ModularityUtility(ISessionState pSessionState, IModuleService pModuldeService, IModuleZoneService pModuleZoneService, IModuleConstraintService pModuleConstrainService, ISubModuleConstraintService pSubModuleConstraintService, ISubModuleService pSubModuleService, IModuleDefaulSubModuleService pModuleDefaulSubModuleService, ISOMSightPlanModularityService pSomsightPlanModularityService, IFileManagerLocalStorageService pFileManagerLocalStorageService)
        {
            sessionState = pSessionState;
            moduleService = pModuldeService;
            moduleZoneService = pModuleZoneService;
            moduleConstraintService = pModuleConstrainService;
            subModuleConstraintService = pSubModuleConstraintService;
            subModuleService = pSubModuleService;
            moduleDefaulSubModuleService = pModuleDefaulSubModuleService;
            somsightPlanModularityService = pSomsightPlanModularityService;
            fileManagerLocalStorageService = pFileManagerLocalStorageService;
        }

        /// <summary>
        /// When the session already holds a ModularityVM under MODULARITY_SESSION, that value is
        /// returned and every other argument is ignored. Only when the entry is null is a fresh one
        /// built from the given user, campaign, country, plan, tenant, server path and subdomain.
        /// </summary>
        public async Task<ModularityVM> GetModularitySessionAsync(Guid pUserId, int? pCampaignId, int? pCountryId, int? pUserPlanId, Guid pTenantId, string pServerPath, string pSubdomain)
        {
            ModularityVM _result = sessionState.Get<ModularityVM>(ConstantHelpers.SESSION.MODULARITY_SESSION);

            if (_result == null)
                _result = await GetModularityAsync(pUserId, pCampaignId, pCountryId, pUserPlanId, pTenantId, pServerPath, pSubdomain);

            return _result;
        }

        private async Task<ModularityVM> GetModularityAsync(Guid pUserId, int? pCampaignId, int? pCountryId, int? pUserPlanId, Guid pTenantId, string pServerPath, string pSubdomain)
        {
            ModularityVM _model = new ModularityVM();

            // The menu holds the modules the plan settings show that the user, campaign, country and
            // plan rules in GetModularityConstraintAsync allow.
            var _allowed = await GetModularityConstraintAsync(pUserId, pCampaignId, pCountryId, pUserPlanId, pTenantId);
            // The entries kept are the plan entries, so logo, description and visibility come from
            // GetSOMSightPlanModularity, while the constraint list only acts as a filter. For
            // example, suppose the plan yields Assess/Index with assessment 3 and Measure/Index
            // with no assessment, and the allowed list holds only Measure/Index with no
            // assessment. Then only the Measure entry stays, since two null AssessmentId values
            // compare equal.
            _model.ModulesDetail = (await GetSOMSightPlanModularity(pUserId, pCampaignId, pCountryId, pUserPlanId, pTenantId, pServerPath, pSubdomain)).Where(x => _allowed.Any(a => a.Controller == x.Controller && a.Action == x.Action && a.AssessmentId == x.AssessmentId)).ToList();

            return _model;
        }

        /// <summary>
        /// Each tenant module is checked against four zones in a fixed order: user, then campaign,
        /// then country, then plan. The first zone that holds a constraint whose Value matches the
        /// current user, campaign, country or plan decides the module. If that constraint is
        /// allowed, the module is added and the later zones are skipped. If it is not allowed, the
        /// module is dropped. A module that no constraint in any zone matches is never added, so
        /// GetModularityAsync removes it from the menu.
        /// </summary>
        private async Task<IEnumerable<ModularityDetailVM>> GetModularityConstraintAsync(Guid pUserId, int? pCampaignId, int? pCountryId, int? pUserPlanId, Guid pTenantId)
        {
            List<ModularityDetailVM> _result = new List<ModularityDetailVM>();

            var modulesQuery = (await moduleService.GetAllByTenantIdAsync(pTenantId)).ToList();
            var moduleZonesQuery = moduleZoneService.GetAll().OrderByDescending(x => x.Id).ToList();

            foreach (ModuleDTO module in modulesQuery)
            {
                var moduleConstrains = await moduleConstraintService.GetByModuleIdAndZoneIdAndTenantIdAsync(module.Id, (int)ModuleZoneEnum.ByUser, pTenantId);

                // If a zone has no constraints for this module at all, the check moves on to the
                // next zone.
                if (moduleConstrains.Count() > 0)
                {
                    // User-zone Values are parsed as Guids. A Value that is not in Guid format
                    // makes Guid.Parse throw, which aborts building the whole list.
                    var moduleConstrain = moduleConstrains.Where(x => Guid.Parse(x.Value) == pUserId).FirstOrDefault();

                    if (moduleConstrain != null)
                    {
                        // Any IsAllowed other than true drops the module at this zone, even when a
                        // lower zone would allow it.
                        if (moduleConstrain.IsAllowed != true)
                            continue;

                        _result.Add(new ModularityDetailVM()
                        {
                            Action = module.Action,
                            Controller = module.Controller,
                            Description = module.TraslatorAdministrator_NameTextIdent,
                            Order = module.Order,
                            IsAssessment = module.IsAssessment,
                            AssessmentId = module.AssessmentTypeId,
                            IsMeasureMyPlatform = module.IsMeasureMyPlatform,
                            MeasureMyPlatformClientId = (await subModuleService.ExistSubmodulesAsync(module.Id)) ? await GetSubModuleIdAsync(module.Id, pUserId, pCampaignId, pCountryId, pUserPlanId, pTenantId) : null
                        });

                        // This skips the campaign, country and plan zones, so a user-level
                        // decision overrides them all.
                        continue;
                    }
                }

                var campaignConstrains = await moduleConstraintService.GetByModuleIdAndZoneIdAndTenantIdAsync(module.Id, (int)ModuleZoneEnum.ByCampaign, pTenantId);

                if (campaignConstrains.Count() > 0)
                {
                    // Campaign Values are parsed as integers and compared with a nullable id. When
                    // pCampaignId is null, no constraint matches and the check falls through to
                    // the country zone.
                    var campaignConstrain = campaignConstrains.Where(x => int.Parse(x.Value) == pCampaignId).FirstOrDefault();

                    if (campaignConstrain != null)
                    {
                        if (campaignConstrain.IsAllowed != true)
                            continue;

                        _result.Add(new ModularityDetailVM()
                        {
                            Action = module.Action,
                            Controller = module.Controller,
                            Description = module.TraslatorAdministrator_NameTextIdent,
                            Order = module.Order,
                            IsAssessment = module.IsAssessment,
                            AssessmentId = module.AssessmentTypeId,
                            IsMeasureMyPlatform = module.IsMeasureMyPlatform,
                            MeasureMyPlatformClientId = (await subModuleService.ExistSubmodulesAsync(module.Id)) ? await GetSubModuleIdAsync(module.Id, pUserId, pCampaignId, pCountryId, pUserPlanId, pTenantId) : null
                        });


                        continue;
                    }
                }

                // A country constraint is consulted only when neither a user nor a campaign
                // constraint matched this module.
                var countryConstrains = await moduleConstraintService.GetByModuleIdAndZoneIdAndTenantIdAsync(module.Id, (int)ModuleZoneEnum.ByCountry, pTenantId);

                if (countryConstrains.Count() > 0)
                {
                    // As with the campaign zone, a null pCountryId matches nothing, so the module
                    // falls through to the plan zone.
                    var countryConstrain = countryConstrains.Where(x => int.Parse(x.Value) == pCountryId).FirstOrDefault();

                    if (countryConstrain != null)
                    {
                        if (countryConstrain.IsAllowed != true)
                            continue;

                        _result.Add(new ModularityDetailVM()
                        {
                            Action = module.Action,
                            Controller = module.Controller,
                            Description = module.TraslatorAdministrator_NameTextIdent,
                            Order = module.Order,
                            IsAssessment = module.IsAssessment,
                            AssessmentId = module.AssessmentTypeId,
                            IsMeasureMyPlatform = module.IsMeasureMyPlatform,
                            MeasureMyPlatformClientId = (await subModuleService.ExistSubmodulesAsync(module.Id)) ? await GetSubModuleIdAsync(module.Id, pUserId, pCampaignId, pCountryId, pUserPlanId, pTenantId) : null
                        });

                        continue;
                    }
                }

                var planConstrains = await moduleConstraintService.GetByModuleIdAndZoneIdAndTenantIdAsync(module.Id, (int)ModuleZoneEnum.BySOMSightPlan, pTenantId);

                if (planConstrains.Count() > 0)
                {
                    // The plan zone is the last one, so no continue is needed after adding. A
                    // module with no matching plan constraint here is simply left out.
                    var planConstrain = planConstrains.Where(x => int.Parse(x.Value) == pUserPlanId).FirstOrDefault();

                    if (planConstrain != null)
                    {
                        if (planConstrain.IsAllowed != true)
                            continue;

                        _result.Add(new ModularityDetailVM()
                        {
                            Action = module.Action,
                            Controller = module.Controller,
                            Description = module.TraslatorAdministrator_NameTextIdent,
                            Order = module.Order,
                            IsAssessment = module.IsAssessment,
                            AssessmentId = module.AssessmentTypeId,
                            IsMeasureMyPlatform = module.IsMeasureMyPlatform,
                            MeasureMyPlatformClientId = (await subModuleService.ExistSubmodulesAsync(module.Id)) ? await GetSubModuleIdAsync(module.Id, pUserId, pCampaignId, pCountryId, pUserPlanId, pTenantId) : null
                        });
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// Picks the submodule for a module with the same user, campaign, country and plan order as
        /// the module constraints. The first zone holding a constraint whose Value matches returns
        /// its SubModuleId, and no allow flag is checked. The tenant's default submodule is used
        /// only when no zone matches, and the result is null when there is no default either.
        /// Example: the default is 5, there is no user constraint, and the campaign zone holds a
        /// constraint for campaign 12 with SubModuleId 8; with pCampaignId 12 the result is 8.
        /// </summary>
        private async Task<int?> GetSubModuleIdAsync(int pModuleId, Guid pUserId, int? pCampaignId, int? pCountryId, int? pUserPlanId, Guid pTenantId)
        {
            var _defaultSubModule = await moduleDefaulSubModuleService.GetByModuleIdAndTenantIdAsync(pModuleId, pTenantId);
            // This is read before any zone is checked but returned only at the end, as the
            // fallback.
            int? _result = _defaultSubModule?.DefaultSubModuleId;

            var userConstrains = await subModuleConstraintService.GetByModuleIdAndZoneIdAndTenantIdAsync(pModuleId, (int)ModuleZoneEnum.ByUser, pTenantId);

            // Unlike GetModularityConstraintAsync, a null collection from the service is treated
            // the same as an empty one.
            if (userConstrains != null && userConstrains.Count() > 0)
            {
                // User Values are read with the Guid constructor, which throws on text that is not
                // in Guid format, just as Guid.Parse does.
                var userConstrain = userConstrains.Where(x => new Guid(x.Value) == pUserId).FirstOrDefault();

                if (userConstrain != null)
                    return userConstrain.SubModuleId;
            }

            var campaignContrains = await subModuleConstraintService.GetByModuleIdAndZoneIdAndTenantIdAsync(pModuleId, (int)ModuleZoneEnum.ByCampaign, pTenantId);

            if (campaignContrains != null && campaignContrains.Count() > 0)
            {
                // Integer Values are compared with a nullable id, so a null campaign, country or
                // plan id never matches and the next zone is tried.
                var campaignContrain = campaignContrains.Where(x => int.Parse(x.Value) == pCampaignId).FirstOrDefault();

                if (campaignContrain != null)
                    return campaignContrain.SubModuleId;
            }

            var countryContrains = await subModuleConstraintService.GetByModuleIdAndZoneIdAndTenantIdAsync(pModuleId, (int)ModuleZoneEnum.ByCountry, pTenantId);

            if (countryContrains != null && countryContrains.Count() > 0)
            {
                var countryContrain = countryContrains.Where(x => int.Parse(x.Value) == pCountryId).FirstOrDefault();

                if (countryContrain != null)
                    return countryContrain.SubModuleId;
            }

            var planContrains = await subModuleConstraintService.GetByModuleIdAndZoneIdAndTenantIdAsync(pModuleId, (int)ModuleZoneEnum.BySOMSightPlan, pTenantId);

            if (planContrains != null && planContrains.Count() > 0)
            {
                var planContrain = planContrains.Where(x => int.Parse(x.Value) == pUserPlanId).FirstOrDefault();

                if (planContrain != null)
                    return planContrain.SubModuleId;
            }

            // No zone held a matching constraint, so the default submodule id, or null, is
            // returned.
            return _result;
        }

        private async Task<IEnumerable<ModularityDetailVM>> GetSOMSightPlanModularityWithGeneralModularity(Guid pTenantId, int? pSOMSightPlanId, IEnumerable<ModularityDetailVM> pModel)
        {
            if (pSOMSightPlanId != null)
            {
                var _result = new List<ModularityDetailVM>();

                var _somsightPlanModularity = await somsightPlanModularityService.GetAllSOMSightPlanModularityConstraintsByTenantIdAndSOMSightPlanIdAsync(pTenantId, pSOMSightPlanId.Value);

                foreach (var _modularityDetail in pModel)
                {
                    if (_modularityDetail.IsAssessment)
                    {
                        SOMSightPlanModularityConstraintVM _somsightPlanModularityContrantVM = new SOMSightPlanModularityConstraintVM();

                        foreach (var _somsightPlanModularityContraint in _somsightPlanModularity.Where(x => x.SOMSightOferedModule.ReferedModule.AssessmentTypeId == _modularityDetail.AssessmentId).ToList())
                        {
                            SystemModuleValueVisibilityMode _value = (SystemModuleValueVisibilityMode)int.Parse(_somsightPlanModularityContraint.Value);

                            switch (_somsightPlanModularityContraint.SOMSightOferedModule.AssessmentModeId)
                            {
                                case AssessmentMode.Basic:
                                    _somsightPlanModularityContrantVM.BasicAssessment = _value;
                                    break;
                                case AssessmentMode.Advanced:
                                    _somsightPlanModularityContrantVM.AdvancedAssessment = _value;
                                    break;
                            }
                        }

                        _modularityDetail.AssessmentVisibilityMode = _somsightPlanModularityContrantVM;

                        if (_somsightPlanModularityContrantVM.BasicAssessment != SystemModuleValueVisibilityMode.NotVisible || _somsightPlanModularityContrantVM.AdvancedAssessment != SystemModuleValueVisibilityMode.NotVisible)
                            _result.Add(_modularityDetail);
                    }
                    else if (_modularityDetail.IsMeasureMyPlatform)
                    {
                        var visibility = int.Parse(_somsightPlanModularity.Where(x => x.SOMSightOferedModule.ReferedModule.IsMeasureMyPlatform).FirstOrDefault().Value);

                        if (visibility != (int)SystemModuleValueVisibilityMode.NotVisible)
                            _result.Add(_modularityDetail);
                    }
                }

                return _result;
            }

            return pModel;
        }

        /// <summary>
        /// Turns the plan's modularity constraints into menu entries, and only assessment and
        /// measure-my-platform modules produce one. Assessment constraints are grouped by
        /// AssessmentTypeId into one entry, which carries a Basic and an Advanced visibility. Each
        /// measure-my-platform constraint that is not NotVisible gives its own entry. A plan id is
        /// required here, because pSOMSightPlanId.Value throws when it is null.
        /// </summary>
        private async Task<List<ModularityDetailVM>> GetSOMSightPlanModularity(Guid pUserId, int? pCampaignId, int? pCountryId, int? pSOMSightPlanId, Guid pTenantId, string pServerPath, string pSubdomain)
        {
            List<ModularityDetailVM> _result = new List<ModularityDetailVM>();

            // a tenant's own offered module refers to no module of the platform and has no page
            var _somsightPlanModularity = (await somsightPlanModularityService.GetAllSOMSightPlanModularityConstraintsByTenantIdAndSOMSightPlanIdAsync(pTenantId, pSOMSightPlanId.Value)).Where(x => x.SOMSightOferedModule.ReferedModule != null).ToList();

            // Other kinds of referred module fall through both branches and add nothing.
            foreach (var _somsightPlanModularityContraint in _somsightPlanModularity)
            {
                if (_somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.IsAssessment)
                {
                    // This keeps a single entry per assessment type. If an earlier constraint of
                    // the same type produced nothing, because both modes were NotVisible, each
                    // later constraint of that type repeats the same grouping with the same
                    // result.
                    if (!_result.Exists(x => x.AssessmentId == _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.AssessmentTypeId))
                    {
                        SOMSightPlanModularityConstraintVM _somsightPlanModularityContrantVM = new SOMSightPlanModularityConstraintVM();

                        // All constraints of this assessment type are gathered to fill both modes.
                        // When a mode has several constraints, the last one wins. Modes other than
                        // Basic and Advanced are ignored. A mode with no constraint keeps the
                        // value a new SOMSightPlanModularityConstraintVM starts with.
                        foreach (var _modeConstraint in _somsightPlanModularity.Where(x => x.SOMSightOferedModule.ReferedModule.AssessmentTypeId == _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.AssessmentTypeId).ToList())
                        {
                            // A constraint Value is stored as text holding the enum's integer, so
                            // text that is not a number makes int.Parse throw.
                            SystemModuleValueVisibilityMode _value = (SystemModuleValueVisibilityMode)int.Parse(_modeConstraint.Value);

                            switch (_modeConstraint.SOMSightOferedModule.AssessmentModeId)
                            {
                                case AssessmentMode.Basic:
                                    _somsightPlanModularityContrantVM.BasicAssessment = _value;
                                    break;
                                case AssessmentMode.Advanced:
                                    _somsightPlanModularityContrantVM.AdvancedAssessment = _value;
                                    break;
                            }
                        }

                        // The type is listed when at least one mode is visible in some way. For
                        // example, Basic set to NotVisible and Advanced set to any other mode
                        // still adds the entry, and the view receives both values through
                        // AssessmentVisibilityMode.
                        if (_somsightPlanModularityContrantVM.BasicAssessment != SystemModuleValueVisibilityMode.NotVisible || _somsightPlanModularityContrantVM.AdvancedAssessment != SystemModuleValueVisibilityMode.NotVisible)
                            _result.Add(new ModularityDetailVM()
                            {
                                Action = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.Action,
                                Controller = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.Controller,
                                Description = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.TraslatorAdministrator_NameTextIdent,
                                Order = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.Order,
                                IsAssessment = true,
                                AssessmentId = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.AssessmentTypeId,
                                IsMeasureMyPlatform = false,
                                MeasureMyPlatformClientId = null,
                                AssessmentVisibilityMode = _somsightPlanModularityContrantVM,
                                ModuleLogoUrl = await fileManagerLocalStorageService.GetTenantModuleLogoPathAsync(pTenantId, _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModuleId.Value, pServerPath, pSubdomain),
                                DescriptionTextIdentifier = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.TraslatorAdministrator_DescriptionTextIdent
                            });
                    }
                }
                else if (_somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.IsMeasureMyPlatform)
                {
                    // Measure-my-platform constraints are not grouped: the Value of this single
                    // constraint decides whether its entry appears.
                    var visibility = int.Parse(_somsightPlanModularityContraint.Value);

                    if (visibility != (int)SystemModuleValueVisibilityMode.NotVisible)
                        _result.Add(new ModularityDetailVM()
                        {
                            Action = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.Action,
                            Controller = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.Controller,
                            Description = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.TraslatorAdministrator_NameTextIdent,
                            IsAssessment = false,
                            AssessmentId = null,
                            IsMeasureMyPlatform = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.IsMeasureMyPlatform,
                            MeasureMyPlatformClientId = (await subModuleService.ExistSubmodulesAsync(_somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.Id)) ? await GetSubModuleIdAsync(_somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.Id, pUserId, pCampaignId, pCountryId, pSOMSightPlanId, pTenantId) : null,
                            AssessmentVisibilityMode = null,
                            ModuleLogoUrl = await fileManagerLocalStorageService.GetTenantModuleLogoPathAsync(pTenantId, _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModuleId.Value, pServerPath, pSubdomain),
                            DescriptionTextIdentifier = _somsightPlanModularityContraint.SOMSightOferedModule.ReferedModule.TraslatorAdministrator_DescriptionTextIdent
                        });
                }
            }

            return _result;
        }

        /// <summary>
        /// Setting the session entry to null means the next GetModularitySessionAsync call builds
        /// the menu again from the current constraints, instead of returning the stored one.
        /// </summary>
        public void RemoveModularitySessionInfo()
        {
            sessionState.Store(ConstantHelpers.SESSION.MODULARITY_SESSION, null);
        }
    }
}
