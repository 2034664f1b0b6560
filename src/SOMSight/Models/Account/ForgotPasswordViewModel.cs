/*
 * Carries the single email address for a forgot-password request, marked required and
 * email-formatted.
 */
using SOMSight.Utils.Extensions;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models.Account
{
    public class ForgotPasswordViewModel
    {
        [TranslatorRequired("email_text")]
        [TranslatorEmail(DataType.EmailAddress, "email_text")]
        [Display(Name = "Email")]
        public string Email { get; set; }
    }
}
