using System;

namespace SOMSightModels
{
    /// <summary>
    /// PlanDTO
    /// </summary>
    public class PlanDTO
    {

    }
}
