using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.Region;

namespace ISOMSightServices.Region
{
    /// <summary>
    /// IRegionService
    /// </summary>
    public interface IRegionService
    {
        Task<IEnumerable<RegionDTO>> GetAllRegionsAsync();
    }
}
