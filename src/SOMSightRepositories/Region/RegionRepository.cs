using System;
using ISOMSightRepositories.Region;

namespace SOMSightRepositories.Region
{
    /// <summary>
    /// RegionRepository
    /// </summary>
    public class RegionRepository : IRegionRepository
    {

    }
}
