/*
 * Settings for a PayPal billing plan: status, plan type, merchant preferences such as return and
 * cancel URLs and the failed-attempt limit, its payment definitions, and the range price it refers
 * to by id and object.
 */
using System;
using System.Collections.Generic;
using SOMSightModels.Shared;

namespace SOMSightModels.Payment
{
    public class PaypalPlanDTO
    {
        public bool Status { get; set; }

        public int MerchantPreferencesMaxFailAttemps { get; set; }

        public int RangePriceByPlanId { get; set; }

        public List<PaypalPaymentDefinitionDTO> PaymentDefinition { get; set; }

        /// <summary>
        /// Each of these three enums has one member, YES, INFINITE or CONTINUE, valued 0, so an
        /// unset property already equals it.
        /// </summary>
        public PaypalAutoBillAmount MerchantPreferencesAutoBillAmount { get; set; }

        public PaypalBillingPlanType PlanType { get; set; }

        public PaypalInitialFailAmountAction MerchantPreferencesPaypalInitialFailAmountAction { get; set; }

        public RangePriceByPlanDTO RangePriceByPlan { get; set; }

        public string MerchantPreferencesCancelUrl { get; set; }

        public string MerchantPreferencesReturnlUrl { get; set; }
    }
}
