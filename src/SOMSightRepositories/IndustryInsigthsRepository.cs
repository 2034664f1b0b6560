/*
 * Declares IndustryInsigthsRepository, implementing IIndustryInsightsRepository with no members of
 * its own.
 */
using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    public class IndustryInsigthsRepository : IIndustryInsightsRepository
    {

    }
}
