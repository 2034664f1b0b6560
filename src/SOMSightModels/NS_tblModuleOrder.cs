using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblModuleOrder
    /// </summary>
    public class NS_tblModuleOrder
    {

    }
}
