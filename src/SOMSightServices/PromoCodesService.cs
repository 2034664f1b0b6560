using System;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.PromoCodes;

namespace SOMSightServices
{
    /// <summary>
    /// PromoCodesService
    /// </summary>
    public class PromoCodesService : IPromoCodesService
    {
        public string ErrorMesage { get; set; }

        public Task<bool> AsingPromotionalCodeAsync(string pCode, Guid pUserId, Guid pAssignedBy, SOMSightPlanDTO pUserPlan, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<bool> CheckPromoCodeAvailabilityAsync(string pCode, SOMSightPlanDTO pUserPlan, Guid pTenantId)
        {
            throw new NotImplementedException();
        }

        public Task<PromoCodesDTO> GetPromoCodeByCodeAsync(string pCode, Guid pTenantId)
        {
            throw new NotImplementedException();
        }
    }
}
