using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// AssessmentMode
    /// </summary>
    public enum AssessmentMode
    {
        Basic = 0,
        Advanced = 1,
        NotAssessed = 2
    }
}
