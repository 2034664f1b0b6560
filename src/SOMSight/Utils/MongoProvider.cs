/*
 * Reads the "MongoConnection" entry from the application's appSettings and returns it as the
 * connection string for callers of the IMongoProvider interface.
 */
using ISOMSightRepositories.Utils;
using System.Configuration;
using System.Web;

namespace SOMSight.Utils
{
    /// <summary>
	///  Helper class to make connections
	/// </summary>
    public class MongoProvider : IMongoProvider
    {
        #region Const

        private const string MONGOCONNECTION = "MongoConnection";

        #endregion

        public string GetMongoConnection()
        {
            return ConfigurationManager.AppSettings[MONGOCONNECTION].ToString();
        }
    }
}
