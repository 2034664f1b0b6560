/*
 * A tenant id plus SOMSightOfferedModuleOrderDTO entries, each pairing an offered module id with
 * an Order.
 */
using System;
using System.Collections.Generic;

namespace SOMSightModels
{
    public class SortOfferedInformationDTO
    {
        public IEnumerable<SOMSightOfferedModuleOrderDTO> ModuleOrderList { get; set; }
        public Guid TenantId { get; set; }
    }
}
