using System;
using Microsoft.AspNet.Identity;

namespace SOMSightModels.Users
{
    /// <summary>
    /// A role (NS_TblRole)
    /// </summary>
    public class Role : IRole<Guid>
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
