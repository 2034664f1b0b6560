using System;
using ISOMSightRepositories.Utils;

namespace SOMSightRepositories.Utils
{
    /// <summary>
    /// SAM360Provider
    /// </summary>
    public class SAM360Provider : ISAM360Provider
    {

    }
}
