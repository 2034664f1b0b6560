using System;

namespace SOMSightModels
{
    /// <summary>
    /// ModuleOrderDTO
    /// </summary>
    public class ModuleOrderDTO
    {
        public int ModuleId { get; set; }
        public int Order { get; set; }
    }
}
