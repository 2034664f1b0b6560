/*
 * Binds the add-tenant form; MVC validation checks its annotations on binding. Name and
 * sub-domains are required, the contact email must be address-shaped, and a new tenant is active
 * by default.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models.Tenant
{
    /// <summary>
    /// AddTenantVM: the new tenant's form; TenantSubdomain is a '|'-separated list of sub-domains, the first is its own
    /// </summary>
    public class AddTenantVM
    {
        [Required]
        [Display(Name = "Name")]
        public string Name { get; set; }

        [Display(Name = "Description")]
        public string Description { get; set; }

        /// <summary>
        /// Each entry holds lower-case letters, digits or '-', with spaces allowed only around '|':
        /// 'main | alt-1' passes, while 'Main', 'a||b' and a trailing '|' fail.
        /// </summary>
        [Required]
        [RegularExpression(@"^[a-z0-9-]+(\s*\|\s*[a-z0-9-]+)*$", ErrorMessage = "Sub-domains: lower-case letters, digits and '-', separated by '|'")]
        [Display(Name = "Subdomain")]
        public string TenantSubdomain { get; set; }

        [Display(Name = "Active")]
        public bool Status { get; set; } = true;

        [Display(Name = "Contact Name")]
        public string TenantContactName { get; set; }

        [EmailAddress]
        [Display(Name = "Contact Email")]
        public string TenantContactEmail1 { get; set; }

        [Display(Name = "Contact Tel 1")]
        public string TenantContactTel1 { get; set; }

        [Display(Name = "Show Upgrade Option")]
        public bool ShowUpgradeOption { get; set; }
    }
}
