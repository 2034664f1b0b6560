using System;

namespace SOMSightModels
{
    /// <summary>
    /// AssessmentModes
    /// </summary>
    public enum AssessmentModes
    {
        Basic = 0,
        Advanced = 1
    }
}
