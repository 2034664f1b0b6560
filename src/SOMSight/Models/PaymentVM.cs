/*
 * Holds the selected plan id, range id and payment cycle, together with a tenant Guid, and has no
 * logic.
 */
using SOMSightModels.Shared;
using System;

namespace SOMSight.Models
{
    public class PaymentVM
    {  
        public int SelectedSOMSightPlanId { get; set; }
        public int SelectedRangeId { get; set; }
        public PaymentTimeCycle SelectedPaymentTypeCycleId { get; set; }
        public Guid pTenantId { get; set; }
    }
}
