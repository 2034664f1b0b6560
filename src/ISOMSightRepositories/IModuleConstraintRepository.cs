using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleConstraintRepository
    /// </summary>
    public interface IModuleConstraintRepository
    {

    }
}
