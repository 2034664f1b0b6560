using System;
using ISOMSightRepositories;

namespace SOMSightRepositories
{
    /// <summary>
    /// DigitalTransformationRepository
    /// </summary>
    public class DigitalTransformationRepository : IDigitalTransformationRepository
    {

    }
}
