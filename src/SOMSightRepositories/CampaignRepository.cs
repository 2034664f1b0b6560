using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// CampaignRepository: the campaigns of NS_TblCampaign
    /// </summary>
    public class CampaignRepository : BaseRepository, ICampaignRepository
    {
        public CampaignRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<CampaignDTO>> GetAllAsync(Guid? pTenantId)
        {
            return Connection.QueryAsync<CampaignDTO>("select Id, Name from NS_TblCampaign where @pTenantId is null or TenantId = @pTenantId order by Name", new { pTenantId });
        }
    }
}
