using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.Region;

namespace ISOMSightRepositories.Region
{
    /// <summary>
    /// IRegionRepository: the regions of the countries
    /// </summary>
    public interface IRegionRepository
    {
        Task<IEnumerable<RegionDTO>> GetAllAsync();
    }
}
