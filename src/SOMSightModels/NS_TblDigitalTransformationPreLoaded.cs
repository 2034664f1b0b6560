using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblDigitalTransformationPreLoaded
    /// </summary>
    public class NS_TblDigitalTransformationPreLoaded
    {

    }
}
