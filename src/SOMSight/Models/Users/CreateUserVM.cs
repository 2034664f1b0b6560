using System;
using System.Collections.Generic;
using System.Web.Mvc;
using SOMSightModels.Email;

namespace SOMSight.Models.Users
{
    public class CreateUserVM
    {
        public IEnumerable<SelectListItem> UserRole { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        public string Phone { get; set; }
    }
}
