/*
 * Wraps PayPal payments: create with a return URL and intent, execute with the payer id, and
 * capture by payment id.
 */
using System;
using PayPal.Api;

namespace ISOMSightServices
{
    public interface IPayPalPaymentService
    {
        /// <summary>
        /// Returns a PayPal Authorization rather than a Payment.
        /// </summary>
        Authorization CapturePayment(string pPaymentId);

        Payment CreatePayment(string pReturnUrl, string pIntent);

        Payment ExecutePayment(string pPaymentId, string pPayerId);
    }
}
