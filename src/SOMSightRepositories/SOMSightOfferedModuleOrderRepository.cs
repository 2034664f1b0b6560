using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// SOMSightOfferedModuleOrderRepository
    /// </summary>
    public class SOMSightOfferedModuleOrderRepository : ISOMSightOfferedModuleOrderRepository
    {

    }
}
