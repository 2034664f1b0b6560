/*
 * Module zone identified only by its integer id.
 */
using System;

namespace SOMSightModels
{
    public class ModuleZoneDTO
    {
        public int Id { get; set; }
    }
}
