/*
 * Saves and reads a tenant's sub-module constraints for a module, each row tagged with a zone: by
 * user, campaign, country or plan. Saving flattens the four zone lists of the submitted data into
 * one list and hands it to the constraint repository. It then stores the module's default
 * sub-module through a second repository. The Available methods list the candidates a constraint
 * can point at, read from the module-constraint repository. They ignore pModuleId, and the country
 * list ignores the tenant as well.
 */
using SOMSightModels.Shared;
using ISOMSightRepositories;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Users;

namespace SOMSightServices
{
    public class SubModuleConstraintService : ISubModuleConstraintService
    {
        private readonly ISubModuleConstraintRepository subModuleConstraintRepository;
        private readonly IModuleConstraintRepository moduleConstraintRepository;
        private readonly IModuleDefaulSubModuleRepository moduleDefaulSubModuleRepository;

        public SubModuleConstraintService(ISubModuleConstraintRepository pSubModuleConstraintRepository, IModuleConstraintRepository pModuleConstraintRepository, IModuleDefaulSubModuleRepository pModuleDefaulSubModuleRepository)
        {
            subModuleConstraintRepository = pSubModuleConstraintRepository;
            moduleConstraintRepository = pModuleConstraintRepository;
            moduleDefaulSubModuleRepository = pModuleDefaulSubModuleRepository;
        }

        public async Task SaveSubModuleConstrainsAsync(EditSubModularitySubmitDTO pData)
        {
            // One list collects every zone's rows, so the repository receives a single save per
            // module and tenant.
            var _constraints = new List<SubModuleConstraintDTO>();
            // A null zone list counts as empty, and rows with an empty Value or a SubModuleId of 0
            // or below are dropped. For example, items (5, "x"), (0, "y") and (7, "") leave only
            // sub-module 5, tagged with the zone's number.
            Action<List<SubModuleItemDTO>, ModuleZoneEnum> _add = (pList, pZone) => _constraints.AddRange((pList ?? new List<SubModuleItemDTO>()).Where(x => !string.IsNullOrEmpty(x.Value) && x.SubModuleId > 0).Select(x => new SubModuleConstraintDTO { ZoneId = (int)pZone, SubModuleId = x.SubModuleId, Value = x.Value }));
            _add(pData.SubModuleUserData, ModuleZoneEnum.ByUser);
            _add(pData.SubModuleCampaignData, ModuleZoneEnum.ByCampaign);
            _add(pData.SubModuleCountryData, ModuleZoneEnum.ByCountry);
            _add(pData.SubModulePlanData, ModuleZoneEnum.BySOMSightPlan);
            // The constraints are saved before the default, so a failing first save leaves the
            // default untouched.
            await subModuleConstraintRepository.SaveAsync(pData.ModuleID, pData.TenantId, _constraints);
            await moduleDefaulSubModuleRepository.SaveAsync(pData.ModuleID, pData.TenantId, pData.DefaultSubModuleId);
        }

        public Task<IEnumerable<SubModuleConstraintDTO>> GetByModuleIdAndZoneIdAndTenantIdAsync(int pModuleId, int pZoneId, Guid pTenantId)
        {
            return subModuleConstraintRepository.GetAsync(pModuleId, pZoneId, pTenantId);
        }

        public async Task<List<CampaignDTO>> GetAvailableCampaignSubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            // pModuleId is not used.
            return (await moduleConstraintRepository.GetCampaignsAsync(pTenantId)).ToList();
        }

        public async Task<List<CountryDTO>> GetAvailableCountrySubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            // Neither argument is used, so every module and tenant gets the same country list.
            return (await moduleConstraintRepository.GetCountriesAsync()).ToList();
        }

        public async Task<List<PlanDTO>> GetAvailablePlanSubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            return (await moduleConstraintRepository.GetPlansAsync(pTenantId)).ToList();
        }

        public async Task<List<SubModuleItemDTO>> GetSubModuleDataByModuleIdAndZoneIDAndTenantIdAsync(int pModuleId, int pZoneId, Guid pTenantId)
        {
            // Maps each stored constraint back to the item shape, keeping only the sub-module and
            // value; the zone is the one asked for.
            return (await subModuleConstraintRepository.GetAsync(pModuleId, pZoneId, pTenantId)).Select(x => new SubModuleItemDTO { SubModuleId = x.SubModuleId, Value = x.Value }).ToList();
        }

        public async Task<List<User>> GetAvailableUserSubModularityByModuleIdAndTenantIdAsync(int pModuleId, Guid pTenantId)
        {
            return (await moduleConstraintRepository.GetUsersAsync(pTenantId)).ToList();
        }
    }
}
