using System;
using System.Collections.Generic;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class ModuleZoneService : IModuleZoneService
    {
        public IEnumerable<ModuleZoneDTO> GetAll()
        {
            throw new NotImplementedException();
        }
    }
}
