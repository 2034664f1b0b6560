using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblProcessDTO
    /// </summary>
    public class NS_TblProcessDTO
    {

    }
}
