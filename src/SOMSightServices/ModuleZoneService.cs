/*
 * Returns every module zone from the repository synchronously, with no tenant or module filter and
 * no caching, so each call reaches the repository.
 */
using ISOMSightRepositories;
using System;
using System.Collections.Generic;
using ISOMSightServices;
using SOMSightModels;

namespace SOMSightServices
{
    public class ModuleZoneService : IModuleZoneService
    {
        private readonly IModuleZoneRepository moduleZoneRepository;

        public ModuleZoneService(IModuleZoneRepository pModuleZoneRepository)
        {
            moduleZoneRepository = pModuleZoneRepository;
        }

        public IEnumerable<ModuleZoneDTO> GetAll()
        {
            return moduleZoneRepository.GetAll();
        }
    }
}
