/*
 * Carries the sign-up form: company and contact details, a password with confirmation, device and
 * employee counts, location, job title, optional social links and personal emails, and the account
 * type. Labels and rules come from the same text-keyed attributes as EditProfileVM, with a
 * password pair added. Two attributes name other properties by string: PasswordConfirm's compare
 * attribute names "Password", and PersonalMail1's RequiredIf names "IsCorporate". SOMSightPlanId,
 * PaymentTimeCycle and PlanRange carry no attributes.
 */
using System.Web.Mvc;
using SOMSight.Utils.Extensions;
using System.ComponentModel.DataAnnotations;
using SOMSightModels.Shared;

namespace SOMSight.Models.Account
{
    public class RegisterVM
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
        /// Unlike EditProfileVM, Email here is required and carries an email-format attribute.
        /// </summary>
        [TranslatorRequired("company_email_text")]
        [TranslatorEmail(DataType.EmailAddress, "company_email_text")]
        [TranslatorDisplay("company_email_text", true)]
        public string Email { get; set; }
        /// <summary>
        /// Industry and Country are plain strings with no attributes. The country field with
        /// attributes is CountryId.
        /// </summary>
        public string Industry { get; set; }
        public string Country { get; set; }


        [TranslatorPhone(DataType.PhoneNumber, "phone_text")]
        [TranslatorRequired("phone_text")]
        [TranslatorDisplay("phone_text", true)]
        [TranslatorStringLength(50, "phone_text", MinimumLength = 6)]
        public string Phone { get; set; }


        /// <summary>
        /// The pattern requires at least one lowercase letter, one uppercase letter, one digit and
        /// one of the symbols $ @ ! % * ? . # &amp;. It allows only letters, digits and those
        /// symbols, with 8 or more characters. "Passw0rd!" matches, "password1!" fails because it
        /// has no uppercase letter, and "Pass w0rd!" fails because of the space. The length
        /// attribute caps the value at 100 characters.
        /// </summary>
        [TranslatorRequired("password_text")]
        [TranslatorStringLength(100, "password_text", MinimumLength = 8)]
        [TranslatorPasswordRegularExpression(@"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d)(?=.*[$@$!%*?.#&])[A-Za-z\d$@$!%*?.#&]{8,}$", "password_text")]
        [DataType(DataType.Password)]
        [TranslatorDisplay("password_text", true)]
        public string Password { get; set; }

        /// <summary>
        /// PasswordConfirm has no required attribute of its own. TranslationCompare names
        /// "Password" as a string, so renaming Password means updating that string too.
        /// </summary>
        [DataType(DataType.Password)]
        [TranslatorDisplay("confirm_password_text", true)] 
        [TranslationCompare("Password", "password_text", "confirm_password_text")]
        public string PasswordConfirm { get; set; }


        /// <summary>
        /// NumberOfDevices is int? here, so an empty input stays null rather than becoming 0 as it
        /// would with EditProfileVM's non-nullable int.
        /// </summary>
        [TranslatorRequired("number_of_devices_text")]
        [TranslatorDisplay("number_of_devices_text", true)]
        [TranslationRange(1, 100000, "number_of_devices_text")]
        public int? NumberOfDevices { get; set; }


        [TranslatorRequired("number_of_employees_text")]
        [TranslatorDisplay("number_of_employees_text", true)]
        [TranslationRange(1, 100000, "number_of_employees_text")]
        public int? NumberOfEmployees { get; set; }

        /// <summary>
        /// SOMSightPlanId, PaymentTimeCycle and PlanRange are all nullable and carry no attributes,
        /// so each may be left null.
        /// </summary>
        public int? SOMSightPlanId { get; set; }

        public PaymentTimeCycle? PaymentTimeCycle { get; set; }

        public int? PlanRange { get; set; }

        /// <summary>
        /// CountryId is required here, unlike in EditProfileVM, while StateId and City remain
        /// optional.
        /// </summary>
        [TranslatorRequired("country_text")]
        [TranslatorDisplay("country_text", true)]
        public int? CountryId { get; set; }

        /// <summary>
        /// CountryList and StatesList hold the dropdown options and carry no attributes.
        /// </summary>
        public SelectList CountryList { get; set; }

        [TranslatorDisplay("state_text", false)]
        public int? StateId { get; set; }

        public SelectList StatesList { get; set; }

        [TranslatorDisplay("city_text", false)]
        public string City { get; set; }


        [TranslatorRequired("job_title_text")]
        [TranslatorStringLength(100, "job_title_text", MinimumLength = 3)]
        [TranslatorDisplay("job_title_text", true)]
        public string JobPosition { get; set; }


        /// <summary>
        /// The social links follow the same optional 3 to 300 character and URL rules as in
        /// EditProfileVM.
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
        /// RequiredIf links PersonalMail1 to IsCorporate through the string "IsCorporate" and the
        /// value false, so renaming that property requires updating this string.
        /// </summary>
        [TranslatorStringLength(100, "PersonalMail1_title_text", MinimumLength = 3)]
        [TranslatorDisplay("PersonalMail1_title_text", false)]
        [RequiredIf("IsCorporate", false,"PersonalMail1_title_text")]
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
        /// IsCorporate is a non-nullable bool and defaults to false when unset, which is the value
        /// PersonalMail1's RequiredIf is given.
        /// </summary>
        [TranslatorRequired("account_type_text")]
        [TranslatorDisplay("account_type_text",true)]
        public bool IsCorporate { get; set; }
    }
}
