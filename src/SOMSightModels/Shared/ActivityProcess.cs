/*
 * Names two activity values, 1 and 6; no other value is named.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum ActivityProcess
    {
        Deactivated_User = 1,
        Assessment_Basic = 6
    }
}
