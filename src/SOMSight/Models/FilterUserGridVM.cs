/*
 * Holds the user-grid search criteria added to the inherited GenericFilterVM fields, with a
 * campaign SelectList beside the chosen campaign id.
 */
using System;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models
{
    public class FilterUserGridVM : GenericFilterVM
    {
        [Display(Name = "Company email")]
        public string Email { get; set; }
        [Display(Name = "Company name")]
        public string CompanyName { get; set; }
        [Display(Name = "Contact name")]
        public string ContactName { get; set; }
        [Display(Name = "Contact last name")]
        public string ContactLastName { get; set; }
        [Display(Name = "Register on start")]
        public DateTime? RegisterOnInit { get; set; }
        [Display(Name = "Register on End")]
        public DateTime? RegisterOnEnd { get; set; }
        [Display(Name = "Is client")]
        public bool Client { get; set; }
        [Display(Name = "Campaign")]
        public int? CampaignId { get; set; }
        public SelectList CampaignList { get; set; }
        public bool Filtered { get; set; }
    }
}
