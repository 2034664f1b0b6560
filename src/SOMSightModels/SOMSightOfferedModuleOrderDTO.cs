using System;

namespace SOMSightModels
{
    /// <summary>
    /// SOMSightOfferedModuleOrderDTO
    /// </summary>
    public class SOMSightOfferedModuleOrderDTO
    {
        public int SOMSightOfferedModuleId { get; set; }
        public int Order { get; set; }
    }
}
