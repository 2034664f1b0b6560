using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblMaturityLevel
    /// </summary>
    public class NS_TblMaturityLevel
    {

    }
}
