using System;

namespace ISOMSightServices.Action__Evaluation_Models
{
    /// <summary>
    /// IDigitalTransformationService
    /// </summary>
    public interface IDigitalTransformationService
    {

    }
}
