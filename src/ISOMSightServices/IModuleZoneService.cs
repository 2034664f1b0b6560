/*
 * Lists all module zones, with no tenant scope.
 */
using System;
using System.Collections.Generic;
using SOMSightModels;

namespace ISOMSightServices
{
    public interface IModuleZoneService
    {
        IEnumerable<ModuleZoneDTO> GetAll();
    }
}
