using System;

namespace SOMSightModels
{
    /// <summary>
    /// EditModularitySubmitDTO
    /// </summary>
    public class EditModularitySubmitDTO
    {

    }
}
