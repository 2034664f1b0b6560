using System;

namespace SOMSightModels
{
    /// <summary>
    /// SortOfferedInformationDTO
    /// </summary>
    public class SortOfferedInformationDTO
    {

    }
}
