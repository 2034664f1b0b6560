using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblSOMSightPlanModularity
    /// </summary>
    public class NS_TblSOMSightPlanModularity
    {

    }
}
