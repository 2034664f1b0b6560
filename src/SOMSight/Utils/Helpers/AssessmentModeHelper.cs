using SOMSightModels.Shared;

namespace SOMSight.Utils.Helpers
{
    public static class AssessmentModeHelper
    {
        /// <summary>
        /// Returns the enum name, such as "Advanced". Any value other than Basic or Advanced gives
        /// an empty string.
        /// </summary>
        public static string GetModeName(int pAssessmentMode)
        {
            var strReturn = "";
            switch (pAssessmentMode)
            {
                case (int)SOMSightModels.Shared.AssessmentMode.Basic:
                    strReturn = AssessmentMode.Basic.ToString();
                    break;
                case (int)SOMSightModels.Shared.AssessmentMode.Advanced:
                    strReturn = AssessmentMode.Advanced.ToString();
                    break;
            }

            return strReturn;
        }
    }
}
