/*
 * Manages promo codes: lookup by code or id, filtered paging with a total, batch creation, status
 * changes, and availability checks or assignment against a user's plan.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.PromoCodes;

namespace ISOMSightServices
{
    public interface IPromoCodesService
    {
        /// <summary>
        /// A settable message held on the service instance. Callers that share one instance also
        /// share this value.
        /// </summary>
        string ErrorMesage { get; set; }

        /// <summary>
        /// Records both the receiving user and the assigning user, checks against the user's plan
        /// within a tenant, and returns a bool.
        /// </summary>
        Task<bool> AsingPromotionalCodeAsync(string pCode, Guid pUserId, Guid pAssignedBy, SOMSightPlanDTO pUserPlan, Guid pTenantId);

        /// <summary>
        /// Takes the same code, plan and tenant as assignment but has no user, so it only checks.
        /// </summary>
        Task<bool> CheckPromoCodeAvailabilityAsync(string pCode, SOMSightPlanDTO pUserPlan, Guid pTenantId);

        Task<PromoCodesDTO> GetPromoCodeByCodeAsync(string pCode, Guid pTenantId);

        Task<PromoCodesDTO> GetPromoCodeByIdAsync(long pId);

        Task<IEnumerable<PromoCodesDTO>> GetAllPromoCodesAsync(FilterPromoCodesDTO pFilter, int pPage, int pPageSize);

        Task<int> GetTotalPromoCodesAsync(FilterPromoCodesDTO pFilter);

        /// <summary>
        /// Creates pAmountOfCodes codes with pPrefix, each granting pPromoDays on pPlanId, for a
        /// tenant, recorded against the creator.
        /// </summary>
        Task CreatePromoCodesAsync(string pPrefix, int pPromoDays, int pPlanId, int pAmountOfCodes, Guid pTenantId, Guid pCreatedById);

        Task UpdatePromoCodeStatusAsync(long pId, bool pStatus);
    }
}
