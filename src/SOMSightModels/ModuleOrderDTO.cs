using System;

namespace SOMSightModels
{
    /// <summary>
    /// ModuleOrderDTO
    /// </summary>
    public class ModuleOrderDTO
    {

    }
}
