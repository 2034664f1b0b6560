using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblActivityDTO
    /// </summary>
    public class NS_TblActivityDTO
    {

    }
}
