/*
 * Bundles the plan definitions and the device-count ranges into one object.
 */
using System;
using System.Collections.Generic;
using SOMSightModels;
using SOMSightModels.Payment;

namespace SOMSight.Models.Paypal
{
    public class SOMSightPlanDefinitionAndRanges
    {
        public IEnumerable<DevicesByRangeDTO> Ranges { get; set; }

        public IEnumerable<SOMSightPlanDefinitionDTO> Definition { get; set; }
    }
}
