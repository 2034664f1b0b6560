using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ISOMSightServices.Region;
using SOMSightModels.Region;

namespace SOMSightServices.Region
{
    /// <summary>
    /// RegionService
    /// </summary>
    public class RegionService : IRegionService
    {
        public Task<IEnumerable<RegionDTO>> GetAllRegionsAsync()
        {
            throw new NotImplementedException();
        }
    }
}
