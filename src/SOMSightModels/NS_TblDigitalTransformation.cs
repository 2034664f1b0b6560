using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblDigitalTransformation
    /// </summary>
    public class NS_TblDigitalTransformation
    {

    }
}
