/*
 * Holds the editable company and contact profile as a form model, pairing each input with
 * attributes from SOMSight.Utils.Extensions that take a text key such as "phone_text". Some fields
 * carry required, length, range, phone, email or URL attributes, while others, such as Industry,
 * IdIndustry_Id, UserName and EmailConfirmed, carry none. CountryList and StatesList are
 * SelectLists that hold dropdown options beside the id fields. PersonalMail1's conditional
 * requirement depends on IsCorporate, so changes to either field affect the other.
 */
using SOMSight.Utils.Extensions;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace SOMSight.Models.Account
{
    public class EditProfileVM
    {
        [TranslatorRequired("company_name_text")]
        [TranslatorDisplay("company_name_text", true)]
        public string CompanyName { get; set; }

        [TranslatorRequired("contact_name_text")]
        [TranslatorDisplay("contact_name_text", true)]
        public string ContactName { get; set; }

        [TranslatorRequired("contact_last_name_text")]
        [TranslatorDisplay("contact_last_name_text", true)]
        public string ContactLastName { get; set; }

        /// <summary>
        /// Email has only a display attribute here. It has no required or email-format attribute as
        /// RegisterVM's Email does, so this form puts no rule on its value.
        /// </summary>
        [TranslatorDisplay("company_email_text", true)]
        public string Email { get; set; }

        /// <summary>
        /// NumberOfDevices is a non-nullable int here, so an unset value reads as 0, while
        /// RegisterVM declares the same field as int?. The range attribute is given the bounds 1
        /// and 100000.
        /// </summary>
        [TranslatorRequired("number_of_devices_text")]
        [TranslatorDisplay("number_of_devices_text", true)]
        [TranslationRange(1, 100000, "number_of_devices_text")]
        public int NumberOfDevices { get; set; }

        [TranslatorRequired("number_of_employees_text")]
        [TranslatorDisplay("number_of_employees_text", true)]
        [TranslationRange(1, 100000, "number_of_employees_text")]
        public int? NumberOfEmployees { get; set; }

        public string Industry { get; set; }

        /// <summary>
        /// CountryId and CountryName share the country_text key, and StateId and StateName share
        /// state_text, so each id and name pair shows the same label.
        /// </summary>
        [TranslatorDisplay("country_text", true)]
        public int? CountryId { get; set; }

        [TranslatorDisplay("country_text", true)]
        public string CountryName { get; set; }

        [TranslatorDisplay("state_text", false)]
        public int? StateId { get; set; }

        [TranslatorDisplay("state_text", false)]
        public string StateName { get; set; }
        /// <summary>
        /// StatesList holds option items for a dropdown rather than an entered value, and it
        /// carries no attributes.
        /// </summary>
        public SelectList StatesList { get; set; }

        /// <summary>
        /// Phone stacks phone-format, required, display and length attributes, with a length of 6
        /// to 50 characters, so a five-character value such as "12345" is too short even if it
        /// matches a phone format.
        /// </summary>
        [TranslatorPhone(DataType.PhoneNumber, "phone_text")]
        [TranslatorRequired("phone_text")]
        [TranslatorDisplay("phone_text", true)]
        [TranslatorStringLength(50, "phone_text", MinimumLength = 6)]
        public string Phone { get; set; }

        /// <summary>
        /// IdIndustry_Id is a nullable id kept next to the Industry string, and neither has any
        /// attributes.
        /// </summary>
        public int? IdIndustry_Id { get; set; }

        public SelectList CountryList { get; set; }

        [TranslatorDisplay("city_text", false)]
        public string City { get; set; }


        [TranslatorRequired("job_title_text")]
        [TranslatorStringLength(100, "job_title_text", MinimumLength = 3)]
        [TranslatorDisplay("job_title_text", true)]
        public string JobPosition { get; set; }

        /// <summary>
        /// UserName and EmailConfirmed carry no attributes, unlike the editable fields above them.
        /// </summary>
        public string UserName { get; set; }
        public bool EmailConfirmed { get; set; }


        /// <summary>
        /// Each social link is optional, with a 3 to 300 character length and a URL attribute.
        /// Leaving it empty meets no required rule, but a one-character value such as "x" is below
        /// the minimum length.
        /// </summary>
        [TranslatorStringLength(300, "Linkedin_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Linkedin_title_text", false)]
        [TranslatorLink(DataType.Url, "Linkedin_title_text")]
        public string Linkedin { get; set; }

        [TranslatorStringLength(300, "Facebook_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Facebook_title_text", false)]
        [TranslatorLink(DataType.Url, "Facebook_title_text")]
        public string Facebook { get; set; }

        [TranslatorStringLength(300, "Instagram_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Instagram_title_text", false)]
        [TranslatorLink(DataType.Url, "Instagram_title_text")]
        public string Instagram { get; set; }

        [TranslatorStringLength(300, "Youtube_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Youtube_title_text", false)]
        [TranslatorLink(DataType.Url, "Youtube_title_text")]
        public string Youtube { get; set; }

        [TranslatorStringLength(300, "Twitter_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Twitter_title_text", false)]
        [TranslatorLink(DataType.Url, "Twitter_title_text")]
        public string Twitter { get; set; }

        [TranslatorStringLength(300, "Google_title_text", MinimumLength = 3)]
        [TranslatorDisplay("Google_title_text", false)]
        [TranslatorLink(DataType.Url, "Google_title_text")]
        public string Google { get; set; }


        /// <summary>
        /// RequiredIf names the other property by the string "IsCorporate" together with the value
        /// false. Renaming IsCorporate without updating this string breaks the link between the two
        /// fields.
        /// </summary>
        [TranslatorStringLength(100, "PersonalMail1_title_text", MinimumLength = 3)]
        [TranslatorDisplay("PersonalMail1_title_text", false)]
        [RequiredIf("IsCorporate", false, "PersonalMail1_title_text")]
        [TranslatorEmail(DataType.EmailAddress, "PersonalMail1_title_text")]
        public string PersonalMail1 { get; set; }

        /// <summary>
        /// PersonalMail2 and PersonalMail3 share PersonalMail1's length and email attributes but
        /// have no conditional requirement.
        /// </summary>
        [TranslatorStringLength(100, "PersonalMail2_title_text", MinimumLength = 3)]
        [TranslatorDisplay("PersonalMail2_title_text", false)]
        [TranslatorEmail(DataType.EmailAddress, "PersonalMail2_title_text")]
        public string PersonalMail2 { get; set; }

        [TranslatorStringLength(100, "PersonalMail3_title_text", MinimumLength = 3)]
        [TranslatorDisplay("PersonalMail3_title_text", false)]
        [TranslatorEmail(DataType.EmailAddress, "PersonalMail3_title_text")]
        public string PersonalMail3 { get; set; }


        /// <summary>
        /// IsCorporate is a non-nullable bool, so it always holds true or false and defaults to
        /// false when unset. False is the value PersonalMail1's RequiredIf is given.
        /// </summary>
        [TranslatorRequired("account_type_text")]
        [TranslatorDisplay("account_type_text", true)]
        public bool IsCorporate { get; set; }
    }
}
