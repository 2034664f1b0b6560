using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.Tenant;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ITenantRepository: the tenants of NS_TblTenant
    /// </summary>
    public interface ITenantRepository
    {
        /// <summary>
        /// The tenant whose '|'-separated TenantSubdomain list holds pSubdomain (case-insensitive); null if none
        /// </summary>
        NS_TblTenant GetBySubdomain(string pSubdomain);

        Task<NS_TblTenant> GetBySubdomainAsync(string pSubdomain);

        /// <summary>
        /// The tenant of that id; null if none
        /// </summary>
        NS_TblTenant GetById(Guid pId);

        Task<NS_TblTenant> GetByIdAsync(Guid pId);

        Task<IEnumerable<NS_TblTenant>> GetAllAsync();

        /// <summary>
        /// A page of the tenants the filter keeps (the selected tenant unless AllTenant), by name
        /// </summary>
        Task<IEnumerable<NS_TblTenant>> GetAllAsync(FilterTenantDTO pFilter, int pPage, int pPageSize);

        Task<int> CountAsync(FilterTenantDTO pFilter);

        Task InsertAsync(TenantDTO pTenant);

        Task UpdateAsync(TenantDTO pTenant);
    }
}
