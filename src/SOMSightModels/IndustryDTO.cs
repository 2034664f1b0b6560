using System;

namespace SOMSightModels
{
    /// <summary>
    /// IndustryDTO
    /// </summary>
    public class IndustryDTO
    {

    }
}
