/*
 * Carries login credentials, checked by translator attributes keyed by text identifiers and by the
 * standard DataType and StringLength attributes.
 */
using SOMSight.Utils.Extensions;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models
{
    public class LoginVM
    {
        /// <summary>
        ///     Email User
        /// </summary>
        [TranslatorRequired("email_text")]
        [TranslatorEmail(DataType.EmailAddress, "email_text")]
        public string Email { get; set; }

        /// <summary>
        ///     Password User
        /// </summary>
        [TranslatorRequired("password_text")]
        [DataType(DataType.Password)]
        [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 6)]
        public string Password { get; set; }
    }
}
