using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblDevicesByRange
    /// </summary>
    public class NS_TblDevicesByRange
    {

    }
}
