/*
 * Assessment modes as numbers: 0 for Basic, 1 for Advanced.
 */
using System;

namespace SOMSightModels
{
    public enum AssessmentModes
    {
        Basic = 0,
        Advanced = 1
    }
}
