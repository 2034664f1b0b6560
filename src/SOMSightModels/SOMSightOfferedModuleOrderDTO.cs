using System;

namespace SOMSightModels
{
    /// <summary>
    /// SOMSightOfferedModuleOrderDTO
    /// </summary>
    public class SOMSightOfferedModuleOrderDTO
    {

    }
}
