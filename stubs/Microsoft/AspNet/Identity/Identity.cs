// Stand-in for Microsoft.AspNet.Identity.Core: user/role and store interfaces, IdentityResult, PasswordHasher.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public interface IUser<out TKey> { TKey Id { get; } string UserName { get; set; } }

    public interface IRole<out TKey> { TKey Id { get; } string Name { get; set; } }

    /// <summary>
    /// Unlike the library's IUserStore, this one does not extend IDisposable, so stores here need
    /// no Dispose method.
    /// </summary>
    public interface IUserStore<TUser, in TKey> where TUser : class, IUser<TKey>
    {
        Task CreateAsync(TUser user);
        Task UpdateAsync(TUser user);
        Task DeleteAsync(TUser user);
        Task<TUser> FindByIdAsync(TKey userId);
        Task<TUser> FindByNameAsync(string userName);
    }

    public interface IUserPasswordStore<TUser, in TKey> : IUserStore<TUser, TKey> where TUser : class, IUser<TKey>
    {
        Task SetPasswordHashAsync(TUser user, string passwordHash);
        Task<string> GetPasswordHashAsync(TUser user);
    }

    public interface IUserRoleStore<TUser, in TKey> : IUserStore<TUser, TKey> where TUser : class, IUser<TKey>
    {
        Task AddToRoleAsync(TUser user, string roleName);
        Task RemoveFromRoleAsync(TUser user, string roleName);
        Task<IList<string>> GetRolesAsync(TUser user);
        Task<bool> IsInRoleAsync(TUser user, string roleName);
    }

    public interface IUserEmailStore<TUser, in TKey> : IUserStore<TUser, TKey> where TUser : class, IUser<TKey>
    {
        /// <summary>
        /// Only FindByEmailAsync is declared; the library's IUserEmailStore also gets and sets the
        /// email and its confirmed flag.
        /// </summary>
        Task<TUser> FindByEmailAsync(string email);
    }

    public interface IRoleStore<TRole, in TKey> where TRole : IRole<TKey>
    {
        Task CreateAsync(TRole role);
        Task UpdateAsync(TRole role);
        Task DeleteAsync(TRole role);
        Task<TRole> FindByIdAsync(TKey roleId);
        Task<TRole> FindByNameAsync(string roleName);
    }

    /// <summary>Issues and checks single-purpose tokens (password reset).</summary>
    public interface IUserTokenProvider<TUser, TKey> where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
    {
        /// <summary>
        /// The library's IUserTokenProvider also declares NotifyAsync and
        /// IsValidProviderForUserAsync; this one has only generate and validate.
        /// </summary>
        Task<string> GenerateAsync(string purpose, UserManager<TUser, TKey> manager, TUser user);
        Task<bool> ValidateAsync(string purpose, string token, UserManager<TUser, TKey> manager, TUser user);
    }

    public static class DefaultAuthenticationTypes
    {
        public const string ApplicationCookie = "ApplicationCookie";
    }

    public class IdentityResult
    {
        static readonly IdentityResult success = new IdentityResult(true);

        public IdentityResult(params string[] errors)
        {
            Errors = errors != null && errors.Length > 0 ? errors : new[] { "An unknown failure has occurred." };
        }

        IdentityResult(bool succeeded) { Succeeded = succeeded; Errors = new string[0]; }

        public bool Succeeded { get; private set; }
        public IEnumerable<string> Errors { get; private set; }
        public static IdentityResult Success => success;
        public static IdentityResult Failed(params string[] errors) => new IdentityResult(errors);
    }

    /// <summary>
    /// There is no SuccessRehashNeeded member as in the library, so a caller is never asked to
    /// rehash a password.
    /// </summary>
    public enum PasswordVerificationResult { Failed, Success }

    public interface IPasswordHasher
    {
        string HashPassword(string password);
        PasswordVerificationResult VerifyHashedPassword(string hashedPassword, string providedPassword);
    }

    /// <summary>PBKDF2 (HMAC-SHA1, 1000 rounds) in ASP.NET Identity's format: base64(0x00 | salt[16] | key[32]).</summary>
    public class PasswordHasher : IPasswordHasher
    {
        public virtual string HashPassword(string password)
        {
            if (password == null) throw new ArgumentNullException(nameof(password));
            var b = new byte[49];
            using (var kdf = new Rfc2898DeriveBytes(password, 16, 1000))
            {
                Buffer.BlockCopy(kdf.Salt, 0, b, 1, 16);
                Buffer.BlockCopy(kdf.GetBytes(32), 0, b, 17, 32);
            }
            return Convert.ToBase64String(b);
        }

        public virtual PasswordVerificationResult VerifyHashedPassword(string hashedPassword, string providedPassword)
        {
            if (hashedPassword == null || providedPassword == null) return PasswordVerificationResult.Failed;
            byte[] b;
            try { b = Convert.FromBase64String(hashedPassword); }
            catch (FormatException) { return PasswordVerificationResult.Failed; }
            if (b.Length != 49 || b[0] != 0) return PasswordVerificationResult.Failed;
            var salt = new byte[16];
            Buffer.BlockCopy(b, 1, salt, 0, 16);
            byte[] key;
            using (var kdf = new Rfc2898DeriveBytes(providedPassword, salt, 1000)) key = kdf.GetBytes(32);
            int diff = 0;
            for (int i = 0; i < 32; i++) diff |= key[i] ^ b[17 + i];
            return diff == 0 ? PasswordVerificationResult.Success : PasswordVerificationResult.Failed;
        }
    }
}
