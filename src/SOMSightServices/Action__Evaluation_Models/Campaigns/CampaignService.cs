using System;
using ISOMSightRepositories;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices.Action__Evaluation_Models.Campaigns
{
    /// <summary>
    /// CampaignService
    /// </summary>
    public class CampaignService : ICampaignService
    {
        private readonly ICampaignRepository campaignRepository;

        public CampaignService(ICampaignRepository pCampaignRepository)
        {
            campaignRepository = pCampaignRepository;
        }

        public Task DeleteCampaingsFromCRM()
        {
            throw new NotImplementedException();
        }

        public Task InsertCampaignAsync(CampaignDTO pCampaign, Guid pUserId, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task SyncronizeCampaings()
        {
            throw new NotImplementedException();
        }

        public Task UpdateCampaignAsync(CampaignDTO pCampaign, Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task<CampaignDTO> GetCampaignByIdAsync(int pCampaignId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<CampaignDTO>> GetAllCampaignsAsync()
        {
            return campaignRepository.GetAllAsync(null);
        }

        public Task<IEnumerable<CampaignDTO>> GetAllCampaignsAsync(FilterCampaignDTO pFilter, int pPage, int pPageSize)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<CampaignDTO>> GetAllCampaignsByTenantIdAsync(Guid pTenantId)
        {
            return campaignRepository.GetAllAsync(pTenantId);
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterCampaignDTO pFilter)
        {
            throw new NotImplementedException();
        }
    }
}
