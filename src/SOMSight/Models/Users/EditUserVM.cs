/*
 * Holds the editable profile of one user keyed by Guid. It covers the required company and contact
 * names, phone, device and employee counts, an optional password reset, and role, location and
 * campaign selections with their option lists. It also holds social links and personal emails.
 * Validation mixes standard DataAnnotations with translator attributes keyed by text identifiers,
 * and PersonalMail1 names IsCorporate in its RequiredIf attribute.
 */
using SOMSight.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace SOMSight.Models.Users
{
    public class EditUserVM
    {
        public Guid Id { get; set; }

        [Required]
        [Display(Name = "Company name*")]
        public string CompanyName { get; set; }

        [Required]
        [Display(Name = "Contact name*")]
        public string ContactName { get; set; }

        [Required]
        [Display(Name = "Contact last name*")]
        public string ContactLastName { get; set; }

        /// <summary>
        /// Has no Required attribute, unlike the company and contact name fields above.
        /// </summary>
        [Display(Name = "Company Email")]
        public string Email { get; set; }

        /// <summary>
        /// The 1 to 100000 range applies to both counts, so 0 or 100001 fails with "Please enter a
        /// valid number".
        /// </summary>
        [Required]
        [Display(Name = "Number of devices*")]
        [Range(1, 100000, ErrorMessage = "Please enter a valid number")]
        public int NumberOfDevices { get; set; }

        [Required]
        [Display(Name = "Number of employees*")]
        [Range(1, 100000, ErrorMessage = "Please enter a valid number")]
        public int NroOfEmployees { get; set; }

        /// <summary>
        /// Industry and Country strings are each capped at 100 characters. This Country string is a
        /// separate property from the CountryId selection below.
        /// </summary>
        [StringLength(100)]
        public string Industry { get; set; }

        [StringLength(100)]
        public string Country { get; set; }

        [Phone]
        [Required]
        [Display(Name = "Phone*")]
        public string Phone { get; set; }

        /// <summary>
        /// Optional, because a null or empty value passes RegularExpression. Otherwise it needs 8
        /// or more characters drawn only from letters, digits and $@!%*?.#&amp;, with at least one
        /// lowercase letter, one uppercase letter, one digit and one of those symbols. "Abcdef1!"
        /// passes, "Abcdef12" lacks a symbol, and "Abc def1!" fails on the space.
        /// </summary>
        [RegularExpression(@"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d)(?=.*[$@$!%*?.#&])[A-Za-z\d$@$!%*?.#&]{8,}$",
            ErrorMessage = "Password must contain: Minimum 8 characters atleast 1 UpperCase Alphabet, 1 LowerCase Alphabet, 1 Number and 1 Special Character")]
        [Display(Name = "Reset Password")]
        [DataType(DataType.Password)]
        public string ResetPassword { get; set; }

        /// <summary>
        /// Receives the chosen role id as a string, while the choices sit in UserRole as select
        /// items.
        /// </summary>
        [Display(Name = "User role*")]
        public string UserRoleId { get; set; }

        public IEnumerable<SelectListItem> UserRole { get; set; }

        /// <summary>
        /// Nullable with no Required attribute, so an empty selection binds to null. StateId and
        /// CampaignId below follow the same shape, each with its own SelectList.
        /// </summary>
        [Display(Name = "Country*")]
        public int? CountryId { get; set; }
        public SelectList CountryList { get; set; }

        [Display(Name = "State")]
        public int? StateId { get; set; }
        public SelectList StatesList { get; set; }

        [Display(Name = "Campaign*")]
        public int? CampaignId { get; set; }
        public SelectList CampaignList { get; set; }

        public string City { get; set; }

        [Display(Name = "Job Title")]
        public string JobPosition { get; set; }

        [Display(Name = "Force password change")]
        public bool ForcePasswordChange { get; set; }

        /// <summary>
        /// Each social link carries the same three translator attributes with its own text
        /// identifier: a length check of 100 with a minimum of 3, a display attribute passed false,
        /// and a link attribute with DataType.Url.
        /// </summary>
        [TranslatorStringLength(100, "Linkedin_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Linkedin_title_text", false)]
        [TranslatorLink(DataType.Url, "Linkedin_title_text")]
        public string Linkedin { get; set; }

        [TranslatorStringLength(100, "Facebook_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Facebook_title_text", false)]
        [TranslatorLink(DataType.Url, "Facebook_title_text")]
        public string Facebook { get; set; }

        [TranslatorStringLength(100, "Instagram_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Instagram_title_text", false)]
        [TranslatorLink(DataType.Url, "Instagram_title_text")]
        public string Instagram { get; set; }

        [TranslatorStringLength(100, "Youtube_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Youtube_title_text", false)]
        [TranslatorLink(DataType.Url, "Youtube_title_text")]
        public string Youtube { get; set; }

        [TranslatorStringLength(100, "Twitter_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Twitter_title_text", false)]
        [TranslatorLink(DataType.Url, "Twitter_title_text")]
        public string Twitter { get; set; }

        [TranslatorStringLength(100, "Google_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Google_title_text", false)]
        [TranslatorLink(DataType.Url, "Google_title_text")]
        public string Google { get; set; }

        /// <summary>
        /// RequiredIf receives the property name "IsCorporate", the value false and this field's
        /// text identifier. PersonalMail2 and PersonalMail3 below omit it but keep the same length,
        /// display and email attributes.
        /// </summary>
        [TranslatorStringLength(100, "PersonalMail1_title_text", MinimumLength = 3)]
        [TranslatorDisplay("PersonalMail1_title_text", false)]
        [RequiredIf("IsCorporate", false, "PersonalMail1_title_text")]
        [TranslatorEmail(DataType.EmailAddress, "PersonalMail1_title_text")]
        public string PersonalMail1 { get; set; }

        [TranslatorStringLength(100, "PersonalMail2_title_text", MinimumLength = 3)]
        [TranslatorDisplay("PersonalMail2_title_text", false)]
        [TranslatorEmail(DataType.EmailAddress, "PersonalMail2_title_text")]
        public string PersonalMail2 { get; set; }

        [TranslatorStringLength(100, "PersonalMail3_title_text", MinimumLength = 3)]
        [TranslatorDisplay("PersonalMail3_title_text", false)]
        [TranslatorEmail(DataType.EmailAddress, "PersonalMail3_title_text")]
        public string PersonalMail3 { get; set; }

        /// <summary>
        /// A non-nullable bool, so it always binds to true or false. Renaming it means updating the
        /// "IsCorporate" string in PersonalMail1's RequiredIf.
        /// </summary>
        [TranslatorRequired("account_type_text")]
        [TranslatorDisplay("account_type_text", true)]
        public bool IsCorporate { get; set; }
    }
}
