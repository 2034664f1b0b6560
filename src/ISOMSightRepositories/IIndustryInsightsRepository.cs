/*
 * Declares an interface without members, so implementers owe no methods or properties.
 */
using System;

namespace ISOMSightRepositories
{
    public interface IIndustryInsightsRepository
    {

    }
}
