using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblProcessPreLoaded
    /// </summary>
    public class NS_TblProcessPreLoaded
    {

    }
}
