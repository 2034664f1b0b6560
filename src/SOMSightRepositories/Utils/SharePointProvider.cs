using System;
using ISOMSightRepositories.Sharepoint;

namespace SOMSightRepositories.Utils
{
    /// <summary>
    /// SharePointProvider
    /// </summary>
    public class SharePointProvider : ISharePointProvider
    {

    }
}
