/*
 * Manages which offered modules belong to which plans for a tenant. It builds plan definitions for
 * a payment cycle, range and language, or for one plan. It inserts modularity rows and deletes
 * them for a whole tenant or for one offered module.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Shared;

namespace ISOMSightServices
{
    public interface ISOMSightPlanModularityService
    {
        /// <summary>
        /// The only synchronous member; it adds a language id to the repository's definition keys.
        /// </summary>
        IEnumerable<SOMSightPlanDefinitionDTO> GetPlansDefinition(Guid pTenantId, PaymentTimeCycle pPaymentTimeCycle, int pPlanRange, string pLanguageId);

        /// <summary>
        /// Narrows deletion to one offered module; the next member clears the whole tenant.
        /// </summary>
        Task DeleteSOMSightPlanModulariByTenantIdyAndOferedModuleIdAsync(Guid pTenantId, int pOfferedModuleId);

        Task DeleteSOMSightPlanModularitByTenantIdyAsync(Guid pTenantId);

        Task InsertSOMSightPlanModularityAsync(List<SOMSightPlanModularityDTO> pPlanModularity);


        /// <summary>
        /// The plan id defaults to null, so callers may leave it out.
        /// </summary>
        Task<List<SOMSightPlanModularityDTO>> GetAllSOMSightPlanModularityConstraintsByTenantIdAndSOMSightPlanIdAsync(Guid pTenantId, int? pSOMSightPlanId = null);

        Task<SOMSightPlanDefinitionDTO> GetPlanDefinitionByPlan(Guid pTenantId, int pSOMSightPlanId);
    }
}
