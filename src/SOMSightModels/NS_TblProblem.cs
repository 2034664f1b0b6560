using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblProblem
    /// </summary>
    public class NS_TblProblem
    {

    }
}
