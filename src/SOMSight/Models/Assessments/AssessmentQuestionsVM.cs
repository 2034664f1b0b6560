/*
 * Minimal question item: its id and its TranslatorAdministratorText value.
 */
using System;

namespace SOMSight.Models.Assessments
{
    public class AssessmentQuestionsVM
    {
        public int Id { get; set; }

        public string TranslatorAdministratorText { get; set; }
    }
}
