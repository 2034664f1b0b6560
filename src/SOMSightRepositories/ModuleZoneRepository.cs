using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class ModuleZoneRepository : IModuleZoneRepository
    {

    }
}
