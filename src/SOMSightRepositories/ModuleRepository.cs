using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ModuleRepository
    /// </summary>
    public class ModuleRepository : IModuleRepository
    {

    }
}
