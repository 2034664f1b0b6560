using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ModuleDefaulSubModuleRepository
    /// </summary>
    public class ModuleDefaulSubModuleRepository : IModuleDefaulSubModuleRepository
    {

    }
}
