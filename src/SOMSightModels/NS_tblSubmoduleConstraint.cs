using System;

namespace SOMSightModels
{
    /// <summary>
    /// NS_tblSubmoduleConstraint
    /// </summary>
    public class NS_tblSubmoduleConstraint
    {

    }
}
