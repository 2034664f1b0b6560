/*
 * Reads plan definitions and manages each tenant's plan-modularity constraints. The plan
 * repository supplies plan data and the modularity repository holds the constraint rows. Deletes
 * come in two widths: one offered module for a tenant, or every row of the tenant, which passes
 * null as the module id. A single plan definition is built here from the plan record and is
 * returned only when the plan belongs to the tenant asked for.
 */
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
    public class SOMSightPlanModularityService : ISOMSightPlanModularityService
    {
        private readonly ISOMSightPlanRepository planRepository;
        private readonly ISOMSightPlanModularityRepository planModularityRepository;

        public SOMSightPlanModularityService(ISOMSightPlanRepository pPlanRepository, ISOMSightPlanModularityRepository pPlanModularityRepository)
        {
            planRepository = pPlanRepository;
            planModularityRepository = pPlanModularityRepository;
        }

        /// <summary>
        /// The tenant's visible plans with their prices for the cycle and range
        /// </summary>
        public IEnumerable<SOMSightPlanDefinitionDTO> GetPlansDefinition(Guid pTenantId, PaymentTimeCycle pPaymentTimeCycle, int pPlanRange, string pLanguageId)
        {
            // pLanguageId is not used. ToList makes the query run inside this method rather than
            // when the caller enumerates.
            return planRepository.GetDefinitions(pTenantId, pPaymentTimeCycle, pPlanRange).ToList();
        }

        public Task DeleteSOMSightPlanModulariByTenantIdyAndOferedModuleIdAsync(Guid pTenantId, int pOfferedModuleId)
        {
            return planModularityRepository.DeleteAsync(pTenantId, pOfferedModuleId);
        }

        public Task DeleteSOMSightPlanModularitByTenantIdyAsync(Guid pTenantId)
        {
            // The same repository delete as above, with null in place of the module id for the
            // whole-tenant case.
            return planModularityRepository.DeleteAsync(pTenantId, null);
        }

        public Task InsertSOMSightPlanModularityAsync(List<SOMSightPlanModularityDTO> pPlanModularity)
        {
            return planModularityRepository.InsertAsync(pPlanModularity);
        }


        public async Task<List<SOMSightPlanModularityDTO>> GetAllSOMSightPlanModularityConstraintsByTenantIdAndSOMSightPlanIdAsync(Guid pTenantId, int? pSOMSightPlanId = null)
        {
            // A null pSOMSightPlanId is handed to the repository as it is.
            return (await planModularityRepository.GetAllAsync(pTenantId, pSOMSightPlanId)).ToList();
        }

        public async Task<SOMSightPlanDefinitionDTO> GetPlanDefinitionByPlan(Guid pTenantId, int pSOMSightPlanId)
        {
            var _plan = await planRepository.GetByIdAsync(pSOMSightPlanId);
            // A missing plan and another tenant's plan both give null, so a caller can't read a
            // plan across tenants by id. Only the five display fields are copied; prices are left
            // unset.
            return _plan == null || _plan.TenantId != pTenantId ? null : new SOMSightPlanDefinitionDTO
            {
                PlanId = _plan.Id, PlanName = _plan.PlanName, MarkAsStar = _plan.MarkAsStar, IsHighestPlan = _plan.IsHighestPlan, DisplayOrder = _plan.DisplayOrder
            };
        }
    }
}
