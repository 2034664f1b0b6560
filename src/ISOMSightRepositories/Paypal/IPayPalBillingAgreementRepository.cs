using System;

namespace ISOMSightRepositories.Paypal
{
    /// <summary>
    /// IPayPalBillingAgreementRepository
    /// </summary>
    public interface IPayPalBillingAgreementRepository
    {

    }
}
