/*
 * Carries only the id of a module's default sub-module.
 */
using System;

namespace SOMSightModels
{
    public class ModuleDefaultSubModuleDTO
    {
        public int DefaultSubModuleId { get; set; }
    }
}
