/*
 * Builds a PayPal APIContext from an access token.
 */
using System;
using PayPal.Api;

namespace ISOMSightServices
{
    public interface IPayPalConfigurationService
    {
        APIContext GetAPIContext(string pAccessToken);
    }
}
