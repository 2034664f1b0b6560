using System;

namespace SOMSightModels.PromoCodes
{
    /// <summary>
    /// FilterPromoCodesDTO: the promotional codes grid's filter
    /// </summary>
    public class FilterPromoCodesDTO
    {
        public Guid SelectedTenantId { get; set; }
        public string Code { get; set; }
        public string AssignedToMail { get; set; }
        public int? PlanId { get; set; }
    }
}
