/*
 * Shapes a paged user grid from one Columns instance of the row type, the row list, and
 * NSPageSettings. Each row holds contact and company details, registration and last-login dates, a
 * plan DTO and a campaign DTO.
 */
using SOMSight.Utils.Helpers;
using SOMSightModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models.Users
{
    public class UsersGridVM
    {
        public UsersGridVMDetail Columns { get; set; }
        public List<UsersGridVMDetail> Details { get; set; }
        public NSPageSettings PageSettings { get; set; }
    }

    public class UsersGridVMDetail
    {
        public Guid Id { get; set; }
        [Display(Name = "Email")]
        public string Email { get; set; }
        [Display(Name = "Phone")]
        public string Telephone { get; set; }
        [Display(Name = "Company Name")]
        public string CompanyName { get; set; }
        [Display(Name = "Contact Name")]
        public string ContactName { get; set; }
        [Display(Name = "Register On")]
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// The device count is a string here, unlike the int NumberOfDevices in EditUserVM.
        /// </summary>
        [Display(Name = "Devices")]
        public string NroDevices { get; set; }
        [Display(Name = "Country")]
        public string Country { get; set; }
        /// <summary>
        /// Its Display label is "Client", although the property is named IsAdministrativeUser.
        /// </summary>
        [Display(Name = "Client")]
        public bool IsAdministrativeUser { get; set; }
        [Display(Name = "Last Login")]
        public DateTime? LastLoginDate { get; set; }
        [Display(Name = "Plan")]
        public SOMSightPlanDTO UserPlan { get; set; }
        [Display(Name = "Campaign")]
        public CampaignDTO Campaign { get; set; }
        /// <summary>
        /// TenantName and ContactLastName have no Display attribute, unlike the fields above.
        /// </summary>
        public string TenantName { get; set; }
        public string ContactLastName { get; set; }
    }
}
