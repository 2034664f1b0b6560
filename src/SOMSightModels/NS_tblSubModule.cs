using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblSubModule
    /// </summary>
    public class NS_tblSubModule
    {

    }
}
