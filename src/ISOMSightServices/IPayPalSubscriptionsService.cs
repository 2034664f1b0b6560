/*
 * Wraps PayPal billing agreements and plans: creating, executing, reading and cancelling
 * agreements, reading or deleting plans, and recording subscription payments.
 */
using System;
using PayPal.Api;
using SOMSightModels.Payment;

namespace ISOMSightServices
{
    public interface IPayPalSubscriptionsService
    {
        /// <summary>
        /// Besides the plan DTO, it takes an untyped pSecond argument, a name, a description, a
        /// start date and the user id.
        /// </summary>
        Agreement CreateBillingAgreement(PaymentDTO pPlan, object pSecond, string pName, string pDescription, DateTime pStartDate, Guid pUserId);

        bool CancelBillingAgreement(string pAgreementCode);

        void DelentePlan(string pPlanId);

        /// <summary>
        /// Uses a token and user id, the same keys IPayPalBillingAgreementRepository.Activate
        /// takes.
        /// </summary>
        void ExecuteBillingAgreement(string pToken, Guid pUserId);

        /// <summary>
        /// The read members return void, so any result stays inside the implementation.
        /// </summary>
        void GetBillingAgreement(string pAgreementId);

        void GetPlan(string pPlanId);

        void GetPlans();

        void RegisterSubscriptionPayment(SubscriptionPaymentNotificationDTO pNotification);
    }
}
