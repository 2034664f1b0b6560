/*
 * One constraint entry: a zone id, a string value and a nullable allowed flag.
 */
using System;

namespace SOMSightModels
{
    public class ModuleConstraintDTO
    {
        public int ZoneId { get; set; }

        public bool? IsAllowed { get; set; }

        public string Value { get; set; }
    }
}
