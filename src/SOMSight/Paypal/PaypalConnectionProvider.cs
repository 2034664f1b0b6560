using System;
using ISOMSightServices.Paypal;

namespace SOMSight.Paypal
{
    /// <summary>
    /// PaypalConnectionProvider
    /// </summary>
    public class PaypalConnectionProvider : IPaypalConnectionProvider
    {

    }
}
