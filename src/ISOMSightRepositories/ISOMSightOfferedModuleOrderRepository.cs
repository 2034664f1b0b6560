using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISOMSightOfferedModuleOrderRepository
    /// </summary>
    public interface ISOMSightOfferedModuleOrderRepository
    {

    }
}
