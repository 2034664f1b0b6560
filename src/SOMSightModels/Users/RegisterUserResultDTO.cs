/*
 * Wraps the ASP.NET Identity IdentityResult of a user registration.
 */
using System;
using Microsoft.AspNet.Identity;

namespace SOMSightModels.Users
{
    public class RegisterUserResultDTO
    {
        public IdentityResult RegisterResult { get; set; }
    }
}
