using System;
using ISOMSightServices;

namespace SOMSightServices
{
    /// <summary>
    /// SocialListeningService
    /// </summary>
    public class SocialListeningService : ISocialListeningService
    {

    }
}
