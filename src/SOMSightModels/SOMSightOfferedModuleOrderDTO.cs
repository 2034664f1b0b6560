/*
 * Assigns an Order position to one offered module by its id.
 */
using System;

namespace SOMSightModels
{
    public class SOMSightOfferedModuleOrderDTO
    {
        public int SOMSightOfferedModuleId { get; set; }
        public int Order { get; set; }
    }
}
