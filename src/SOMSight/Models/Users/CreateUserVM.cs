/*
 * Binds the create-user form: role choices for a dropdown and the chosen role id, a required email
 * and password, and an optional phone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using SOMSightModels.Email;

namespace SOMSight.Models.Users
{
    public class CreateUserVM
    {
        public IEnumerable<SelectListItem> UserRole { get; set; }

        [Required]
        [Display(Name = "User role*")]
        public string UserRoleId { get; set; }

        [Required]
        [EmailAddress]
        [Display(Name = "Email*")]
        public string Email { get; set; }

        /// <summary>
        /// Requires a lower-case letter, an upper-case letter, a digit and one listed symbol, using
        /// only those characters and at least 8 of them: 'Abcdef1!' passes, 'abcdef1!' fails.
        /// </summary>
        [Required]
        [RegularExpression(@"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d)(?=.*[$@$!%*?.#&])[A-Za-z\d$@$!%*?.#&]{8,}$",
            ErrorMessage = "Password must contain: Minimum 8 characters atleast 1 UpperCase Alphabet, 1 LowerCase Alphabet, 1 Number and 1 Special Character")]
        [DataType(DataType.Password)]
        [Display(Name = "Password*")]
        public string Password { get; set; }

        [Display(Name = "Phone")]
        public string Phone { get; set; }
    }
}
