/*
 * Manages tenant campaigns: inserts and updates recorded against a user, reads by id, by tenant,
 * or paged with a count, and parameterless synchronization and deletion against the CRM.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface ICampaignService
    {
        /// <summary>
        /// Takes no arguments, so its scope is chosen entirely by the implementation.
        /// </summary>
        Task DeleteCampaingsFromCRM();

        Task InsertCampaignAsync(CampaignDTO pCampaign, Guid pUserId, Guid pTenantId);

        Task SyncronizeCampaings();

        Task UpdateCampaignAsync(CampaignDTO pCampaign, Guid pUserId);

        Task<CampaignDTO> GetCampaignByIdAsync(int pCampaignId);

        Task<IEnumerable<CampaignDTO>> GetAllCampaignsAsync();

        /// <summary>
        /// Pairs with GetAllNumberOfItemsAsync, which takes the same filter type.
        /// </summary>
        Task<IEnumerable<CampaignDTO>> GetAllCampaignsAsync(FilterCampaignDTO pFilter, int pPage, int pPageSize);

        Task<IEnumerable<CampaignDTO>> GetAllCampaignsByTenantIdAsync(Guid pTenantId);

        Task<int> GetAllNumberOfItemsAsync(FilterCampaignDTO pFilter);
    }
}
