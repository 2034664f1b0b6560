using System;
using System.Collections.Generic;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    /// <summary>
    /// ModuleZoneService
    /// </summary>
    public class ModuleZoneService : IModuleZoneService
    {
        public IEnumerable<ModuleZoneDTO> GetAll()
        {
            throw new NotImplementedException();
        }
    }
}
