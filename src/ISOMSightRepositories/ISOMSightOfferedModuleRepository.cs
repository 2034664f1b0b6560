using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightOfferedModuleRepository
    /// </summary>
    public interface ISOMSightOfferedModuleRepository
    {

    }
}
