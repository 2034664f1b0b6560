using System;

namespace ISOMSightRepositories.Region
{
    /// <summary>
    /// IRegionRepository
    /// </summary>
    public interface IRegionRepository
    {

    }
}
