using System;
using Microsoft.AspNet.Identity;

namespace SOMSightModels.Users
{
    /// <summary>
    /// RegisterUserResultDTO
    /// </summary>
    public class RegisterUserResultDTO
    {
        public IdentityResult RegisterResult { get; set; }
    }
}
