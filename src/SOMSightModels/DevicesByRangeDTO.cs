/*
 * A tenant's device-count range, from MinDevices to MaxDevices.
 */
using System;

namespace SOMSightModels
{
    public class DevicesByRangeDTO
    {
        public int Id { get; set; }
        public Guid TenantId { get; set; }
        public int MinDevices { get; set; }
        public int MaxDevices { get; set; }
    }
}
