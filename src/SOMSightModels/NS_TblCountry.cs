using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblCountry
    /// </summary>
    public class NS_TblCountry
    {

    }
}
