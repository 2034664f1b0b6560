using System;

namespace SOMSightModels
{
    /// <summary>
    /// PlanDTO
    /// </summary>
    public class PlanDTO
    {
        public int Id { get; set; }
        public string PlanName { get; set; }
    }
}
