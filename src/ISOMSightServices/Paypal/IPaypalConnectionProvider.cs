using System;

namespace ISOMSightServices.Paypal
{
    /// <summary>
    /// IPaypalConnectionProvider
    /// </summary>
    public interface IPaypalConnectionProvider
    {

    }
}
