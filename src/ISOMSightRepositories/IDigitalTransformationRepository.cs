using System;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IDigitalTransformationRepository
    /// </summary>
    public interface IDigitalTransformationRepository
    {

    }
}
