/*
 * Carries the data for managing translatable texts: rows for the translator grid, create and edit
 * forms holding a default text plus per-language translations, and a summary of an import with its
 * counts and row-level special cases. The create form differs from the edit form by requiring
 * languagesJson and by an extra TranslationColumns entry typed like each translation.
 */
using SOMSightModels;
using SOMSight.Utils.Helpers;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace SOMSight.Models.Translator
{
    public class EspecialCaseTranslatorVM
    {
        /// <summary>
        /// Type, Descripcion and Row are free strings, so the row is kept as text rather than as a
        /// number.
        /// </summary>
        public string Type { get; set; }
        public string Descripcion { get; set; }
        public string Row { get; set; }
    }
    public class SummaryImportTranslatorVM
    {
        /// <summary>
        /// These are separate counters for the import outcome; especialCases is not initialised, so
        /// it is null until assigned.
        /// </summary>
        public int Successfully { get; set; }
        public int Alert { get; set; }
        public int Error { get; set; }

        public List<EspecialCaseTranslatorVM> especialCases { get; set; }
    }
    public class TranslatorGridVM
    {
        public IEnumerable<SelectListItem> ClassificationList { get; set; }
        public TranslatorVMDetail Columns { get; set; }
        public List<TranslatorVMDetail> Details { get; set; }
        public NSPageSettings PageSettings { get; set; }
    }

    public class TranslatorVMDetail
    {
        /// <summary>
        /// Both a Guid Id and an int IdSql are carried as separate fields, and neither is derived
        /// from the other here.
        /// </summary>
        public System.Guid Id { get; set; }

        [Display(Name = "Text Identifier")]
        public string TextIdentifier { get; set; }

        [Display(Name = "Default text")]
        public string DefaultText { get; set; }

        [Display(Name = "Description")]
        public string Description { get; set; }

        [Display(Name = "Classification")]
        public string Classification { get; set; }

        public int IdSql { get; set; }

        /// <summary>
        /// Rows use TraduccionsDTO, while the edit and create forms use TranslationXLanguage under
        /// the same property name.
        /// </summary>
        public List<TraduccionsDTO> Traduccions { get; set; }

    }

    public class TranslatorVM
    {
        public System.Guid Id { get; set; }

        /// <summary>
        /// A custom ErrorMessage replaces the default text, so the Display name is not inserted
        /// into this message.
        /// </summary>
        [Display(Name = "Text Identifier")]
        [Required(ErrorMessage = "The Text Identifier field is required")]
        public string TextIdentifier { get; set; }
        [Display(Name = "Default Text")]
        [Required(ErrorMessage = "The Default Text field is required")]
        public string DefaultText { get; set; }

        [Display(Name = "Description")]
        public string Description { get; set; }
        public string Classification { get; set; }

        public string languagesJson { get; set; }
        public int IdSql { get; set; }

        public List<TranslationXLanguage> Traduccions { get; set; }
        public IEnumerable<SelectListItem> ClassificationList { get; set; }


    }

    public class CreateTranslatorVM
    {
        public System.Guid Id { get; set; }

        [Display(Name = "Text Identifier")]
        [Required(ErrorMessage = "The Text Identifier field is required")]
        public string TextIdentifier { get; set; }
        [Display(Name = "Default Text")]
        [Required(ErrorMessage = "The Default Text field is required")]
        public string DefaultText { get; set; }

        [Display(Name = "Description")]
        public string Description { get; set; }
        public string Classification { get; set; }

        /// <summary>
        /// Required here but optional in TranslatorVM, so a create post with a null, empty or
        /// whitespace-only languagesJson fails validation.
        /// </summary>
        [Required(ErrorMessage = "The Languages field is required")]
        public string languagesJson { get; set; }
        public int IdSql { get; set; }

        /// <summary>
        /// A single entry of the translation type, separate from the Traduccions list.
        /// </summary>
        public TranslationXLanguage TranslationColumns { get; set; }
        public List<TranslationXLanguage> Traduccions { get; set; }
        public IEnumerable<SelectListItem> ClassificationList { get; set; }
    }



    public class TranslationXLanguage
    {
        [Display(Name = "Language")]
        [Required(ErrorMessage = "The Language Code field is required")]
        public string LanguageCode { get; set; }

        [Display(Name = "Translation")]
        [Required(ErrorMessage = "The Translation Test field is required")]
        public string TranslationText { get; set; }
    }

}
