/*
 * Reads and writes the tenant rows of NS_TblTenant with Dapper, and every read maps the same
 * column list. Lookups go by id or by sub-domain, where TenantSubdomain can hold several
 * pipe-separated names. The admin grid pages through FILTER with GetAllAsync and counts with
 * CountAsync using the same clause, so the page and the total agree. Insert and update stamp their
 * dates with the database clock.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using ISOMSightRepositories;
using SOMSightModels;
using SOMSightModels.Tenant;
using SOMSightRepositories.Common;

namespace SOMSightRepositories
{
    /// <summary>
    /// TenantRepository: the tenants of NS_TblTenant
    /// </summary>
    public class TenantRepository : BaseRepository, ITenantRepository
    {
        /// <summary>
        /// Ends with a space so that a where or order by clause can be appended directly.
        /// </summary>
        private const string SELECT = "select Id, Name, Description, TenantSubdomain, Status, TenantContactName, TenantContactEmail1, TenantContactTel1, ShowUpgradeOption, CreatedDate, CreatedById, UpdatedDate, UpdatedById from NS_TblTenant ";

        // a sub-domain is one entry of the list; several tenants listing it: the active, then the oldest
        private const string BY_SUBDOMAIN = SELECT + "where lower(@pSubdomain) = any(regexp_split_to_array(lower(trim(TenantSubdomain)), '\\s*[|]\\s*')) order by Status desc, CreatedDate limit 1";

        private const string BY_ID = SELECT + "where Id = @pId";

        // the selected tenant unless AllTenant; each text of the filter is contained, case-insensitive
        private const string FILTER = @"where (@AllTenant or Id = @SelectedTenantId) and Name ilike '%' || coalesce(@Name, '') || '%'
    and TenantSubdomain ilike '%' || coalesce(@TenantSubdomain, '') || '%' and coalesce(TenantContactName, '') ilike '%' || coalesce(@TenantContactName, '') || '%'
    and coalesce(TenantContactEmail1, '') ilike '%' || coalesce(@TenantContactEmail1, '') || '%' ";

        public TenantRepository(DbContext pContext) : base(pContext)
        {
        }

        public NS_TblTenant GetBySubdomain(string pSubdomain)
        {
            // Blank input returns null without running a query. The trimmed name is compared
            // lower-cased against each entry of TenantSubdomain, split on a pipe with optional
            // spaces around it, so a stored 'acme | Acme-EU' matches 'ACME-EU'. No match gives
            // null.
            return string.IsNullOrWhiteSpace(pSubdomain) ? null : Connection.QueryFirstOrDefault<NS_TblTenant>(BY_SUBDOMAIN, new { pSubdomain = pSubdomain.Trim() });
        }

        public async Task<NS_TblTenant> GetBySubdomainAsync(string pSubdomain)
        {
            // Same lookup as GetBySubdomain, awaited on the async Dapper call.
            return string.IsNullOrWhiteSpace(pSubdomain) ? null : await Connection.QueryFirstOrDefaultAsync<NS_TblTenant>(BY_SUBDOMAIN, new { pSubdomain = pSubdomain.Trim() });
        }

        public NS_TblTenant GetById(Guid pId)
        {
            // Null when no tenant has that id.
            return Connection.QueryFirstOrDefault<NS_TblTenant>(BY_ID, new { pId });
        }

        public Task<NS_TblTenant> GetByIdAsync(Guid pId)
        {
            return Connection.QueryFirstOrDefaultAsync<NS_TblTenant>(BY_ID, new { pId });
        }

        public Task<IEnumerable<NS_TblTenant>> GetAllAsync()
        {
            // Every tenant, unfiltered, ordered by name.
            return Connection.QueryAsync<NS_TblTenant>(SELECT + "order by Name");
        }

        public Task<IEnumerable<NS_TblTenant>> GetAllAsync(FilterTenantDTO pFilter, int pPage, int pPageSize)
        {
            // pPage is 1-based, so page 3 with pPageSize 20 gives limit 20 offset 40. A null
            // filter text becomes the pattern '%%', which matches any value, and the nullable
            // contact columns are coalesced so rows with nulls still match.
            return Connection.QueryAsync<NS_TblTenant>(SELECT + FILTER + "order by Name limit " + pPageSize + " offset " + (pPage - 1) * pPageSize, pFilter);
        }

        public Task<int> CountAsync(FilterTenantDTO pFilter)
        {
            // Uses the same FILTER as the paged query, so the count is the total across all pages.
            return Connection.ExecuteScalarAsync<int>("select count(*) from NS_TblTenant " + FILTER, pFilter);
        }

        public Task InsertAsync(TenantDTO pTenant)
        {
            // Id and CreatedById come from the DTO and CreatedDate from now(). UpdatedDate and
            // UpdatedById are left unset.
            return Connection.ExecuteAsync(@"insert into NS_TblTenant (Id, Name, Description, TenantSubdomain, Status, TenantContactName, TenantContactEmail1, TenantContactTel1, ShowUpgradeOption, CreatedDate, CreatedById)
values (@Id, @Name, @Description, @TenantSubdomain, @Status, @TenantContactName, @TenantContactEmail1, @TenantContactTel1, @ShowUpgradeOption, now(), @CreatedById)", pTenant);
        }

        public Task UpdateAsync(TenantDTO pTenant)
        {
            // Rewrites every editable column of the row with that Id. Id, CreatedDate and
            // CreatedById are untouched, and UpdatedDate takes now().
            return Connection.ExecuteAsync(@"update NS_TblTenant set Name = @Name, Description = @Description, TenantSubdomain = @TenantSubdomain, Status = @Status, TenantContactName = @TenantContactName,
    TenantContactEmail1 = @TenantContactEmail1, TenantContactTel1 = @TenantContactTel1, ShowUpgradeOption = @ShowUpgradeOption, UpdatedDate = now(), UpdatedById = @UpdatedById where Id = @Id", pTenant);
        }
    }
}
