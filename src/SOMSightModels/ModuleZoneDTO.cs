using System;

namespace SOMSightModels
{
    /// <summary>
    /// ModuleZoneDTO
    /// </summary>
    public class ModuleZoneDTO
    {
        public int Id { get; set; }
    }
}
