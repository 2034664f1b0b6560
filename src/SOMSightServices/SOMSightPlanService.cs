/*
 * Maintains a tenant's plans and their price-by-range rows. Plans go through the plan repository
 * and prices through the range-price repository. Almost every method hands its arguments straight
 * on and returns the repository task; the price save and the order update guard against a null
 * input first. Paging and counting take the same filter, so a grid's page and its total agree.
 */
using ISOMSightRepositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class SOMSightPlanService : ISOMSightPlanService
    {
        private readonly ISOMSightPlanRepository planRepository;
        private readonly IRangePriceByPlanRepository rangePriceByPlanRepository;

        public SOMSightPlanService(ISOMSightPlanRepository pPlanRepository, IRangePriceByPlanRepository pRangePriceByPlanRepository)
        {
            planRepository = pPlanRepository;
            rangePriceByPlanRepository = pRangePriceByPlanRepository;
        }

        public Task InsertSOMSightPlanAsync(SOMSightPlanDTO pPlan)
        {
            return planRepository.InsertAsync(pPlan);
        }

        public Task SavePricesByRange(IEnumerable<SOMSightPlanPricesByRangeDTO> pPrices)
        {
            // A null sequence becomes an empty array, so the repository is always called with
            // something to enumerate.
            return rangePriceByPlanRepository.SavePricesAsync(pPrices ?? new SOMSightPlanPricesByRangeDTO[0]);
        }

        public Task UpdateSingleSOMSightPlanAsync(SOMSightPlanDTO pPlan)
        {
            return planRepository.UpdateAsync(pPlan);
        }

        public Task UpdateSOMSightPlanAsync(List<SOMSightPlanDTO> pPlans, Guid pTenantId, string pSource)
        {
            // pSource is not used; only the plans' flags go to the repository, scoped by
            // pTenantId.
            return planRepository.UpdateFlagsAsync(pPlans, pTenantId);
        }

        /// <summary>
        /// This overload pages by filter; the one below returns every plan of a tenant.
        /// </summary>
        public Task<IEnumerable<SOMSightPlanDTO>> GetAllSOMSightPlanByTenantIdAsync(FilterSOMSightPlanDTO pFilter, int pPage, int pPageSize)
        {
            return planRepository.GetAllAsync(pFilter, pPage, pPageSize);
        }

        public Task<IEnumerable<SOMSightPlanDTO>> GetAllSOMSightPlanByTenantIdAsync(Guid pTenantId)
        {
            return planRepository.GetAllByTenantIdAsync(pTenantId);
        }

        public Task<IEnumerable<SOMSightPlanPricesByRangeDTO>> GetPricesByRange(Guid pTenantId, int pPlanId)
        {
            return rangePriceByPlanRepository.GetPricesByRangeAsync(pTenantId, pPlanId);
        }

        public Task<int> GetTotalPlansByTenantAsync(FilterSOMSightPlanDTO pFilter)
        {
            return planRepository.CountAsync(pFilter);
        }

        public Task<SOMSightPlanDTO> GetSOMSightPlanById(int pId)
        {
            return planRepository.GetByIdAsync(pId);
        }

        /// <summary>
        /// Stores each plan's DisplayOrder; an empty answer means success
        /// </summary>
        public async Task<string> UpdateOrderSOMSightPlanAsync(IEnumerable<SOMSightPlanDTO> pPlans)
        {
            // Null is the only input rejected; an empty sequence still reaches the repository and
            // yields an empty, successful answer.
            if (pPlans == null)
                return "No plans to sort";
            await planRepository.UpdateOrderAsync(pPlans);
            return string.Empty;
        }
    }
}
