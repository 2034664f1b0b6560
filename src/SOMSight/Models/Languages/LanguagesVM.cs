/*
 * Defines the form models for creating and editing a language; both carry the same three required
 * fields and differ only in the type of Id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SOMSight.Models.Languages
{
    public class CreateLanguageVM
    {
        public Guid Id { get; set; }

        [Required]
        [Display(Name = "Language Code*")]
        public string CodeLanguage { get; set; }

        [Required]
        [Display(Name = "Language*")]
        public string Language { get; set; }

        [Required]
        [Display(Name = "Status*")]
        public bool Status { get; set; }
    }

    public class EditLanguageVM
    {
        /// <summary>
        /// Id is a string here but a Guid in CreateLanguageVM, so code that matches the two needs a
        /// conversion.
        /// </summary>
        public string Id { get; set; }

        [Required]
        [Display(Name = "Code Language*")]
        public string CodeLanguage { get; set; }

        [Required]
        [Display(Name = "Language*")]
        public string Language { get; set; }

        [Required]
        [Display(Name = "Status*")]
        public bool Status { get; set; }
    }
}
