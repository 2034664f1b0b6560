/*
 * Payment notice with id, state, billing_agreement_id and a PayPal.Api.Amount, all named in lower
 * snake case.
 */
using System;

namespace SOMSightModels.Payment
{
    public class SubscriptionPaymentNotificationDTO
    {
        public string id { get; set; }
        public string state { get; set; }
        public string billing_agreement_id { get; set; }
        public PayPal.Api.Amount amount { get; set; }
    }
}
