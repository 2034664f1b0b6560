using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// SubModuleRepository
    /// </summary>
    public class SubModuleRepository : ISubModuleRepository
    {

    }
}
