/*
 * Declares a service interface with no members, requiring nothing from implementers.
 */
using System;

namespace ISOMSightServices
{
    public interface IIndustryInsightsService
    {

    }
}
