using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IDigitalTransformationPreLoadedRepository
    /// </summary>
    public interface IDigitalTransformationPreLoadedRepository
    {

    }
}
