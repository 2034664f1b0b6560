using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleOrderRepository
    /// </summary>
    public interface IModuleOrderRepository
    {

    }
}
