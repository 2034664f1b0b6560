using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// SubModuleConstraintRepository
    /// </summary>
    public class SubModuleConstraintRepository : ISubModuleConstraintRepository
    {

    }
}
