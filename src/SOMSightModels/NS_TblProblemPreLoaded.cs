using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblProblemPreLoaded
    /// </summary>
    public class NS_TblProblemPreLoaded
    {

    }
}
