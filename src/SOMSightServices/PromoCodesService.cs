/*
 * Issues and redeems promotional codes per tenant. Codes are created in bulk with a prefix and a
 * random suffix, listed and counted through filter objects, and switched on or off. Redemption
 * looks the code up by its text within the tenant, checks it with IsAvailable, and then asks the
 * repository to assign it to the user. A failure leaves a translated message in ErrorMesage for
 * callers to read after a false result. That property is shared instance state, so overlapping
 * redemptions on one instance can overwrite each other's message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels;
using SOMSightModels.PromoCodes;
using SOMSightModels.Utils;

namespace SOMSightServices
{
    /// <summary>
    /// PromoCodesService: a code of a tenant gives a user of that tenant whose plan is the code's plan
    /// the code's days of that plan, once
    /// </summary>
    public class PromoCodesService : IPromoCodesService
    {
        private readonly IPromoCodesRepository promoCodesRepository;
        private readonly ITranslatorUtility translatorUtility;

        public PromoCodesService(IPromoCodesRepository pPromoCodesRepository, ITranslatorUtility pTranslatorUtility)
        {
            promoCodesRepository = pPromoCodesRepository;
            translatorUtility = pTranslatorUtility;
        }

        /// <summary>
        /// The message is set only when an assignment fails and is never cleared, so after a true
        /// result it may still hold an earlier message.
        /// </summary>
        public string ErrorMesage { get; set; }

        public async Task<bool> AsingPromotionalCodeAsync(string pCode, Guid pUserId, Guid pAssignedBy, SOMSightPlanDTO pUserPlan, Guid pTenantId)
        {
            var _code = await promoCodesRepository.GetByCodeAsync(pCode, pTenantId);
            // Thanks to short-circuiting, AssignAsync runs only for a code that passes
            // IsAvailable. A false result from it gives the same message as an unknown or
            // ineligible code.
            if (!IsAvailable(_code, pUserPlan) || !await promoCodesRepository.AssignAsync(_code.Id, pUserId))
            {
                ErrorMesage = translatorUtility.TranslateTextByIdentifier("invalid_promotional_code_text", null);
                return false;
            }
            return true;
        }

        public async Task<bool> CheckPromoCodeAvailabilityAsync(string pCode, SOMSightPlanDTO pUserPlan, Guid pTenantId)
        {
            return IsAvailable(await promoCodesRepository.GetByCodeAsync(pCode, pTenantId), pUserPlan);
        }

        /// <summary>
        /// Active (not switched off), not used yet, and for the user's plan
        /// </summary>
        private static bool IsAvailable(PromoCodesDTO pCode, SOMSightPlanDTO pUserPlan)
        {
            // A null code or null plan gives false instead of throwing. A code that is switched
            // off, already activated, or for plan 3 when the user holds plan 4 is refused.
            return pCode != null && pCode.Status && pCode.ActivatedById == null && pUserPlan != null && pCode.PlanId == pUserPlan.Id;
        }

        public Task<PromoCodesDTO> GetPromoCodeByCodeAsync(string pCode, Guid pTenantId)
        {
            return promoCodesRepository.GetByCodeAsync(pCode, pTenantId);
        }

        public Task<PromoCodesDTO> GetPromoCodeByIdAsync(long pId)
        {
            return promoCodesRepository.GetByIdAsync(pId);
        }

        public Task<IEnumerable<PromoCodesDTO>> GetAllPromoCodesAsync(FilterPromoCodesDTO pFilter, int pPage, int pPageSize)
        {
            return promoCodesRepository.GetAllAsync(pFilter, pPage, pPageSize);
        }

        public Task<int> GetTotalPromoCodesAsync(FilterPromoCodesDTO pFilter)
        {
            return promoCodesRepository.CountAsync(pFilter);
        }

        /// <summary>
        /// Creates pAmountOfCodes codes: the prefix in capitals followed by 6 random characters
        /// </summary>
        public Task CreatePromoCodesAsync(string pPrefix, int pPromoDays, int pPlanId, int pAmountOfCodes, Guid pTenantId, Guid pCreatedById)
        {
            // Each suffix is the first six hex digits of a new GUID in capitals, so prefix
            // "spring" gives SPRING followed by six characters from 0-9A-F. Nothing here checks
            // the codes against existing ones. A count of zero inserts an empty list, and a
            // negative count makes Enumerable.Range throw before the repository is called.
            return promoCodesRepository.InsertAsync(Enumerable.Range(0, pAmountOfCodes).Select(i => new PromoCodesDTO
            {
                Code = pPrefix.ToUpperInvariant() + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant(),
                PromoDays = pPromoDays, PlanId = pPlanId, TenantId = pTenantId, CreatedById = pCreatedById
            }).ToList());
        }

        public Task UpdatePromoCodeStatusAsync(long pId, bool pStatus)
        {
            return promoCodesRepository.UpdateStatusAsync(pId, pStatus);
        }
    }
}
