/*
 * Manages offered modules through two repositories. The module repository lists, inserts, renames
 * and deletes modules, and the order repository holds a tenant's module sort order. Most methods
 * return the repository task as it is; the order update and the in-place edit add small rules of
 * their own.
 */
using ISOMSightRepositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class SOMSightOfferedModuleService : ISOMSightOfferedModuleService
    {
        private readonly ISOMSightOfferedModuleRepository offeredModuleRepository;
        private readonly ISOMSightOfferedModuleOrderRepository offeredModuleOrderRepository;

        public SOMSightOfferedModuleService(ISOMSightOfferedModuleRepository pOfferedModuleRepository, ISOMSightOfferedModuleOrderRepository pOfferedModuleOrderRepository)
        {
            offeredModuleRepository = pOfferedModuleRepository;
            offeredModuleOrderRepository = pOfferedModuleOrderRepository;
        }

        public List<SOMSightOfferedModuleDTO> GetOfferedModulesByModule(int pModuleId)
        {
            // ToList runs the query now, so the caller gets a materialised list rather than a
            // deferred sequence.
            return offeredModuleRepository.GetByModule(pModuleId).ToList();
        }

        public Task DeleteSOMSightOfferedModuleByIdAsync(int pOfferedModuleId)
        {
            return offeredModuleRepository.DeleteAsync(pOfferedModuleId);
        }

        public Task InsertSOMSightOfferedModuleAsync(SOMSightOfferedModuleDTO pOfferedModule, int pOrder, List<int> pPlanIds)
        {
            // The order and the plan ids travel with the module in one insert call.
            return offeredModuleRepository.InsertAsync(pOfferedModule, pOrder, pPlanIds);
        }

        public Task UpdateSOMSightOfferedModuleNameTextIdentAsync(List<SOMSightOfferedModuleDTO> pOfferedModules, Guid pTenantId)
        {
            return offeredModuleRepository.UpdateNamesAsync(pOfferedModules, pTenantId);
        }

        public Task<IEnumerable<SOMSightOfferedModuleDTO>> GetAllSOMSightOfferedModuleByTenantIdAsync(Guid pTenantId)
        {
            return offeredModuleRepository.GetAllByTenantIdAsync(pTenantId);
        }

        public async Task<string> UpdateModuleOrderAsync(SortOfferedInformationDTO pSortInformation)
        {
            // A null ModuleOrderList becomes an empty array, so the repository always receives a
            // sequence. The empty string returned afterwards is the success value.
            await offeredModuleOrderRepository.UpdateOrderAsync(pSortInformation.TenantId, pSortInformation.ModuleOrderList ?? new SOMSightOfferedModuleOrderDTO[0]);
            return string.Empty;
        }

        public void EditOfferedModule(List<SOMSightOfferedModuleDTO> pOfferedModules)
        {
            // Each module is updated by its own synchronous repository call, in list order. An
            // exception stops the loop, and the modules before it stay updated.
            pOfferedModules.ForEach(offeredModuleRepository.UpdateNameTextIdent);
        }
    }
}
