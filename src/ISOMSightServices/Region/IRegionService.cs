/*
 * Declares one awaitable read of every RegionDTO, with no filter or paging.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels.Region;

namespace ISOMSightServices.Region
{
    public interface IRegionService
    {
        Task<IEnumerable<RegionDTO>> GetAllRegionsAsync();
    }
}
