/*
 * Models for the translation classification grid. The filter adds a classification text to the
 * session-tenant default it inherits from GenericFilterVM. The grid holds a column template row,
 * the detail rows and page settings, and the last class is the row itself.
 */
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models
{
    public class FilterTranslationClassificationVM : GenericFilterVM
    {
        public string Classification { get; set; }
    }

    public class TranslationClassificationGridVM
    {
        public TranslationClassificationVM Columns { get; set; }
        public List<TranslationClassificationVM> Details { get; set; }
        public NSPageSettings PageSettings { get; set; }
    }

    public class TranslationClassificationVM
    {
        public int Id { get; set; }
        /// <summary>
        /// Validation fails when Classification is null, empty or whitespace, and it reports this
        /// fixed English message.
        /// </summary>
        [Required(ErrorMessage = "Classification is required")]
        public string Classification { get; set; }

        public bool Status { get; set; }
    }
}
