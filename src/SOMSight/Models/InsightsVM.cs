/*
 * Defines a company grid filter with a single company-or-e-mail text field and a filtered flag,
 * and a message pairing a status string with its text.
 */
using SOMSight.Utils.Helpers;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models
{
    /// <summary>
    /// Also fills SelectedTenantId from session through GenericFilterVM.
    /// </summary>
    public class FilterCompanyGridVM : GenericFilterVM
    {
        [Display(Name = "Company/E-mail")]
        public string NameOrEmail { get; set; }
        public bool Filtered { get; set; }
    }

    

    public class GenericMessageVM
    {
        /// <summary>
        /// Status is free text, and this class enforces no set of allowed values.
        /// </summary>
        public string Status { get; set; }
        public string MessageText { get; set; }
    }
}
