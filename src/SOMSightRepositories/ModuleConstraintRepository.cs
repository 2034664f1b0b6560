using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class ModuleConstraintRepository : IModuleConstraintRepository
    {

    }
}
