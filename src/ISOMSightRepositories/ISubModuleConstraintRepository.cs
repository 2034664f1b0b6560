using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISubModuleConstraintRepository
    /// </summary>
    public interface ISubModuleConstraintRepository
    {

    }
}
