/*
 * Carries one lead record for the CRM: ids for the lead, campaign, owner, country and state;
 * company and person names, job title, subject, email, three personal mails, telephone, website
 * and social profile fields; and PC and employee counts.
 */
using System;
using SOMSightModels.Email;

namespace SOMSightModels.CRM
{
    public class CRMLeadDTO
    {
        public Guid CampaignId { get; set; }

        public Guid CountryId { get; set; }

        public Guid Id { get; set; }

        public Guid Ownerid { get; set; }

        public Guid StateId { get; set; }

        public int NumberOfPCs { get; set; }

        /// <summary>
        /// Nullable, unlike NumberOfPCs, so an unknown employee count can stay unset.
        /// </summary>
        public int? NumberOfEmployees { get; set; }

        public string City { get; set; }

        public string CompanyName { get; set; }

        public string Email { get; set; }

        public string Facebook { get; set; }

        public string FirstName { get; set; }

        public string Google { get; set; }

        public string Instagram { get; set; }

        public string JobTitle { get; set; }

        public string LastName { get; set; }

        public string Linkedin { get; set; }

        public string PersonalMail1 { get; set; }

        public string PersonalMail2 { get; set; }

        public string PersonalMail3 { get; set; }

        public string Subject { get; set; }

        public string Telephone { get; set; }

        public string Twitter { get; set; }

        public string WebSiteUrl { get; set; }

        public string Youtube { get; set; }
    }
}
