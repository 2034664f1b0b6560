using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels.Tenant;

namespace SOMSightServices
{
    /// <summary>
    /// TenantService
    /// </summary>
    public class TenantService : ITenantService
    {
        public Task CreateAsync(TenantDTO pTenant, Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task UpdateTenant(TenantDTO pTenant, Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TenantDTO>> GetAllAsync()
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TenantDTO>> GetAllAsync(FilterTenantDTO pFilter, int pPage, int pPageSize)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterTenantDTO pFilter)
        {
            throw new NotImplementedException();
        }

        public Task<TenantDTO> GetTenantByIdAsync(Guid pId)
        {
            throw new NotImplementedException();
        }

        public Task<TenantDTO> GetTenantBySubdomainAsync(string pSubdomain)
        {
            throw new NotImplementedException();
        }

        public Task<TenantSkinDTO> GetTenantSkinAsync(Guid pTenantId, string pServerPath)
        {
            throw new NotImplementedException();
        }

        public TenantDTO GetTenantById(Guid pId)
        {
            throw new NotImplementedException();
        }

        public TenantDTO GetTenantBySubdomain(string pSubdomain)
        {
            throw new NotImplementedException();
        }

        public TenantSkinDTO GetTenantSkin(Guid pTenantId, string pServerPath)
        {
            throw new NotImplementedException();
        }
    }
}
