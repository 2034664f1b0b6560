/*
 * Tracks PayPal billing agreements from creation to payment. Insert records the pending token,
 * Activate marks it active, and later calls are keyed by agreement id.
 */
using System;
using SOMSightModels.Payment;

namespace ISOMSightRepositories.Paypal
{
    public interface IPayPalBillingAgreementRepository
    {
        void Insert(string pToken, Guid pUserId, int pRangePriceByPlanId, string pState);
        /// <summary>
        /// Uses the same token and user as Insert, adds the agreement id, and returns a bool for
        /// the outcome.
        /// </summary>
        bool Activate(string pToken, Guid pUserId, string pAgreementId, string pState);
        /// <summary>
        /// Keyed by agreement id, so it works only after Activate has supplied one.
        /// </summary>
        void SetState(string pAgreementId, string pState);
        void RegisterPayment(SubscriptionPaymentNotificationDTO pNotification);
    }
}
