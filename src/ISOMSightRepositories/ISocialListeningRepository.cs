using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// ISocialListeningRepository
    /// </summary>
    public interface ISocialListeningRepository
    {

    }
}
