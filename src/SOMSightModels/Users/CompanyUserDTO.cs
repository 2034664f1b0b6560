using System;

namespace SOMSightModels.Users
{
    /// <summary>
    /// CompanyUserDTO: a company user with the number of its finished assessments; the list's last row carries
    /// only Total, the number of companies the filter finds
    /// </summary>
    public class CompanyUserDTO
    {
        public Guid Id { get; set; }
        public string CompanyName { get; set; }
        public string ContactName { get; set; }
        public string Email { get; set; }
        public string TenantName { get; set; }
        public int Assessments { get; set; }
        public int Total { get; set; }
    }
}
