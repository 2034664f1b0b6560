using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblSOMSightOfferedModuleOrder
    /// </summary>
    public class NS_TblSOMSightOfferedModuleOrder
    {

    }
}
