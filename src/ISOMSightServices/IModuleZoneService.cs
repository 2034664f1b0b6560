using System;
using System.Collections.Generic;
using SOMSightModels;

namespace ISOMSightServices
{
    /// <summary>
    /// IModuleZoneService
    /// </summary>
    public interface IModuleZoneService
    {
        IEnumerable<ModuleZoneDTO> GetAll();
    }
}
