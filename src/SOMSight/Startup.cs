using System;
using Microsoft.Owin.Security.DataProtection;

namespace SOMSight
{
    /// <summary>
    /// Startup
    /// </summary>
    public class Startup
    {
        public static IDataProtectionProvider DataProtectionProvider { get; set; }
    }
}
