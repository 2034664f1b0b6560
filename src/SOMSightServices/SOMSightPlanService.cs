using ISOMSightRepositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    /// <summary>
    /// SOMSightPlanService
    /// </summary>
    public class SOMSightPlanService : ISOMSightPlanService
    {
        private readonly ISOMSightPlanRepository planRepository;

        public SOMSightPlanService(ISOMSightPlanRepository pPlanRepository)
        {
            planRepository = pPlanRepository;
        }

        public Task InsertSOMSightPlanAsync(SOMSightPlanDTO pPlan)
        {
            throw new NotImplementedException();
        }

        public Task SavePricesByRange(IEnumerable<SOMSightPlanPricesByRangeDTO> pPrices)
        {
            throw new NotImplementedException();
        }

        public Task UpdateSingleSOMSightPlanAsync(SOMSightPlanDTO pPlan)
        {
            throw new NotImplementedException();
        }

        public Task UpdateSOMSightPlanAsync(List<SOMSightPlanDTO> pPlans, Guid pTenantId, string pSource)
        {
            return planRepository.UpdateFlagsAsync(pPlans, pTenantId);
        }

        public Task<IEnumerable<SOMSightPlanDTO>> GetAllSOMSightPlanByTenantIdAsync(FilterSOMSightPlanDTO pFilter, int pPage, int pPageSize)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<SOMSightPlanDTO>> GetAllSOMSightPlanByTenantIdAsync(Guid pTenantId)
        {
            return planRepository.GetAllByTenantIdAsync(pTenantId);
        }

        public Task<IEnumerable<SOMSightPlanPricesByRangeDTO>> GetPricesByRange(Guid pTenantId, int pPlanId)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetTotalPlansByTenantAsync(FilterSOMSightPlanDTO pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<SOMSightPlanDTO> GetSOMSightPlanById(int pId)
        {
            throw new NotImplementedException();
        }

        public Task<string> UpdateOrderSOMSightPlanAsync(IEnumerable<SOMSightPlanDTO> pPlans)
        {
            throw new NotImplementedException();
        }
    }
}
