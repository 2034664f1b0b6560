using System;
using System.Collections.Generic;
using SOMSightModels.Utils;

namespace SOMSightServices.Utils
{
    /// <summary>
    /// ConfigUtility
    /// </summary>
    public class ConfigUtility : IConfigUtility
    {
        public List<string> GetConsultantEmailCCo()
        {
            throw new NotImplementedException();
        }

        public string GetAssignedConsultant()
        {
            throw new NotImplementedException();
        }

        public string GetConsultantEmail()
        {
            throw new NotImplementedException();
        }

        public string GetDefaultCrmOwnerId()
        {
            throw new NotImplementedException();
        }
    }
}
