using System;
using System.Collections.Generic;

namespace SOMSightModels
{
    /// <summary>
    /// SortInformationDTO
    /// </summary>
    public class SortInformationDTO
    {
        public IEnumerable<ModuleOrderDTO> ModuleOrderList { get; set; }
        public Guid TenantId { get; set; }
    }
}
