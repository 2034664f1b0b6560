/*
 * One company row for the admin grid: id, company and contact names, email, tenant name, an
 * assessments count and a Total count.
 */
using System;
using SOMSight.Models.Assessments;

namespace SOMSight.Models.Company
{
    public class AssessmentGridVM
    {
        public int Total { get; set; }
        public Guid Id { get; set; }
        public string CompanyName { get; set; }
        public string ContactName { get; set; }
        public string Email { get; set; }
        public string TenantName { get; set; }
        public int Assessments { get; set; }
    }
}
