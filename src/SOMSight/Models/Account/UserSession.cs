/*
 * Holds one signed-in user's session data as a flat set of settable properties: identity and role,
 * the tenant and its branding, the current plan and its status, promotion details, and flags for
 * agent downloads and assessments. No logic runs here, so each value is only what the code filling
 * the session sets.
 */
using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Shared;
using SOMSightModels.Tenant;
using System;

namespace SOMSight.Models.Account
{
    public class UserSession
    {
        public Guid Id { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        public string UserRole { get; set; }
        public string CompanyName { get; set; }
        public SOMSightPlanDTO UserPlan { get; set; }
        public SOMSightPlanStatus Status { get; set; }
        public bool HasDownloadedSAMLiveAgent { get; set; }
        public bool HasDownloadedSAM360Agent { get; set; }
        public RangePriceByPlanDTO FirstRangePriceByPlan { get; set; }
        /// <summary>
        /// Nullable, like CountryId and CampaignId below, so a user with no industry, country or
        /// campaign holds null rather than zero.
        /// </summary>
        public int? IdIndustry_Id { get; set; }
        public Guid TenantId { get; set; }
        public string TenantSubdomain { get; set; }
        public string TenantName { get; set; }
        public string TenantContactEmail { get; set; }
        public string TenantContactTel1 { get; set; }
        public int? CountryId { get; set; }
        public int? CampaignId { get; set; }
        public bool HasPromotionalCode { get; set; }
        public string PromotionalCode { get; set; }
        public int RemainingPromoDays { get; set; }
        public TenantSkinDTO TenantSkin { get; set; }
        public bool ShowUpgradeOption { get; set; }
        public int HighestPlanCode { get; set; }
        public int NumTrialRequerest { get; set; }
        public bool HasAssessmentBasic { get; set; }
        public bool HasAssessmentAdvanced { get; set; }
    }
}
