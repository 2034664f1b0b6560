using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Shared;

namespace ISOMSightServices
{
    /// <summary>
    /// ISOMSightPlanModularityService
    /// </summary>
    public interface ISOMSightPlanModularityService
    {
        IEnumerable<SOMSightPlanDefinitionDTO> GetPlansDefinition(Guid pTenantId, PaymentTimeCycle pPaymentTimeCycle, int pPlanRange, string pLanguageId);

        Task DeleteSOMSightPlanModulariByTenantIdyAndOferedModuleIdAsync(Guid pTenantId, int pOfferedModuleId);

        Task DeleteSOMSightPlanModularitByTenantIdyAsync(Guid pTenantId);

        Task InsertSOMSightPlanModularityAsync(List<SOMSightPlanModularityDTO> pPlanModularity);

        Task<IEnumerable<SOMSightPlanModularityDTO>> GetSOMSightPlanModularityConstraintsByTenantIdAndSOMSightPlanIdAsync(Guid pTenantId, int pSOMSightPlanId);

        Task<List<SOMSightPlanModularityDTO>> GetAllSOMSightPlanModularityConstraintsByTenantIdAndSOMSightPlanIdAsync(Guid pTenantId);

        Task<SOMSightPlanDefinitionDTO> GetPlanDefinitionByPlan(Guid pTenantId, int pSOMSightPlanId);
    }
}
