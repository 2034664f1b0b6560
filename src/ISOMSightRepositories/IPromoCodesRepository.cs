/*
 * Defines promo code storage with lookup by code within a tenant or by long id, filtered paging
 * and a count, batch insert, status toggling, and assignment to a user.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.PromoCodes;

namespace ISOMSightRepositories
{
    public interface IPromoCodesRepository
    {
        Task<PromoCodesDTO> GetByCodeAsync(string pCode, Guid pTenantId);
        Task<PromoCodesDTO> GetByIdAsync(long pId);
        Task<IEnumerable<PromoCodesDTO>> GetAllAsync(FilterPromoCodesDTO pFilter, int pPage, int pPageSize);
        Task<int> CountAsync(FilterPromoCodesDTO pFilter);
        /// <summary>
        /// Inserts a whole set of codes in one call.
        /// </summary>
        Task InsertAsync(IEnumerable<PromoCodesDTO> pCodes);
        Task UpdateStatusAsync(long pId, bool pStatus);
        /// <summary>
        /// Returns a bool, so the caller learns whether the assignment took effect.
        /// </summary>
        Task<bool> AssignAsync(long pId, Guid pUserId);
    }
}
