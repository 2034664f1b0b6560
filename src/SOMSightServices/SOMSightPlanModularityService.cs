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
        public IEnumerable<SOMSightPlanDefinitionDTO> GetPlansDefinition(Guid pTenantId, PaymentTimeCycle pPaymentTimeCycle, int pPlanRange, string pLanguageId)
        {
            throw new NotImplementedException();
        }

        public Task DeleteSOMSightPlanModulariByTenantIdyAndOferedModuleIdAsync(Guid pTenantId, int pOfferedModuleId)
        {
            throw new NotImplementedException();
        }

        public Task DeleteSOMSightPlanModularitByTenantIdyAsync(Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task InsertSOMSightPlanModularityAsync(List<SOMSightPlanModularityDTO> pPlanModularity)
        {
            throw new NotImplementedException();
        }


        public Task<List<SOMSightPlanModularityDTO>> GetAllSOMSightPlanModularityConstraintsByTenantIdAndSOMSightPlanIdAsync(Guid pTenantId, int? pSOMSightPlanId = null)
        {
            throw new NotImplementedException();
        }

        public Task<SOMSightPlanDefinitionDTO> GetPlanDefinitionByPlan(Guid pTenantId, int pSOMSightPlanId)
        {
            throw new NotImplementedException();
        }
    }
}
