/*
 * Reads consultant and CRM owner settings from appSettings on every call, with nothing cached.
 * GetConsultantEmailCCo turns a comma-separated value into a list and falls back to an empty
 * string, so a missing key gives an empty list. The other getters return the raw value, which is
 * null when the key is absent.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using SOMSightModels.Utils;

namespace SOMSightServices.Utils
{
    /// <summary>
    /// The consultants' addresses and the CRM owner, from appSettings
    /// </summary>
    public class ConfigUtility : IConfigUtility
    {
        public List<string> GetConsultantEmailCCo()
        {
            // Example: "a, ,b " splits into "a", " " and "b ", which trim to "a", "" and "b"; the
            // empty entry is dropped, leaving ["a", "b"].
            return (ConfigurationManager.AppSettings["ConsultantEmailCCo"] ?? string.Empty).Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
        }

        public string GetAssignedConsultant()
        {
            return ConfigurationManager.AppSettings["AssignedConsultant"];
        }

        public string GetConsultantEmail()
        {
            return ConfigurationManager.AppSettings["ConsultantEmail"];
        }

        public string GetDefaultCrmOwnerId()
        {
            return ConfigurationManager.AppSettings["DefaultCrmOwnerId"];
        }
    }
}
