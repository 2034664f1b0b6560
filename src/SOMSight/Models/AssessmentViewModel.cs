/*
 * Drives the page where a user answers an assessment: the questions with their options and
 * choices, progress counts, and the summary, type, mode and version they belong to. It also
 * carries the display texts and icon, plus the current and previous controller names for moving
 * between pages.
 */
using System;
using System.Collections.Generic;
using SOMSightModels.Shared;

namespace SOMSight.Models
{
    public class AssessmentViewModel
    {
        public bool IsFinal { get; set; }

        public Guid UserId { get; set; }

        public IEnumerable<AssessmentQuestionsViewModel> AssessmentQuestions { get; set; }

        public int AnsweredQuestions { get; set; }

        public int AssessmentMode { get; set; }

        public int AssessmentSummaryId { get; set; }

        public int AssessmentTypeId { get; set; }

        public int AssessmentVersion { get; set; }

        public int TotalQuestion { get; set; }

        public string AssessmentMaturityLevelTranslatorTI { get; set; }

        public string AssessmentTypeTranslatorTI { get; set; }

        public string ControllerName { get; set; }

        public string IconName { get; set; }

        public string PreviousControllerName { get; set; }
    }
}
