using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblSOMSightPlan
    /// </summary>
    public class NS_TblSOMSightPlan
    {

    }
}
