/*
 * Carries a new password and its confirmation for a reset, using the same length, pattern and
 * compare attributes as RegisterVM's password pair.
 */
using SOMSight.Utils.Extensions;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SOMSight.Models.Account
{
    public class ResetPasswordViewModel
    {
        [TranslatorRequired("password_text")]
        [TranslatorStringLength(100, "password_text", MinimumLength = 8)]
        [TranslatorPasswordRegularExpression(@"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d)(?=.*[$@$!%*?.#&])[A-Za-z\d$@$!%*?.#&]{8,}$", "password_text")]
        [DataType(DataType.Password)]
        [TranslatorDisplay("password_text", true)]
        public string Password { get; set; }

        [DataType(DataType.Password)]
        [TranslatorDisplay("confirm_password_text", true)]
        [TranslationCompare("Password", "password_text", "confirm_password_text")]
        public string ConfirmPassword { get; set; }


        /// <summary>
        /// Code and UserId carry no attributes, and UserId is a non-nullable Guid, so it holds
        /// Guid.Empty when unset.
        /// </summary>
        public string Code { get; set; }

        public Guid UserId { get; set; }
    }
}
