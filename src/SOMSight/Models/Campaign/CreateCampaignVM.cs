/*
 * Holds the create and edit forms for a campaign using standard DataAnnotations attributes.
 * EditCampaignVM adds Id, Status and TenantId, while only CreateCampaignVM carries CRMCampaignId.
 * Both carry SelectListPlan options for DefaultPlanTypeId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Models.Campaign
{
    public class CreateCampaignVM
    {
        [Required]
        [StringLength(100, MinimumLength = 6, ErrorMessage = "The {0} must be at least {2} characters long.")]
        [Display(Name = "Name*")]
        public string Name { get; set; }

        [Required]
        [Display(Name = "Default Campaign*")]
        public bool IsDefaultCampaign { get; set; }
        [Display(Name = "Default Plan")]
        public Nullable<int> DefaultPlanTypeId { get; set; }

        public List<SelectListItem> SelectListPlan { get; set; }

        public Guid? CRMCampaignId { get; set; }
    }

    public class EditCampaignVM
    {
        public int Id { get; set; }

        [Required]
        [StringLength(100, MinimumLength = 6, ErrorMessage = "The {0} must be at least {2} characters long.")]
        [Display(Name = "Name*")]
        public string Name { get; set; }

        [Required]
        [Display(Name = "Status")]
        public bool Status { get; set; }

        [Display(Name = "Default Campaign")]
        public bool IsDefaultCampaign { get; set; }

        [Display(Name = "Default Plan")]
        public Nullable<int> DefaultPlanTypeId { get; set; }

        /// <summary>
        /// TenantId is a non-nullable Guid, so it always holds a value and is Guid.Empty when
        /// unset.
        /// </summary>
        [Required]
        public Guid TenantId { get; set; }

        public List<SelectListItem> SelectListPlan { get; set; }
    }

}
