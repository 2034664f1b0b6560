using System;
using SOMSightModels.Email;

namespace SOMSightModels.Users
{
    /// <summary>
    /// UserDTO: a user (NS_TblUser) with its role and tenant; the members named as in UserSession fill the session by name
    /// </summary>
    public class UserDTO
    {
        public Guid Id { get; set; }

        /// <summary>
        /// The user's plan (SOMSightPlanId, else the tenant's first plan) and its status
        /// </summary>
        public SOMSightPlanDTO UserPlan { get; set; }

        public Shared.SOMSightPlanStatus Status { get; set; }

        public Guid TenantId { get; set; }

        public Guid? RoleId { get; set; }

        public bool EmailConfirmed { get; set; }

        public bool HasAssessmentAdvanced { get; set; }

        public bool HasAssessmentBasic { get; set; }

        public bool HasDownloadedSAM360Agent { get; set; }

        public bool HasDownloadedSAMLiveAgent { get; set; }

        public bool ShowUpgradeOption { get; set; }

        public DateTime CreatedDate { get; set; }

        public int NroDevices { get; set; }

        public int NumTrialRequerest { get; set; }

        public int? CampaignId { get; set; }

        public int? CountryId { get; set; }

        public int? IdIndustry_Id { get; set; }

        public int? NroOfEmployees { get; set; }

        public int? SAM360OrganisationId { get; set; }

        public int? SAM360UserId { get; set; }

        public int? StateId { get; set; }

        public string City { get; set; }

        public string CompanyName { get; set; }

        public string ContactLastName { get; set; }

        public string ContactName { get; set; }

        public string Email { get; set; }

        public string Facebook { get; set; }

        public string Google { get; set; }

        public string Instagram { get; set; }

        public string JobPosition { get; set; }

        public string Linkedin { get; set; }

        /// <summary>
        /// The role name (as UserRole)
        /// </summary>
        public string NameRol { get; set; }

        public string PersonalMail1 { get; set; }

        public string PersonalMail2 { get; set; }

        public string PersonalMail3 { get; set; }

        public string PhoneNumber { get; set; }

        public string Telephone { get; set; }

        /// <summary>
        /// The tenant's Name
        /// </summary>
        public string TenantName { get; set; }

        /// <summary>
        /// The tenant's TenantContactEmail1
        /// </summary>
        public string TenantContactEmail { get; set; }

        public string TenantContactTel1 { get; set; }

        /// <summary>
        /// The tenant's own sub-domain (first entry of its list)
        /// </summary>
        public string TenantSubdomain { get; set; }

        public string Twitter { get; set; }

        /// <summary>
        /// The user's e-mail (as Email)
        /// </summary>
        public string UserEmail { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// The role name (as NameRol)
        /// </summary>
        public string UserRole { get; set; }

        public string Youtube { get; set; }

        public SOMSightModels.Payment.RangePriceByPlanDTO FirstRangePriceByPlan { get; set; }

        /// <summary>
        /// A promotional code the user redeemed is still running; RemainingPromoDays: the days left of the user's plan
        /// </summary>
        public bool HasPromotionalCode { get; set; }

        public int RemainingPromoDays { get; set; }

        /// <summary>
        /// The user's active PayPal billing agreement, null without one
        /// </summary>
        public string PaypalBillingAgreementCode { get; set; }

    
        public int? SOMSightPlanId { get; set; }

        public bool IsCorporate { get; set; }

        /// <summary>
        /// The role name chosen in the user forms
        /// </summary>
        public string UserRoleId { get; set; }

        /// <summary>
        /// The new password an administrator gives in the edit-user form
        /// </summary>
        public string ResetPassword { get; set; }
    }
}
