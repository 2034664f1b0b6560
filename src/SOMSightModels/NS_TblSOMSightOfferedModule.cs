using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblSOMSightOfferedModule
    /// </summary>
    public class NS_TblSOMSightOfferedModule
    {

    }
}
