/*
 * Defines tenant campaign storage with filtered paging, a matching count, per-tenant listing,
 * single reads, writes and linking to a CRM campaign id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ICampaignRepository: the campaigns of the tenants
    /// </summary>
    public interface ICampaignRepository
    {
        Task<IEnumerable<CampaignDTO>> GetAllAsync(FilterCampaignDTO pFilter, int pPage, int pPageSize);

        /// <summary>
        /// Takes the same filter type as the paged GetAllAsync, so a page count can be built from
        /// both calls.
        /// </summary>
        Task<int> CountAsync(FilterCampaignDTO pFilter);

        /// <summary>
        /// The tenant id is nullable, so a call may pass no tenant.
        /// </summary>
        Task<IEnumerable<CampaignDTO>> GetAllAsync(Guid? pTenantId);

        Task<CampaignDTO> GetByIdAsync(int pId);

        Task InsertAsync(CampaignDTO pCampaign, Guid pUserId, Guid pTenantId);

        Task UpdateAsync(CampaignDTO pCampaign, Guid pUserId);

        /// <summary>
        /// The CRM id is nullable, so a call may pass null to leave the link unset.
        /// </summary>
        Task SetCRMCampaignIdAsync(int pId, Guid? pCRMCampaignId);
    }
}
