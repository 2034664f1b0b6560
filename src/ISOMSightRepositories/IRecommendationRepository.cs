using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IRecommendationRepository
    /// </summary>
    public interface IRecommendationRepository
    {

    }
}
