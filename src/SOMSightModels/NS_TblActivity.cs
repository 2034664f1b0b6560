using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_TblActivity
    /// </summary>
    public class NS_TblActivity
    {

    }
}
