using System;

namespace SOMSightModels.Payment
{
    /// <summary>
    /// PaymentDTO
    /// </summary>
    public class PaymentDTO
    {
        public Guid pTenantId { get; set; }
    }
}
