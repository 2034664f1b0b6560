using System;
using PayPal.Api;
using ISOMSightServices;
using SOMSightModels.Payment;

namespace SOMSightServices.Paypal
{
    /// <summary>
    /// PayPalSubscriptionsService
    /// </summary>
    public class PayPalSubscriptionsService : IPayPalSubscriptionsService
    {
        public Agreement CreateBillingAgreement(PaymentDTO pPlan, object pSecond, string pName, string pDescription, DateTime pStartDate, Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public bool CancelBillingAgreement(string pAgreementCode)
        {
            throw new NotImplementedException();
        }

        public void DelentePlan(string pPlanId)
        {
            throw new NotImplementedException();
        }

        public void ExecuteBillingAgreement(string pToken, Guid pUserId)
        {
            throw new NotImplementedException();
        }

        public void GetBillingAgreement(string pAgreementId)
        {
            throw new NotImplementedException();
        }

        public void GetPlan(string pPlanId)
        {
            throw new NotImplementedException();
        }

        public void GetPlans()
        {
            throw new NotImplementedException();
        }

        public void RegisterSubscriptionPayment(SubscriptionPaymentNotificationDTO pNotification)
        {
            throw new NotImplementedException();
        }
    }
}
