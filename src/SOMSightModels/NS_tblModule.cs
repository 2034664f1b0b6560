using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblModule
    /// </summary>
    public class NS_tblModule
    {

    }
}
