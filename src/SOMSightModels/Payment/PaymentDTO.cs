/*
 * Tenant id plus chosen plan, range and cycle; an unset cycle is 0, matching no PaymentTimeCycle
 * member.
 */
using System;

namespace SOMSightModels.Payment
{
    public class PaymentDTO
    {
        public Guid pTenantId { get; set; }

        public int SelectedSOMSightPlanId { get; set; }
        public int SelectedRangeId { get; set; }
        public SOMSightModels.Shared.PaymentTimeCycle SelectedPaymentTypeCycleId { get; set; }
    }
}
