/*
 * Reads and writes per-module constraints that mark users, campaigns, countries and plans as
 * allowed or not allowed for a module within a tenant. The four Get…Modularity methods load every
 * candidate of one zone. FilterAsync then matches each candidate's id string against the stored
 * constraint values, keeping the items that are allowed, not allowed or unconstrained. Saving
 * flattens eight submitted lists into one set and hands it to the repository with the module and
 * tenant. Templating copies one module's constraints to another.
 */
using ISOMSightRepositories;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Shared;
using SOMSightModels.Users;

namespace SOMSightServices
{
    public class ModuleConstraintService : IModuleConstraintService
    {
        private readonly IModuleConstraintRepository moduleConstraintRepository;

        public ModuleConstraintService(IModuleConstraintRepository pModuleConstraintRepository)
        {
            moduleConstraintRepository = pModuleConstraintRepository;
        }

        /// <summary>
        /// The items of a zone that are allowed, not allowed, or under no constraint (available) for the module
        /// </summary>
        private async Task<List<T>> FilterAsync<T>(IEnumerable<T> pItems, Func<T, string> pValue, ModularityConstraintTypes pConstraintType, int pModuleId, ModuleZoneEnum pZone, Guid pTenantId)
        {
            // ToList reads the constraints once, so the per-item lookups below do not enumerate
            // the repository result again.
            var _constraints = (await moduleConstraintRepository.GetAsync(pModuleId, (int)pZone, pTenantId)).ToList();
            return pItems.Where(x =>
            {
                // Matching is exact string equality between Value and the item's id. If several
                // constraints share one value, only the first decides.
                var _constraint = _constraints.FirstOrDefault(c => c.Value == pValue(x));
                // Available keeps items with no constraint, and Allowed keeps constrained items
                // whose IsAllowed is true. Any other type keeps constrained items whose IsAllowed
                // is not true, so a null IsAllowed counts as not allowed. For example, a
                // constraint on "5" with IsAllowed false is excluded under Allowed and included
                // under the other type.
                return pConstraintType == ModularityConstraintTypes.Available ? _constraint == null : _constraint != null && (_constraint.IsAllowed == true) == (pConstraintType == ModularityConstraintTypes.Allowed);
            }).ToList();
        }

        public Task SaveModuleConstrainsAsync(EditModularitySubmitDTO pData)
        {
            var _constraints = new List<ModuleConstraintDTO>();
            // A null list is treated as empty, and entries with an empty Value are dropped. Each
            // surviving entry is rebuilt from its value plus the zone and flag of the list it came
            // from, so any IsAllowed sent in by the client is ignored.
            Action<List<ModuleConstraintDTO>, ModuleZoneEnum, bool> _add = (pList, pZone, pAllowed) => _constraints.AddRange((pList ?? new List<ModuleConstraintDTO>()).Where(x => !string.IsNullOrEmpty(x.Value)).Select(x => new ModuleConstraintDTO { ZoneId = (int)pZone, Value = x.Value, IsAllowed = pAllowed }));
            // A value placed in both the allowed and non-allowed list of a zone yields two rows.
            // When reading, the first stored one wins.
            _add(pData.AllowedUserData, ModuleZoneEnum.ByUser, true);
            _add(pData.NonAllowedUserData, ModuleZoneEnum.ByUser, false);
            _add(pData.AllowedCampaignData, ModuleZoneEnum.ByCampaign, true);
            _add(pData.NonAllowedCampaignData, ModuleZoneEnum.ByCampaign, false);
            _add(pData.AllowedCountryData, ModuleZoneEnum.ByCountry, true);
            _add(pData.NonAllowedCountryData, ModuleZoneEnum.ByCountry, false);
            _add(pData.AllowedPlanData, ModuleZoneEnum.BySOMSightPlan, true);
            _add(pData.NonAllowedPlanData, ModuleZoneEnum.BySOMSightPlan, false);
            return moduleConstraintRepository.SaveAsync(pData.ModuleID, pData.TenantId, _constraints);
        }

        public Task<IEnumerable<ModuleConstraintDTO>> GetByModuleIdAndZoneIdAndTenantIdAsync(int pModuleId, int pZoneId, Guid pTenantId)
        {
            return moduleConstraintRepository.GetAsync(pModuleId, pZoneId, pTenantId);
        }

        public async Task<List<CampaignDTO>> GetCampaignModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId)
        {
            // Ids are compared through ToString, so stored constraint values must use that same
            // text form.
            return await FilterAsync(await moduleConstraintRepository.GetCampaignsAsync(pTenantId), x => x.Id.ToString(), pConstraintType, pModuleId, ModuleZoneEnum.ByCampaign, pTenantId);
        }

        public async Task<List<CountryDTO>> GetCountryModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId)
        {
            // Countries are loaded without a tenant, but their constraints are still read per
            // tenant.
            return await FilterAsync(await moduleConstraintRepository.GetCountriesAsync(), x => x.Id.ToString(), pConstraintType, pModuleId, ModuleZoneEnum.ByCountry, pTenantId);
        }

        public async Task<List<PlanDTO>> GetPlanModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId)
        {
            return await FilterAsync(await moduleConstraintRepository.GetPlansAsync(pTenantId), x => x.Id.ToString(), pConstraintType, pModuleId, ModuleZoneEnum.BySOMSightPlan, pTenantId);
        }

        public async Task<List<User>> GetUserModularityAsync(ModularityConstraintTypes pConstraintType, int pModuleId, Guid pTenantId)
        {
            return await FilterAsync(await moduleConstraintRepository.GetUsersAsync(pTenantId), x => x.Id.ToString(), pConstraintType, pModuleId, ModuleZoneEnum.ByUser, pTenantId);
        }

        /// <summary>
        /// The result is always an empty string; a failed copy surfaces as an exception.
        /// </summary>
        public async Task<string> UseModuleAsTemplateAsync(int pSourceModuleId, int pTargetModuleId, Guid pTenantId)
        {
            await moduleConstraintRepository.CopyAsync(pSourceModuleId, pTargetModuleId, pTenantId);
            return string.Empty;
        }
    }
}
