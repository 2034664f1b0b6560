using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblModuleDefaultSubModule
    /// </summary>
    public class NS_tblModuleDefaultSubModule
    {

    }
}
