using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// SocialListeningRepository
    /// </summary>
    public class SocialListeningRepository : ISocialListeningRepository
    {

    }
}
