using System;

namespace ISOMSightServices
{
    /// <summary>
    /// ISocialListeningService
    /// </summary>
    public interface ISocialListeningService
    {

    }
}
