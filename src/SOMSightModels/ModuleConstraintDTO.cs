using System;

namespace SOMSightModels
{
    public class ModuleConstraintDTO
    {
        public bool? IsAllowed { get; set; }

        public string Value { get; set; }
    }
}
