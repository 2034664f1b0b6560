using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class SubModuleConstraintRepository : ISubModuleConstraintRepository
    {

    }
}
