using System;
using ISOMSightRepositories.Paypal;

namespace SOMSightRepositories.Paypal
{
    /// <summary>
    /// PayPalBillingAgreementRepository
    /// </summary>
    public class PayPalBillingAgreementRepository : IPayPalBillingAgreementRepository
    {

    }
}
