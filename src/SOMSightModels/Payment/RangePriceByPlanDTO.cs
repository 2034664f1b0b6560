/*
 * One price row: a decimal Value for a plan, range and payment cycle, with the PayPal plan id kept
 * as a string.
 */
using System;

namespace SOMSightModels.Payment
{
    public class RangePriceByPlanDTO
    {
        public int Id { get; set; }

        public int SOMSightPlanId { get; set; }

        public int RangeId { get; set; }
        public SOMSightModels.Shared.PaymentTimeCycle PaymentTimeCycle { get; set; }
        public decimal Value { get; set; }
        public string PaypalPlanId { get; set; }
    }
}
