/*
 * Creates, updates and reads tenants, and builds a tenant's skin from three file URLs. The
 * repository's NS_TblTenant records are mapped to TenantDTO with AutoMapper's static Mapper.
 * Creation stamps a fresh Guid id and the creating user on the passed DTO before the insert, and
 * updates stamp the updating user, so both change the caller's object. Each read comes in an async
 * form and a sync form.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using ISOMSightServices.Files;
using SOMSightModels;
using SOMSightModels.Tenant;

namespace SOMSightServices
{
    /// <summary>
    /// TenantService: the tenants, found by sub-domain or id, and their skin (logos, favicon)
    /// </summary>
    public class TenantService : ITenantService
    {
        private readonly ITenantRepository tenantRepository;
        private readonly IFileManagerLocalStorageService fileManagerLocalStorageService;

        public TenantService(ITenantRepository pTenantRepository, IFileManagerLocalStorageService pFileManagerLocalStorageService)
        {
            tenantRepository = pTenantRepository;
            fileManagerLocalStorageService = pFileManagerLocalStorageService;
        }

        public Task CreateAsync(TenantDTO pTenant, Guid pUserId)
        {
            // The id is set here, not by the store, so pTenant carries it as soon as this returns,
            // even before the insert task finishes.
            pTenant.Id = Guid.NewGuid();
            pTenant.CreatedById = pUserId;
            return tenantRepository.InsertAsync(pTenant);
        }

        public Task UpdateTenant(TenantDTO pTenant, Guid pUserId)
        {
            pTenant.UpdatedById = pUserId;
            return tenantRepository.UpdateAsync(pTenant);
        }

        public async Task<IEnumerable<TenantDTO>> GetAllAsync()
        {
            // The static Mapper needs its NS_TblTenant-to-TenantDTO map configured before first
            // use; the list is mapped into a new List.
            return Mapper.Map<IEnumerable<NS_TblTenant>, List<TenantDTO>>(await tenantRepository.GetAllAsync());
        }

        public async Task<IEnumerable<TenantDTO>> GetAllAsync(FilterTenantDTO pFilter, int pPage, int pPageSize)
        {
            return Mapper.Map<IEnumerable<NS_TblTenant>, List<TenantDTO>>(await tenantRepository.GetAllAsync(pFilter, pPage, pPageSize));
        }

        public Task<int> GetAllNumberOfItemsAsync(FilterTenantDTO pFilter)
        {
            return tenantRepository.CountAsync(pFilter);
        }

        public async Task<TenantDTO> GetTenantByIdAsync(Guid pId)
        {
            // When the repository returns null, AutoMapper by default maps it to null.
            return Mapper.Map<NS_TblTenant, TenantDTO>(await tenantRepository.GetByIdAsync(pId));
        }

        public async Task<TenantDTO> GetTenantBySubdomainAsync(string pSubdomain)
        {
            return Mapper.Map<NS_TblTenant, TenantDTO>(await tenantRepository.GetBySubdomainAsync(pSubdomain));
        }

        public async Task<TenantSkinDTO> GetTenantSkinAsync(Guid pTenantId, string pServerPath)
        {
            // The three URLs are fetched one after another, each awaited before the next starts,
            // with null as the third argument of each.
            return new TenantSkinDTO
            {
                MainLogoUrl = await fileManagerLocalStorageService.GetTenantMainLogoUrlAsync(pTenantId, pServerPath, null),
                SecondaryLogoUrl = await fileManagerLocalStorageService.GetTenantSecondaryLogoUrlAsync(pTenantId, pServerPath, null),
                FaviconUrl = await fileManagerLocalStorageService.GetTenantFaviconUrlAsync(pTenantId, pServerPath, null)
            };
        }

        public TenantDTO GetTenantById(Guid pId)
        {
            return Mapper.Map<NS_TblTenant, TenantDTO>(tenantRepository.GetById(pId));
        }

        public TenantDTO GetTenantBySubdomain(string pSubdomain)
        {
            return Mapper.Map<NS_TblTenant, TenantDTO>(tenantRepository.GetBySubdomain(pSubdomain));
        }

        public TenantSkinDTO GetTenantSkin(Guid pTenantId, string pServerPath)
        {
            // the local file service answers at once, so waiting here blocks on nothing
            return GetTenantSkinAsync(pTenantId, pServerPath).GetAwaiter().GetResult();
        }
    }
}
