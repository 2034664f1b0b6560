using SOMSightModels.Shared;

namespace SOMSight.Utils.Helpers
{
    public static class AssessmentModeHelper
    {
        /// <summary>
        /// Returns the enum name, such as "Critical". Any value other than Normal or Critical gives
        /// an empty string.
        /// </summary>
        public static string GetModeName(int pAssessmentMode)
        {
            var strReturn = "";
            switch (pAssessmentMode)
            {
                case (int)SOMSightModels.Shared.AssessmentMode.Normal:
                    strReturn = AssessmentMode.Normal.ToString();
                    break;
                case (int)SOMSightModels.Shared.AssessmentMode.Critical:
                    strReturn = AssessmentMode.Critical.ToString();
                    break;
            }

            return strReturn;
        }
    }
}
