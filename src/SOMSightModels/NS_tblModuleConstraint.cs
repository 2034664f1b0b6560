using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblModuleConstraint
    /// </summary>
    public class NS_tblModuleConstraint
    {

    }
}
