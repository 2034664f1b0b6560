/*
 * A tenant id plus a ModuleOrderDTO sequence giving module order.
 */
using System;
using System.Collections.Generic;

namespace SOMSightModels
{
    public class SortInformationDTO
    {
        public IEnumerable<ModuleOrderDTO> ModuleOrderList { get; set; }
        public Guid TenantId { get; set; }
    }
}
