using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblTenant
    /// </summary>
    public class NS_TblTenant
    {

    }
}
