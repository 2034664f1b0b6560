using System;
using SOMSightModels.Email;

namespace SOMSightModels.Users
{
    /// <summary>
    /// UserDTO
    /// </summary>
    public class UserDTO
    {
        public Guid Id { get; set; }

        public Guid TenantId { get; set; }

        public int NroDevices { get; set; }

        public int NumTrialRequerest { get; set; }

        public int? CampaignId { get; set; }

        public int? CountryId { get; set; }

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

        public string NameRol { get; set; }

        public string PersonalMail1 { get; set; }

        public string PersonalMail2 { get; set; }

        public string PersonalMail3 { get; set; }

        public string PhoneNumber { get; set; }

        public string Telephone { get; set; }

        public string Twitter { get; set; }

        public string UserName { get; set; }

        public string Youtube { get; set; }
    }
}
