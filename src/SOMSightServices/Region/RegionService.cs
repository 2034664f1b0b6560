/*
 * Lists every region by handing the call straight to the region repository. The service keeps no
 * state beyond that repository and adds no filtering, ordering or paging of its own.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightRepositories.Region;
using ISOMSightServices.Region;
using SOMSightModels.Region;

namespace SOMSightServices.Region
{
    /// <summary>
    /// RegionService: the regions of the countries
    /// </summary>
    public class RegionService : IRegionService
    {
        private readonly IRegionRepository regionRepository;

        public RegionService(IRegionRepository pRegionRepository)
        {
            regionRepository = pRegionRepository;
        }

        public Task<IEnumerable<RegionDTO>> GetAllRegionsAsync()
        {
            return regionRepository.GetAllAsync();
        }
    }
}
