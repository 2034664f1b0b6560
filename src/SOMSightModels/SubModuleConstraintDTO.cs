/*
 * A constraint Value for one submodule within the zone given by ZoneId.
 */
using System;

namespace SOMSightModels
{
    public class SubModuleConstraintDTO
    {
        public int ZoneId { get; set; }

        public int SubModuleId { get; set; }

        public string Value { get; set; }
    }
}
