using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// ModuleConstraintRepository
    /// </summary>
    public class ModuleConstraintRepository : IModuleConstraintRepository
    {

    }
}
