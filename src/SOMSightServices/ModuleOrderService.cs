using System;
using ISOMSightServices;

namespace SOMSightServices
{
    /// <summary>
    /// ModuleOrderService
    /// </summary>
    public class ModuleOrderService : IModuleOrderService
    {

    }
}
