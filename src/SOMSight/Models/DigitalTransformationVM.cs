using System;

namespace SOMSight.Models
{
    /// <summary>
    /// DigitalTransformationVM
    /// </summary>
    public class DigitalTransformationVM
    {

    }
}
