/*
 * Constraint kinds Available 0, Allowed 1, NonAllowed 2; the default is Available.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum ModularityConstraintTypes
    {
        Available = 0,
        Allowed = 1,
        NonAllowed = 2
    }
}
