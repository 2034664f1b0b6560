/*
 * Manages PayPal billing agreements for a plan's range price and records each step through the
 * billing-agreement repository. CreateBillingAgreement finds the price, creates its PayPal plan on
 * first use, creates the agreement and stores its token. After approval, ExecuteBillingAgreement
 * exchanges that token for the executed agreement and activates it for the user. Cancellations and
 * payment notifications update the same stored records.
 */
using System;
using System.Collections.Generic;
using PayPal;
using PayPal.Api;
using ISOMSightRepositories;
using ISOMSightRepositories.Paypal;
using ISOMSightServices;
using ISOMSightServices.Paypal;
using SOMSightModels.Payment;
using SOMSightModels.Shared;

namespace SOMSightServices.Paypal
{
    /// <summary>
    /// PayPalSubscriptionsService: billing agreements of a plan's price for a range and cycle; a user gets the
    /// plan only when PayPal executes the agreement (the payer approved it)
    /// </summary>
    public class PayPalSubscriptionsService : IPayPalSubscriptionsService
    {
        private readonly APIContext apiContext;
        private readonly IPaypalPlanService paypalPlanService;
        private readonly IRangePriceByPlanRepository rangePriceByPlanRepository;
        private readonly IPayPalBillingAgreementRepository billingAgreementRepository;

        public PayPalSubscriptionsService(IPayPalConfigurationService pPayPalConfigurationService, IPaypalPlanService pPaypalPlanService,
            IRangePriceByPlanRepository pRangePriceByPlanRepository, IPayPalBillingAgreementRepository pBillingAgreementRepository)
        {
            apiContext = pPayPalConfigurationService.GetAPIContext("");
            paypalPlanService = pPaypalPlanService;
            rangePriceByPlanRepository = pRangePriceByPlanRepository;
            billingAgreementRepository = pBillingAgreementRepository;
        }

        public Agreement CreateBillingAgreement(PaymentDTO pPlan, object pSecond, string pName, string pDescription, DateTime pStartDate, Guid pUserId)
        {
            // The price is looked up by the plan, cycle and range chosen in the payment selection.
            // A null result stops here, before any PayPal call.
            var _price = rangePriceByPlanRepository.Get(pPlan.SelectedSOMSightPlanId, pPlan.SelectedPaymentTypeCycleId, pPlan.SelectedRangeId);
            if (_price == null)
                throw new ArgumentException("The plan has no price for this range and cycle");
            // The PayPal plan is created lazily, once per price. CreatePaypalBillingPlan writes
            // PaypalPlanId onto this same _price object, which is why the agreement below can read
            // it. Yearly prices bill every year and all others every month, one interval at a
            // time, in USD, as an INFINITE plan.
            if (_price.PaypalPlanId == null)
                paypalPlanService.CreatePaypalBillingPlan(new PaypalPlanDTO
                {
                    RangePriceByPlanId = _price.Id, RangePriceByPlan = _price, PlanType = PaypalBillingPlanType.INFINITE, Status = true,
                    PaymentDefinition = new List<PaypalPaymentDefinitionDTO> { new PaypalPaymentDefinitionDTO { Type = PaypalPaymentDefinitionType.Regular, FrecuencyInterval = 1,
                        Frecuency = _price.PaymentTimeCycle == PaymentTimeCycle.Yearly ? PaypalPaymentDefinitionFrequency.YEAR : PaypalPaymentDefinitionFrequency.MONTH, Currency = "USD" } },
                    MerchantPreferencesReturnlUrl = "/Plan/UpgradeSuccess", MerchantPreferencesCancelUrl = "/Plan/Error", MerchantPreferencesMaxFailAttemps = 1
                });
            var _agreement = new Agreement
            {
                name = pName, description = pDescription, start_date = pStartDate.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"),
                payer = new Payer { payment_method = "paypal" }, plan = new Plan { id = _price.PaypalPlanId }
            }.Create(apiContext);
            // The record is keyed by the agreement token, because ExecuteBillingAgreement receives
            // that same token and uses it to find the record.
            billingAgreementRepository.Insert(_agreement.token, pUserId, _price.Id, _agreement.state);
            return _agreement;
        }

        public bool CancelBillingAgreement(string pAgreementCode)
        {
            try
            {
                // Only PayPalException is caught and reported as false, leaving the stored record
                // unchanged; other exceptions propagate. On success the stored state becomes
                // "Cancelled".
                Agreement.Cancel(apiContext, pAgreementCode, new AgreementStateDescriptor { note = "Cancelled by the user" });
            }
            catch (PayPalException)
            {
                return false;
            }
            billingAgreementRepository.SetState(pAgreementCode, "Cancelled");
            return true;
        }

        public void DelentePlan(string pPlanId)
        {
            new Plan { id = pPlanId }.Delete(apiContext);
        }

        /// <summary>
        /// Executes the approved agreement (PayPal refuses one the payer has not approved) and gives the user its plan
        /// </summary>
        public void ExecuteBillingAgreement(string pToken, Guid pUserId)
        {
            // Execute throws when PayPal refuses, so Activate runs only for an agreement that was
            // actually executed, and it stores PayPal's id and state.
            var _agreement = Agreement.Execute(apiContext, pToken);
            billingAgreementRepository.Activate(pToken, pUserId, _agreement.id, _agreement.state);
        }

        public void GetBillingAgreement(string pAgreementId)
        {
            Agreement.Get(apiContext, pAgreementId);
        }

        public void GetPlan(string pPlanId)
        {
            Plan.Get(apiContext, pPlanId);
        }

        public void GetPlans()
        {
            Plan.List(apiContext, "ACTIVE");
        }

        public void RegisterSubscriptionPayment(SubscriptionPaymentNotificationDTO pNotification)
        {
            billingAgreementRepository.RegisterPayment(pNotification);
        }
    }
}
