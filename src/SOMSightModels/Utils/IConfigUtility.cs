/*
 * Configuration accessors: consultant email, a CCo email list, the assigned consultant and the
 * default CRM owner id.
 */
using System;
using System.Collections.Generic;

namespace SOMSightModels.Utils
{
    public interface IConfigUtility
    {
        List<string> GetConsultantEmailCCo();

        string GetAssignedConsultant();

        string GetConsultantEmail();

        string GetDefaultCrmOwnerId();
    }
}
