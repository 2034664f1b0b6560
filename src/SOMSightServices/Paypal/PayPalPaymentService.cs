/*
 * Runs one-off PayPal payments in three steps. CreatePayment registers a fixed charge for the
 * payer to approve. ExecutePayment completes it once the payer returns with a payer id.
 * CapturePayment reads back the authorization recorded on the payment. All calls share the API
 * context built once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PayPal.Api;
using ISOMSightServices;

namespace SOMSightServices.Paypal
{
    /// <summary>
    /// PayPalPaymentService: the single payments of the light box
    /// </summary>
    public class PayPalPaymentService : IPayPalPaymentService
    {
        private readonly APIContext apiContext;

        public PayPalPaymentService(IPayPalConfigurationService pPayPalConfigurationService)
        {
            apiContext = pPayPalConfigurationService.GetAPIContext("");
        }

        /// <summary>
        /// The authorization of an executed payment, null while it has none
        /// </summary>
        public Authorization CapturePayment(string pPaymentId)
        {
            // The related resources of all transactions are flattened, with null lists treated as
            // empty, and the first is taken. If that resource holds no authorization, the result
            // is null and no second request is made.
            var _authorization = Payment.Get(apiContext, pPaymentId).transactions?.SelectMany(t => t.related_resources ?? new List<RelatedResources>()).FirstOrDefault()?.authorization;
            return _authorization == null ? null : Authorization.Get(apiContext, _authorization.id);
        }

        public Payment CreatePayment(string pReturnUrl, string pIntent)
        {
            return new Payment
            {
                intent = pIntent,
                payer = new Payer { payment_method = "paypal" },
                transactions = new List<Transaction> { new Transaction { description = "SOMSight", amount = new Amount { currency = "USD", total = "1.00" } } },
                redirect_urls = new RedirectUrls { return_url = pReturnUrl + "Home/PaymentSuccessful", cancel_url = pReturnUrl + "Home/PaymentCancelled" }
            }.Create(apiContext);
        }

        public Payment ExecutePayment(string pPaymentId, string pPayerId)
        {
            return new Payment { id = pPaymentId }.Execute(apiContext, new PaymentExecution { payer_id = pPayerId });
        }
    }
}
