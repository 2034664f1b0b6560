using System;

namespace SOMSightModels
{
    /// <summary>
    /// SubModuleItemDTO
    /// </summary>
    public class SubModuleItemDTO
    {
        public int SubModuleId { get; set; }
        public string Value { get; set; }
    }
}
