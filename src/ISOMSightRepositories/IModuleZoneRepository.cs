using System.Collections.Generic;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IModuleZoneRepository: the zones of the module constraints
    /// </summary>
    public interface IModuleZoneRepository
    {
        IEnumerable<ModuleZoneDTO> GetAll();
    }
}
