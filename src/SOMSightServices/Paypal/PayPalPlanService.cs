/*
 * Turns a plan's range price into a PayPal billing plan. It maps each payment definition onto
 * PayPal's form, all priced at the stored range price. It then creates the plan, activates it when
 * asked, and stores the new PayPal plan id both on the price record and on the DTO passed in.
 * PayPalSubscriptionsService reads that id from the same price object straight after this call, so
 * the order of the final two steps matters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PayPal.Api;
using ISOMSightRepositories;
using ISOMSightServices;
using ISOMSightServices.Paypal;
using Newtonsoft.Json.Linq;
using SOMSightModels.Payment;

namespace SOMSightServices.Paypal
{
    /// <summary>
    /// PayPalPlanService: creates and activates the PayPal billing plan of a plan's price for a range and cycle
    /// </summary>
    public class PayPalPlanService : IPaypalPlanService
    {
        private readonly APIContext apiContext;
        private readonly IRangePriceByPlanRepository rangePriceByPlanRepository;

        public PayPalPlanService(IPayPalConfigurationService pPayPalConfigurationService, IRangePriceByPlanRepository pRangePriceByPlanRepository)
        {
            apiContext = pPayPalConfigurationService.GetAPIContext("");
            rangePriceByPlanRepository = pRangePriceByPlanRepository;
        }

        public void CreatePaypalBillingPlan(PaypalPlanDTO pPlan)
        {
            var _price = pPlan.RangePriceByPlan;
            var _plan = new Plan
            {
                name = "SOMSight plan " + _price.SOMSightPlanId + " range " + _price.RangeId + " cycle " + _price.PaymentTimeCycle,
                description = "SOMSight plan " + _price.SOMSightPlanId,
                type = pPlan.PlanType.ToString(),
                payment_definitions = pPlan.PaymentDefinition.Select(d => new PaymentDefinition
                {
                    name = d.Type.ToString(), type = d.Type.ToString().ToUpperInvariant(), frequency = d.Frecuency.ToString(),
                    frequency_interval = d.FrecuencyInterval.ToString(), cycles = d.Cycles.ToString(),
                    amount = new Currency { currency = d.Currency, value = _price.Value.ToString("0.00", CultureInfo.InvariantCulture) }
                }).ToList(),
                merchant_preferences = new MerchantPreferences
                {
                    return_url = pPlan.MerchantPreferencesReturnlUrl, cancel_url = pPlan.MerchantPreferencesCancelUrl,
                    auto_bill_amount = pPlan.MerchantPreferencesAutoBillAmount.ToString(), max_fail_attempts = pPlan.MerchantPreferencesMaxFailAttemps.ToString(),
                    initial_fail_amount_action = pPlan.MerchantPreferencesPaypalInitialFailAmountAction.ToString()
                }
            }.Create(apiContext);
            // When Status is true, a replace patch on the root path sets the created plan's state
            // to ACTIVE; otherwise the plan is left as created.
            if (pPlan.Status)
                _plan.Update(apiContext, new PatchRequest { new Patch { op = "replace", path = "/", value = new JObject { ["state"] = "ACTIVE" } } });
            // The id is stored only after the remote create and activate calls have succeeded, so
            // a failure there leaves no id on the record or on _price.
            rangePriceByPlanRepository.SetPaypalPlanId(_price.Id, _plan.id);
            _price.PaypalPlanId = _plan.id;
        }
    }
}
