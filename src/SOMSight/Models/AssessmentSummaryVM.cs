/*
 * Feeds an assessment summary view: in-progress and PDF download flags, start date, version,
 * overall maturity level and the list of versions.
 */
using System;
using System.Collections.Generic;

namespace SOMSight.Models
{
    public class AssessmentSummaryVM
    {
        public bool DownloadPDF { get; set; }

        public bool IsInProgress { get; set; }

        public DateTime? ResponseStartDate { get; set; }

        public int AssessmentVersion { get; set; }

        public string GlobalMaturityLevelTranslatorTI { get; set; }

        public List<AssessmentSummaryVersionVM> AssessmentVersionsList { get; set; }
    }
}
