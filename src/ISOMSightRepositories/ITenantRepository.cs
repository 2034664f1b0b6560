using System;
using System.Threading.Tasks;
using SOMSightModels;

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
    }
}
