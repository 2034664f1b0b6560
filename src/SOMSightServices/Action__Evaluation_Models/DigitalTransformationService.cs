using System;
using ISOMSightServices.Action__Evaluation_Models;

namespace SOMSightServices.Action__Evaluation_Models
{
    /// <summary>
    /// DigitalTransformationService
    /// </summary>
    public class DigitalTransformationService : IDigitalTransformationService
    {

    }
}
