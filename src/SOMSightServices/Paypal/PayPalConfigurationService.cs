using System;
using PayPal.Api;
using ISOMSightServices;

namespace SOMSightServices.Paypal
{
    /// <summary>
    /// PayPalConfigurationService
    /// </summary>
    public class PayPalConfigurationService : IPayPalConfigurationService
    {
        public APIContext GetAPIContext(string pAccessToken)
        {
            return new APIContext(pAccessToken);
        }
    }
}
