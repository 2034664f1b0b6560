using System;

namespace SOMSightModels.Payment
{
    /// <summary>
    /// RangePriceByPlanDTO
    /// </summary>
    public class RangePriceByPlanDTO
    {
        public int Id { get; set; }

        public int SOMSightPlanId { get; set; }
    }
}
