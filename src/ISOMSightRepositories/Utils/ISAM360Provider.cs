using System;

namespace ISOMSightRepositories.Utils
{
    /// <summary>
    /// ISAM360Provider
    /// </summary>
    public interface ISAM360Provider
    {

    }
}
