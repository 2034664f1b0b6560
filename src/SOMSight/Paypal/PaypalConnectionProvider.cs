/*
 * Class for IPaypalConnectionProvider that declares no members of its own.
 */
using System;
using ISOMSightServices.Paypal;

namespace SOMSight.Paypal
{
    public class PaypalConnectionProvider : IPaypalConnectionProvider
    {

    }
}
