using System;
using ISOMSightRepositories.Sharepoint;

namespace SOMSightRepositories.Utils
{
    public class SharePointProvider : ISharePointProvider
    {

    }
}
