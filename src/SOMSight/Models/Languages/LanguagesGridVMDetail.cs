using System;

namespace SOMSight.Models.Languages
{
    /// <summary>
    /// LanguagesGridVMDetail
    /// </summary>
    public class LanguagesGridVMDetail
    {
        public Guid Id { get; set; }

        public string CodeLanguage { get; set; }

        public string Language { get; set; }

        public bool Status { get; set; }
    }
}
