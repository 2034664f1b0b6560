/*
 * Implements IIndustryInsightsService with no members of its own.
 */
using System;
using ISOMSightServices;

namespace SOMSightServices
{
    public class IndustryInsightsService : IIndustryInsightsService
    {

    }
}
