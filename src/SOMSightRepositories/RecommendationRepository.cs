using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// RecommendationRepository
    /// </summary>
    public class RecommendationRepository : IRecommendationRepository
    {

    }
}
