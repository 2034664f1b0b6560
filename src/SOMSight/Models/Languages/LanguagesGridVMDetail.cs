/*
 * One language row: its id, its CodeLanguage, its Language name and a boolean Status.
 */
using System;

namespace SOMSight.Models.Languages
{
    public class LanguagesGridVMDetail
    {
        public Guid Id { get; set; }

        public string CodeLanguage { get; set; }

        public string Language { get; set; }

        public bool Status { get; set; }
    }
}
