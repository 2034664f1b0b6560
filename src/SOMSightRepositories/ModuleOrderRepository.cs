using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ModuleOrderRepository
    /// </summary>
    public class ModuleOrderRepository : IModuleOrderRepository
    {

    }
}
