using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblIndustry
    /// </summary>
    public class NS_tblIndustry
    {

    }
}
