using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ICampaignRepository: the campaigns of NS_TblCampaign
    /// </summary>
    public interface ICampaignRepository
    {
        /// <summary>
        /// The campaigns of that tenant, or of every tenant when pTenantId is null
        /// </summary>
        Task<IEnumerable<CampaignDTO>> GetAllAsync(Guid? pTenantId);
    }
}
