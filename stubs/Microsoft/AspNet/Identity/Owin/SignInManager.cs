// Stand-in for Microsoft.AspNet.Identity.Owin: SignInManager, SignInStatus, DataProtectorTokenProvider.
using System;
using System.Globalization;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.DataProtection;

namespace Microsoft.AspNet.Identity.Owin
{
    public enum SignInStatus { Success, LockedOut, RequiresVerification, Failure }

    public class SignInManager<TUser, TKey> where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
    {
        public SignInManager(UserManager<TUser, TKey> userManager, IAuthenticationManager authenticationManager)
        {
            UserManager = userManager ?? throw new ArgumentNullException(nameof(userManager));
            AuthenticationManager = authenticationManager ?? throw new ArgumentNullException(nameof(authenticationManager));
        }

        public string AuthenticationType { get; set; } = DefaultAuthenticationTypes.ApplicationCookie;
        public UserManager<TUser, TKey> UserManager { get; set; }
        public IAuthenticationManager AuthenticationManager { get; set; }

        public virtual Task<ClaimsIdentity> CreateUserIdentityAsync(TUser user) => UserManager.CreateIdentityAsync(user, AuthenticationType);

        public virtual async Task SignInAsync(TUser user, bool isPersistent, bool rememberBrowser)
        {
            // rememberBrowser is ignored here. When it is true, the library's version also signs
            // in a two-factor remember-browser identity, and it first signs out the external and
            // two-factor cookies.
            var identity = await CreateUserIdentityAsync(user);
            AuthenticationManager.SignIn(new AuthenticationProperties { IsPersistent = isPersistent }, identity);
        }

        /// <summary>No lockout store here: returns Success or Failure only.</summary>
        public virtual async Task<SignInStatus> PasswordSignInAsync(string userName, string password, bool isPersistent, bool shouldLockout)
        {
            var user = await UserManager.FindByNameAsync(userName);
            if (user == null || !await UserManager.CheckPasswordAsync(user, password)) return SignInStatus.Failure;
            await SignInAsync(user, isPersistent, false);
            return SignInStatus.Success;
        }
    }

    /// <summary>Tokens protected by an IDataProtector, bound to user, purpose and current password.</summary>
    public class DataProtectorTokenProvider<TUser, TKey> : IUserTokenProvider<TUser, TKey>
        where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
    {
        public DataProtectorTokenProvider(IDataProtector protector)
        {
            Protector = protector ?? throw new ArgumentNullException(nameof(protector));
        }

        public IDataProtector Protector { get; private set; }
        public TimeSpan TokenLifespan { get; set; } = TimeSpan.FromDays(1);

        public async Task<string> GenerateAsync(string purpose, UserManager<TUser, TKey> manager, TUser user)
        {
            // The last field is UserManager's stamp, which in this stub is the stored password
            // hash, whereas the library binds tokens to the user's security stamp.
            var text = string.Join("\n", DateTime.UtcNow.Ticks, Key(user), purpose, await manager.StampAsync(user));
            return Convert.ToBase64String(Protector.Protect(Encoding.UTF8.GetBytes(text)));
        }

        public async Task<bool> ValidateAsync(string purpose, string token, UserManager<TUser, TKey> manager, TUser user)
        {
            string[] p;
            try { p = Encoding.UTF8.GetString(Protector.Unprotect(Convert.FromBase64String(token))).Split('\n'); }
            catch (Exception) { return false; } // malformed or tampered token
            return p.Length == 4 && long.TryParse(p[0], out var ticks)
                && new DateTime(ticks, DateTimeKind.Utc) + TokenLifespan >= DateTime.UtcNow
                && p[1] == Key(user) && p[2] == purpose && p[3] == await manager.StampAsync(user);
        }

        static string Key(TUser user) => Convert.ToString(user.Id, CultureInfo.InvariantCulture);
    }
}
