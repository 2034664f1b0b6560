/*
 * Declares tenant storage over TenantDTO. Creates and updates carry the acting user's Guid. Reads
 * come as a full list, a filtered page with its matching count, and single lookups by Guid or by
 * subdomain.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.Tenant;

namespace ISOMSightServices
{
    public interface ITenantService
    {
        Task CreateAsync(TenantDTO pTenant, Guid pUserId);

        Task UpdateTenant(TenantDTO pTenant, Guid pUserId);

        Task<IEnumerable<TenantDTO>> GetAllAsync();

        Task<IEnumerable<TenantDTO>> GetAllAsync(FilterTenantDTO pFilter, int pPage, int pPageSize);

        Task<int> GetAllNumberOfItemsAsync(FilterTenantDTO pFilter);

        Task<TenantDTO> GetTenantByIdAsync(Guid pId);

        Task<TenantDTO> GetTenantBySubdomainAsync(string pSubdomain);

        Task<TenantSkinDTO> GetTenantSkinAsync(Guid pTenantId, string pServerPath);

        /// <summary>
        /// Synchronous counterparts of the three awaitable lookups above, taking the same
        /// arguments.
        /// </summary>
        TenantDTO GetTenantById(Guid pId);

        TenantDTO GetTenantBySubdomain(string pSubdomain);

        TenantSkinDTO GetTenantSkin(Guid pTenantId, string pServerPath);
    }
}
