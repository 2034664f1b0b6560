using System;

namespace ISOMSightRepositories.Sharepoint
{
    /// <summary>
    /// ISharePointProvider
    /// </summary>
    public interface ISharePointProvider
    {

    }
}
