using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblProcess
    /// </summary>
    public class NS_TblProcess
    {

    }
}
