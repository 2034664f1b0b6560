/*
 * Keeps SOMSight campaigns and the CRM's campaign records aligned, and otherwise passes campaign
 * reads and writes straight to the repository. The sync writes every campaign's name to the CRM
 * and stores any newly created CRM id back on the campaign. The cleanup deletes the CRM campaigns
 * whose id no SOMSight campaign holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using Microsoft.Xrm.Sdk;
using SOMSightModels;

namespace SOMSightServices.Action__Evaluation_Models.Campaigns
{
    /// <summary>
    /// CampaignService: the campaigns of the tenants and their campaign records in the CRM
    /// </summary>
    public class CampaignService : ICampaignService
    {
        private readonly ICampaignRepository campaignRepository;
        private readonly ICRMServices crmServices;

        public CampaignService(ICampaignRepository pCampaignRepository, ICRMServices pCRMServices)
        {
            campaignRepository = pCampaignRepository;
            crmServices = pCRMServices;
        }

        /// <summary>
        /// Deletes from the CRM the campaigns that no campaign of SOMSight refers to
        /// </summary>
        public async Task DeleteCampaingsFromCRM()
        {
            // A null tenant id reads the campaigns of every tenant. A campaign without a CRM id
            // adds null to the set, and null matches no CRM record.
            var _kept = new HashSet<Guid?>((await campaignRepository.GetAllAsync((Guid?)null)).Select(c => c.CRMCampaignId));
            // CRM ids are Guid values lifted to Guid? for the lookup. Each deletion is a separate
            // CRM call.
            foreach (var _campaign in crmServices.GetCRMRecords("campaign").Where(c => !_kept.Contains(c.Id)))
                crmServices.DeleteCRMRecord("campaign", _campaign.Id);
        }

        public Task InsertCampaignAsync(CampaignDTO pCampaign, Guid pUserId, Guid pTenantId)
        {
            return campaignRepository.InsertAsync(pCampaign, pUserId, pTenantId);
        }

        /// <summary>
        /// Sends every campaign's name to the CRM, creating the CRM campaigns of those that have none
        /// </summary>
        public async Task SyncronizeCampaings()
        {
            foreach (var _campaign in await campaignRepository.GetAllAsync((Guid?)null))
            {
                // A null CRMCampaignId becomes Guid.Empty, which SaveCRMRecord treats as a create;
                // any other id is updated and returned unchanged. Example: a campaign with no CRM
                // id gets a new id here, which differs from null and is then stored.
                Guid _id = crmServices.SaveCRMRecord(new Entity("campaign", _campaign.CRMCampaignId ?? Guid.Empty) { ["name"] = _campaign.Name });
                // Only newly created CRM ids are written back; campaigns that were only updated
                // skip the repository call.
                if (_campaign.CRMCampaignId != _id)
                    await campaignRepository.SetCRMCampaignIdAsync(_campaign.Id, _id);
            }
        }

        public Task UpdateCampaignAsync(CampaignDTO pCampaign, Guid pUserId)
        {
            return campaignRepository.UpdateAsync(pCampaign, pUserId);
        }

        public Task<CampaignDTO> GetCampaignByIdAsync(int pCampaignId)
        {
            return campaignRepository.GetByIdAsync(pCampaignId);
        }

        public Task<IEnumerable<CampaignDTO>> GetAllCampaignsAsync()
        {
            return campaignRepository.GetAllAsync((Guid?)null);
        }

        public Task<IEnumerable<CampaignDTO>> GetAllCampaignsAsync(FilterCampaignDTO pFilter, int pPage, int pPageSize)
        {
            return campaignRepository.GetAllAsync(pFilter, pPage, pPageSize);
        }

        public Task<IEnumerable<CampaignDTO>> GetAllCampaignsByTenantIdAsync(Guid pTenantId)
        {
            return campaignRepository.GetAllAsync(pTenantId);
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterCampaignDTO pFilter)
        {
            return campaignRepository.CountAsync(pFilter);
        }
    }
}
