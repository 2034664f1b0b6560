/*
 * Declares a PayPal plan repository contract with no members to implement.
 */
using System;

namespace ISOMSightRepositories.Paypal
{
    public interface IPayPalPlanRepository
    {

    }
}
