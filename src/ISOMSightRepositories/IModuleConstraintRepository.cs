using System;

namespace ISOMSightRepositories
{
    public interface IModuleConstraintRepository
    {

    }
}
