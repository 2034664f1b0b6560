/*
 * Extends GenericFilterVM with campaign filter fields: a name, a creator and a created-date range
 * whose nullable start and end may each be left empty, plus a filtered flag.
 */
using SOMSight.Utils.Helpers;
using System;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models.Campaign
{
    public class FilterCampaignVM : GenericFilterVM
    {
        [Display(Name = "Name")]
        public string Name { get; set; }

        [Display(Name = "Created By")]
        public string CreatedBy { get; set; }

        [Display(Name = "Created Date start")]
        public DateTime? CreatedDateInit { get; set; }

        [Display(Name = "Created Date End")]
        public DateTime? CreatedDateEnd { get; set; }

        public bool filtered { get; set; }
    }
}
