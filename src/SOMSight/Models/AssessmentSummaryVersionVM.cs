/*
 * Flat view-model for one assessment version. It holds type, version and mode numbers, a
 * recommendations route and flag, progress, PDF and industry flags, response dates kept as
 * strings, and a related basic version number.
 */
namespace SOMSight.Models
{
    public class AssessmentSummaryVersionVM
    {
        public int AssessmentTypeId { get; set; }
        public int AssessmentVersion { get; set; }
        public int AssessmentMode { get; set; }

        public bool HasAdvancedRecommendations { get; set; }
        public string RecommendationsRoute { get; set; }

        public bool IsInProgress { get; set; }

        public bool DownloadPDF { get; set; }

        public bool IsIndustryInsights { get; set; }

        public string ResponseStartDate { get; set; }

        public string ResponseEndDate { get; set; }

        public int RelatedBasicVersion { get; set; }
    }
}
