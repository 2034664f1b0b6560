/*
 * An empty interface: it declares no members, so implementers owe nothing.
 */
using System;

namespace ISOMSightServices.Paypal
{
    public interface IPaypalConnectionProvider
    {

    }
}
