/*
 * Assessment modes Basic 0, Advanced 1, NotAssessed 2; zero is the default.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum AssessmentMode
    {
        Basic = 0,
        Advanced = 1,
        NotAssessed = 2
    }
}
