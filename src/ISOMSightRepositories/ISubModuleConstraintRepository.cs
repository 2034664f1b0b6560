using System;

namespace ISOMSightRepositories
{
    public interface ISubModuleConstraintRepository
    {

    }
}
