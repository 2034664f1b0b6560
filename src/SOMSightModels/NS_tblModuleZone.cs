using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblModuleZone
    /// </summary>
    public class NS_tblModuleZone
    {

    }
}
