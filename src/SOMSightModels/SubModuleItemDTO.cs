/*
 * Pairs a submodule id with a string Value.
 */
using System;

namespace SOMSightModels
{
    public class SubModuleItemDTO
    {
        public int SubModuleId { get; set; }
        public string Value { get; set; }
    }
}
