using System;

namespace SOMSightModels
{
    /// <summary>
    /// DigitalTransformationDTO
    /// </summary>
    public class DigitalTransformationDTO
    {

    }
}
