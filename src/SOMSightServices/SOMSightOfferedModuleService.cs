using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class SOMSightOfferedModuleService : ISOMSightOfferedModuleService
    {
        private readonly ISOMSightOfferedModuleRepository offeredModuleRepository;

        public SOMSightOfferedModuleService(ISOMSightOfferedModuleRepository pOfferedModuleRepository)
        {
            offeredModuleRepository = pOfferedModuleRepository;
        }

        public List<SOMSightOfferedModuleDTO> GetOfferedModulesByModule(int pModuleId)
        {
            return offeredModuleRepository.GetByModule(pModuleId).ToList();
        }

        public Task DeleteSOMSightOfferedModuleByIdAsync(int pOfferedModuleId)
        {
            throw new NotImplementedException();
        }

        public Task InsertSOMSightOfferedModuleAsync(SOMSightOfferedModuleDTO pOfferedModule, int pOrder, List<int> pPlanIds)
        {
            throw new NotImplementedException();
        }

        public Task UpdateSOMSightOfferedModuleNameTextIdentAsync(List<SOMSightOfferedModuleDTO> pOfferedModules, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<SOMSightOfferedModuleDTO>> GetAllSOMSightOfferedModuleByTenantIdAsync(Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<string> UpdateModuleOrderAsync(SortOfferedInformationDTO pSortInformation)
        {
            throw new NotImplementedException();
        }

        public void EditOfferedModule(List<SOMSightOfferedModuleDTO> pOfferedModules)
        {
            pOfferedModules.ForEach(offeredModuleRepository.UpdateNameTextIdent);
        }
    }
}
