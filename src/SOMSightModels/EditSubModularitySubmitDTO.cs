using System;

namespace SOMSightModels
{
    /// <summary>
    /// EditSubModularitySubmitDTO
    /// </summary>
    public class EditSubModularitySubmitDTO
    {

    }
}
