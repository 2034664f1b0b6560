/*
 * Declares PayPalPlanRepository, implementing IPayPalPlanRepository with no members.
 */
using System;
using ISOMSightRepositories.Paypal;

namespace SOMSightRepositories.Paypal
{
    public class PayPalPlanRepository : IPayPalPlanRepository
    {

    }
}
