/*
 * Carries a batch of answers for one assessment summary, with its version, mode and type as plain
 * ints, and one detail per answered question giving the chosen option as text.
 */
using System;
using System.Collections.Generic;

namespace SOMSight.Models
{
    public class AssessmentQuestionAnswerViewModel
    {
        public bool IsFinal { get; set; }
        public Guid UserId { get; set; }
        public int AssessmentSummaryId { get; set; }
        public int AssessmentVersion { get; set; }
        public int AssessmentMode { get; set; }
        public int AssessmentTypeId { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until assigned. Each detail repeats IsFinal and
        /// UserId on its own, apart from the header's values.
        /// </summary>
        public IEnumerable<AssessmentQuestionAnswerDetailsViewModel> AnswerDetails { get; set; }
    }

    public class AssessmentQuestionAnswerDetailsViewModel
    {
        public bool IsFinal { get; set; }
        public Guid UserId { get; set; }
        public int AssessmentId { get; set; }
        public string SelectedOption { get; set; }
    }
}
