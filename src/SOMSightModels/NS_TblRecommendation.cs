/*
 * A row with creation and optional update audit fields, assessment type, mode, maturity level,
 * DisplayOrder and TextTranslationsTI.
 */
using System;
using SOMSightModels.Shared;

namespace SOMSightModels
{
    public class NS_TblRecommendation
    {
        public DateTime CreatedDate { get; set; }

        public DateTime? UpdatedDate { get; set; }

        public Guid CreatedById { get; set; }

        public Guid? UpdatedById { get; set; }

        /// <summary>
        /// Stored as a plain int; the AssessmentMode enum numbers Basic 0, Advanced 1, NotAssessed
        /// 2.
        /// </summary>
        public int AssessmentMode { get; set; }

        public int AssessmentTypeId { get; set; }

        public int Id { get; set; }

        public int MaturityLevelId { get; set; }

        public int DisplayOrder { get; set; }

        public string TextTranslationsTI { get; set; }
    }
}
