using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleZoneRepository
    /// </summary>
    public interface IModuleZoneRepository
    {

    }
}
