using System;

namespace SOMSightModels
{
    /// <summary>
    /// SubModuleItemDTO
    /// </summary>
    public class SubModuleItemDTO
    {

    }
}
