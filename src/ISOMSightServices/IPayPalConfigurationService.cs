using System;
using PayPal.Api;

namespace ISOMSightServices
{
    /// <summary>
    /// IPayPalConfigurationService
    /// </summary>
    public interface IPayPalConfigurationService
    {
        APIContext GetAPIContext(string pAccessToken);
    }
}
