/*
 * Builds a new PayPal APIContext from the given access token on every call and keeps no state.
 */
using System;
using PayPal.Api;
using ISOMSightServices;

namespace SOMSightServices.Paypal
{
    public class PayPalConfigurationService : IPayPalConfigurationService
    {
        public APIContext GetAPIContext(string pAccessToken)
        {
            return new APIContext(pAccessToken);
        }
    }
}
