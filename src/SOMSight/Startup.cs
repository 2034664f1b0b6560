using Microsoft.Owin.Security.DataProtection;

namespace SOMSight
{
    /// <summary>
    /// Start of the sign-in plumbing: the data protection provider behind the reset tokens
    /// </summary>
    public class Startup
    {
        public static IDataProtectionProvider DataProtectionProvider { get; set; }

        /// <summary>
        /// Called once from Application_Start
        /// </summary>
        public static void Configuration()
        {
            DataProtectionProvider = new DpapiDataProtectionProvider("SOMSight");
        }
    }
}
