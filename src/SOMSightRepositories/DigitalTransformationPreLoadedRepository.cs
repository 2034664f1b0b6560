using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// DigitalTransformationPreLoadedRepository
    /// </summary>
    public class DigitalTransformationPreLoadedRepository : IDigitalTransformationPreLoadedRepository
    {

    }
}
