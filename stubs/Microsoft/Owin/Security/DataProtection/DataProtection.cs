// Stand-in for Microsoft.Owin.Security.DataProtection: protection through System.Web.Security.MachineKey.
using System;
using System.Linq;
using System.Web.Security;

namespace Microsoft.Owin.Security.DataProtection
{
    public interface IDataProtector
    {
        byte[] Protect(byte[] userData);
        byte[] Unprotect(byte[] protectedData);
    }

    public interface IDataProtectionProvider
    {
        IDataProtector Create(params string[] purposes);
    }

    /// <summary>Encrypts and signs with the application's machine key (set one in Web.config so tokens survive restarts).</summary>
    public class DpapiDataProtectionProvider : IDataProtectionProvider
    {
        readonly string appName;

        public DpapiDataProtectionProvider(string appName = "ASP.NET") { this.appName = appName; }

        /// <summary>
        /// Unlike the library's provider, which protects with Windows DPAPI, this one uses the
        /// machine key, with appName as the first purpose.
        /// </summary>
        public IDataProtector Create(params string[] purposes) =>
            new MachineKeyProtector(new[] { appName }.Concat(purposes ?? new string[0]).Where(p => !string.IsNullOrWhiteSpace(p)).ToArray());

        sealed class MachineKeyProtector : IDataProtector
        {
            readonly string[] purposes;
            public MachineKeyProtector(string[] purposes) { this.purposes = purposes; }
            public byte[] Protect(byte[] userData) => MachineKey.Protect(userData, purposes);
            public byte[] Unprotect(byte[] protectedData) => MachineKey.Unprotect(protectedData, purposes);
        }
    }
}
