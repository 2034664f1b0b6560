using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class ModuleDefaulSubModuleRepository : IModuleDefaulSubModuleRepository
    {

    }
}
