/*
 * SOMSight status codes for the CRM; only value 1 is defined.
 */
using System;

namespace SOMSightModels.CRM
{
    public enum CRMSOMSightStatusCode
    {
        NewlyCreatedUserEmailPending = 1
    }
}
