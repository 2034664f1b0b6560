using System;
using PayPal.Api;
using ISOMSightServices;

namespace SOMSightServices.Paypal
{
    /// <summary>
    /// PayPalPaymentService
    /// </summary>
    public class PayPalPaymentService : IPayPalPaymentService
    {
        public Authorization CapturePayment(string pPaymentId)
        {
            throw new NotImplementedException();
        }

        public Payment CreatePayment(string pReturnUrl, string pIntent)
        {
            throw new NotImplementedException();
        }

        public Payment ExecutePayment(string pPaymentId, string pPayerId)
        {
            throw new NotImplementedException();
        }
    }
}
