using System;

namespace ISOMSightServices
{
    /// <summary>
    /// IModuleOrderService
    /// </summary>
    public interface IModuleOrderService
    {

    }
}
