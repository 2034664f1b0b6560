/*
 * Reads the connection string named "MyCRMServer" from the application configuration and returns
 * it to callers through the ICRMProvider interface.
 */
using SOMSightServices.Utils;
using System.Configuration;

namespace SOMSight.Utils
{
    /// <summary>
	///  Helper class to make connections
	/// </summary>
    public class CRMProvider : ICRMProvider
    {
        #region Const

        private const string CRM_ConnectionStrings = "MyCRMServer";

        #endregion

        public string GetCRMconnectionStrings()
        {
            return ConfigurationManager.ConnectionStrings[CRM_ConnectionStrings].ToString();
        }
    }
}
