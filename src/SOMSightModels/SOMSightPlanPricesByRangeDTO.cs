/*
 * One plan's monthly and annual prices for a range, with that range's minimum and maximum device
 * counts.
 */
using System;

namespace SOMSightModels
{
    public class SOMSightPlanPricesByRangeDTO
    {
        public int SOMSightPlanId { get; set; }
        public string PlanName { get; set; }
        public int RangeId { get; set; }
        public int MinDevices { get; set; }
        public int MaxDevices { get; set; }
        public decimal ValueMontly { get; set; }
        public decimal ValueAnual { get; set; }
    }
}
