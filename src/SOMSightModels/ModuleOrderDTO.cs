/*
 * Pairs a module id with its position in the order.
 */
using System;

namespace SOMSightModels
{
    public class ModuleOrderDTO
    {
        public int ModuleId { get; set; }
        public int Order { get; set; }
    }
}
