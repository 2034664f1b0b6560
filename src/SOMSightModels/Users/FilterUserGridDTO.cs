using System;

namespace SOMSightModels.Users
{
    /// <summary>
    /// FilterUserGridDTO: texts the users' columns must contain, registration dates, campaign; Client keeps the
    /// company users only; the selected tenant only unless AllTenant
    /// </summary>
    public class FilterUserGridDTO
    {
        public string Email { get; set; }

        public string CompanyName { get; set; }

        public string ContactName { get; set; }

        public string ContactLastName { get; set; }

        public DateTime? RegisterOnInit { get; set; }

        public DateTime? RegisterOnEnd { get; set; }

        public bool Client { get; set; }

        public int? CampaignId { get; set; }

        public bool AllTenant { get; set; }

        public Guid SelectedTenantId { get; set; }
    }
}
