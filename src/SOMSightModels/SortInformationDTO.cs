using System;

namespace SOMSightModels
{
    /// <summary>
    /// SortInformationDTO
    /// </summary>
    public class SortInformationDTO
    {

    }
}
