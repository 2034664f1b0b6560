using System;

namespace SOMSightModels
{
    /// <summary>
    /// ModuleDefaultSubModuleDTO
    /// </summary>
    public class ModuleDefaultSubModuleDTO
    {
        public int DefaultSubModuleId { get; set; }
    }
}
