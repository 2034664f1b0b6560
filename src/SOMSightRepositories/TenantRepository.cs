using System;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// TenantRepository: the tenants of NS_TblTenant
    /// </summary>
    public class TenantRepository : BaseRepository, ITenantRepository
    {
        private const string SELECT = "select Id, Name, Description, TenantSubdomain, Status, TenantContactName, TenantContactEmail1, TenantContactTel1, ShowUpgradeOption, CreatedDate, CreatedById, UpdatedDate, UpdatedById from NS_TblTenant ";

        // a sub-domain is one entry of the list; several tenants listing it: the active, then the oldest
        private const string BY_SUBDOMAIN = SELECT + "where lower(@pSubdomain) = any(regexp_split_to_array(lower(trim(TenantSubdomain)), '\\s*[|]\\s*')) order by Status desc, CreatedDate limit 1";

        private const string BY_ID = SELECT + "where Id = @pId";

        public TenantRepository(DbContext pContext) : base(pContext)
        {
        }

        public NS_TblTenant GetBySubdomain(string pSubdomain)
        {
            return string.IsNullOrWhiteSpace(pSubdomain) ? null : Connection.QueryFirstOrDefault<NS_TblTenant>(BY_SUBDOMAIN, new { pSubdomain = pSubdomain.Trim() });
        }

        public async Task<NS_TblTenant> GetBySubdomainAsync(string pSubdomain)
        {
            return string.IsNullOrWhiteSpace(pSubdomain) ? null : await Connection.QueryFirstOrDefaultAsync<NS_TblTenant>(BY_SUBDOMAIN, new { pSubdomain = pSubdomain.Trim() });
        }

        public NS_TblTenant GetById(Guid pId)
        {
            return Connection.QueryFirstOrDefault<NS_TblTenant>(BY_ID, new { pId });
        }

        public Task<NS_TblTenant> GetByIdAsync(Guid pId)
        {
            return Connection.QueryFirstOrDefaultAsync<NS_TblTenant>(BY_ID, new { pId });
        }
    }
}
