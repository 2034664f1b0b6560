using System;

namespace SOMSightModels.CRM
{
    /// <summary>
    /// CRMSOMSightStatusCode
    /// </summary>
    public enum CRMSOMSightStatusCode
    {
        NewlyCreatedUserEmailPending = 1
    }
}
