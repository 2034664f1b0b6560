/*
 * Pairs one set of recommendations with the page number it is shown on.
 */
using System;
using SOMSightModels.DTOs;

namespace SOMSight.Models.Assessments
{
    public class AssessmentRecommendationPage
    {
        public AssessmentRecommendationsDTO Recomendations { get; set; }

        public int PageNumber { get; set; }
    }
}
