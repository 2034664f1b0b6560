using System;
using System.Collections.Generic;

namespace SOMSightModels.Utils
{
    /// <summary>
    /// IConfigUtility
    /// </summary>
    public interface IConfigUtility
    {
        List<string> GetConsultantEmailCCo();

        string GetAssignedConsultant();

        string GetConsultantEmail();

        string GetDefaultCrmOwnerId();
    }
}
