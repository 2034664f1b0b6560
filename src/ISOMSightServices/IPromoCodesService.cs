using System;
using System.Threading.Tasks;
using SOMSightModels;
using SOMSightModels.PromoCodes;

namespace ISOMSightServices
{
    /// <summary>
    /// IPromoCodesService
    /// </summary>
    public interface IPromoCodesService
    {
        string ErrorMesage { get; set; }

        Task<bool> AsingPromotionalCodeAsync(string pCode, Guid pUserId, Guid pAssignedBy, SOMSightPlanDTO pUserPlan, Guid pTenantId);

        Task<bool> CheckPromoCodeAvailabilityAsync(string pCode, SOMSightPlanDTO pUserPlan, Guid pTenantId);

        Task<PromoCodesDTO> GetPromoCodeByCodeAsync(string pCode, Guid pTenantId);
    }
}
