using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ModuleZoneRepository
    /// </summary>
    public class ModuleZoneRepository : IModuleZoneRepository
    {

    }
}
