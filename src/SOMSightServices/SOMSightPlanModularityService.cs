using ISOMSightRepositories;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Shared;

namespace SOMSightServices
{
    /// <summary>
    /// SOMSightPlanModularityService
    /// </summary>
    public class SOMSightPlanModularityService : ISOMSightPlanModularityService
    {
        private readonly ISOMSightPlanModularityRepository planModularityRepository;

        public SOMSightPlanModularityService(ISOMSightPlanModularityRepository pPlanModularityRepository)
        {
            planModularityRepository = pPlanModularityRepository;
        }

        public IEnumerable<SOMSightPlanDefinitionDTO> GetPlansDefinition(Guid pTenantId, PaymentTimeCycle pPaymentTimeCycle, int pPlanRange, string pLanguageId)
        {
            throw new NotImplementedException();
        }

        public Task DeleteSOMSightPlanModulariByTenantIdyAndOferedModuleIdAsync(Guid pTenantId, int pOfferedModuleId)
        {
            return planModularityRepository.DeleteAsync(pTenantId, pOfferedModuleId);
        }

        public Task DeleteSOMSightPlanModularitByTenantIdyAsync(Guid pTenantId)
        {
            return planModularityRepository.DeleteAsync(pTenantId, null);
        }

        public Task InsertSOMSightPlanModularityAsync(List<SOMSightPlanModularityDTO> pPlanModularity)
        {
            return planModularityRepository.InsertAsync(pPlanModularity);
        }


        public async Task<List<SOMSightPlanModularityDTO>> GetAllSOMSightPlanModularityConstraintsByTenantIdAndSOMSightPlanIdAsync(Guid pTenantId, int? pSOMSightPlanId = null)
        {
            return (await planModularityRepository.GetAllAsync(pTenantId, pSOMSightPlanId)).ToList();
        }

        public Task<SOMSightPlanDefinitionDTO> GetPlanDefinitionByPlan(Guid pTenantId, int pSOMSightPlanId)
        {
            throw new NotImplementedException();
        }
    }
}
