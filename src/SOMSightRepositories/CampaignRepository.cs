/*
 * Lists, counts, reads, creates and updates campaigns with Dapper, adding the creator's and last
 * updater's e-mails by joining users. The paged list and its count share one filter on tenant,
 * name, creator e-mail and creation date range, so the count matches the pages. The CRM campaign
 * id is written on insert and afterwards only through SetCRMCampaignIdAsync.
 */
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
    /// CampaignRepository: NS_TblCampaign, with the e-mails of the users who created and last updated each campaign
    /// </summary>
    public class CampaignRepository : BaseRepository, ICampaignRepository
    {
        /// <summary>
        /// The left joins keep campaigns that have no creator or updater; their e-mail columns are
        /// then null.
        /// </summary>
        private const string SELECT = @"select c.Id, c.TenantId, c.Name, c.Status, c.IsDefaultCampaign, c.DefaultPlanTypeId, c.CampaingGuid, c.CRMCampaignId,
    c.CreatedDate, c.UpdatedDate, cu.Email as CreatedBy, uu.Email as UpdatedBy
from NS_TblCampaign c left join NS_TblUser cu on cu.Id = c.CreatedById left join NS_TblUser uu on uu.Id = c.UpdatedById ";

        /// <summary>
        /// When AllTenant is true, SelectedTenantId is ignored, and each null filter switches its
        /// own condition off. The ::timestamp casts give the date parameters a type even when they
        /// are null. The end date is inclusive: an end at midnight keeps every row created before
        /// the next midnight.
        /// </summary>
        private const string WHERE = @"where (@AllTenant or c.TenantId = @SelectedTenantId) and (@Name is null or c.Name ilike '%' || @Name || '%')
    and (@CreatedBy is null or cu.Email ilike '%' || @CreatedBy || '%') and (@CreatedDateInit::timestamp is null or c.CreatedDate >= @CreatedDateInit)
    and (@CreatedDateEnd::timestamp is null or c.CreatedDate < @CreatedDateEnd::timestamp + interval '1 day') ";

        public CampaignRepository(DbContext pContext) : base(pContext)
        {
        }

        public Task<IEnumerable<CampaignDTO>> GetAllAsync(FilterCampaignDTO pFilter, int pPage, int pPageSize)
        {
            var _parameters = new DynamicParameters(pFilter);
            // Pages count from 1, so page 2 of size 25 skips 25 rows; the newest ids come first.
            _parameters.AddDynamicParams(new { Skip = (pPage - 1) * pPageSize, Take = pPageSize });
            return Connection.QueryAsync<CampaignDTO>(SELECT + WHERE + "order by c.Id desc offset @Skip limit @Take", _parameters);
        }

        public Task<int> CountAsync(FilterCampaignDTO pFilter)
        {
            // Only the creator join is needed, because WHERE filters on cu and not on uu.
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblCampaign c left join NS_TblUser cu on cu.Id = c.CreatedById " + WHERE, pFilter);
        }

        public Task<IEnumerable<CampaignDTO>> GetAllAsync(Guid? pTenantId)
        {
            // A null tenant returns the campaigns of all tenants, sorted by name.
            return Connection.QueryAsync<CampaignDTO>(SELECT + "where @pTenantId::uuid is null or c.TenantId = @pTenantId order by c.Name", new { pTenantId });
        }

        public Task<CampaignDTO> GetByIdAsync(int pId)
        {
            return Connection.QueryFirstOrDefaultAsync<CampaignDTO>(SELECT + "where c.Id = @pId", new { pId });
        }

        public Task InsertAsync(CampaignDTO pCampaign, Guid pUserId, Guid pTenantId)
        {
            return Connection.ExecuteAsync(@"insert into NS_TblCampaign (TenantId, Name, IsDefaultCampaign, DefaultPlanTypeId, CRMCampaignId, CreatedById)
values (@pTenantId, @Name, @IsDefaultCampaign, @DefaultPlanTypeId, @CRMCampaignId, @pUserId)",
                new { pTenantId, pUserId, pCampaign.Name, pCampaign.IsDefaultCampaign, pCampaign.DefaultPlanTypeId, pCampaign.CRMCampaignId });
        }

        public Task UpdateAsync(CampaignDTO pCampaign, Guid pUserId)
        {
            // TenantId, CRMCampaignId and the creator are left untouched; UpdatedDate comes from
            // the database clock.
            return Connection.ExecuteAsync(@"update NS_TblCampaign set Name = @Name, Status = @Status, IsDefaultCampaign = @IsDefaultCampaign,
    DefaultPlanTypeId = @DefaultPlanTypeId, UpdatedById = @pUserId, UpdatedDate = now() where Id = @Id",
                new { pUserId, pCampaign.Id, pCampaign.Name, pCampaign.Status, pCampaign.IsDefaultCampaign, pCampaign.DefaultPlanTypeId });
        }

        public Task SetCRMCampaignIdAsync(int pId, Guid? pCRMCampaignId)
        {
            // A null id clears the stored CRM campaign id.
            return Connection.ExecuteAsync("update NS_TblCampaign set CRMCampaignId = @pCRMCampaignId where Id = @pId", new { pId, pCRMCampaignId });
        }
    }
}
