// Stand-in for Microsoft.AspNet.Identity.UserManager: users, passwords, roles and reset tokens over the project's store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public class UserManager<TUser, TKey> where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
    {
        const string ResetPurpose = "ResetPassword";

        public UserManager(IUserStore<TUser, TKey> store)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            PasswordHasher = new PasswordHasher();
        }

        protected internal IUserStore<TUser, TKey> Store { get; set; }
        public IPasswordHasher PasswordHasher { get; set; }
        public IUserTokenProvider<TUser, TKey> UserTokenProvider { get; set; }

        public virtual async Task<IdentityResult> CreateAsync(TUser user)
        {
            var result = await ValidateAsync(user);
            if (result.Succeeded) await Store.CreateAsync(user);
            return result;
        }

        public virtual async Task<IdentityResult> CreateAsync(TUser user, string password)
        {
            // The password is hashed without any check. The library's default password validator
            // rejects passwords under six characters before hashing.
            await Need<IUserPasswordStore<TUser, TKey>>().SetPasswordHashAsync(user, PasswordHasher.HashPassword(password));
            return await CreateAsync(user);
        }

        public virtual async Task<IdentityResult> UpdateAsync(TUser user)
        {
            var result = await ValidateAsync(user);
            if (result.Succeeded) await Store.UpdateAsync(user);
            return result;
        }

        public virtual async Task<IdentityResult> DeleteAsync(TUser user)
        {
            await Store.DeleteAsync(user);
            return IdentityResult.Success;
        }

        public virtual Task<TUser> FindByIdAsync(TKey userId) => Store.FindByIdAsync(userId);
        public virtual Task<TUser> FindByNameAsync(string userName) => Store.FindByNameAsync(userName);
        public virtual Task<TUser> FindByEmailAsync(string email) => Need<IUserEmailStore<TUser, TKey>>().FindByEmailAsync(email);

        public virtual async Task<bool> CheckPasswordAsync(TUser user, string password)
        {
            if (user == null) return false;
            var hash = await Need<IUserPasswordStore<TUser, TKey>>().GetPasswordHashAsync(user);
            return PasswordHasher.VerifyHashedPassword(hash, password) != PasswordVerificationResult.Failed;
        }

        public virtual async Task<IdentityResult> ChangePasswordAsync(TKey userId, string currentPassword, string newPassword)
        {
            var user = await Find(userId);
            if (!await CheckPasswordAsync(user, currentPassword)) return IdentityResult.Failed("Incorrect password.");
            return await SetPasswordAsync(user, newPassword);
        }

        public virtual async Task<string> GeneratePasswordResetTokenAsync(TKey userId)
        {
            if (UserTokenProvider == null) throw new NotSupportedException("No IUserTokenProvider is registered.");
            return await UserTokenProvider.GenerateAsync(ResetPurpose, this, await Find(userId));
        }

        public virtual async Task<IdentityResult> ResetPasswordAsync(TKey userId, string token, string newPassword)
        {
            var user = await Find(userId);
            if (UserTokenProvider == null || !await UserTokenProvider.ValidateAsync(ResetPurpose, token, this, user))
                return IdentityResult.Failed("Invalid token.");
            return await SetPasswordAsync(user, newPassword);
        }

        public virtual async Task<IdentityResult> AddToRoleAsync(TKey userId, string role)
        {
            var store = Need<IUserRoleStore<TUser, TKey>>();
            var user = await Find(userId);
            if (await store.IsInRoleAsync(user, role)) return IdentityResult.Failed("User already in role.");
            await store.AddToRoleAsync(user, role);
            return await UpdateAsync(user);
        }

        public virtual async Task<IdentityResult> RemoveFromRoleAsync(TKey userId, string role)
        {
            var store = Need<IUserRoleStore<TUser, TKey>>();
            var user = await Find(userId);
            if (!await store.IsInRoleAsync(user, role)) return IdentityResult.Failed("User is not in role.");
            await store.RemoveFromRoleAsync(user, role);
            return await UpdateAsync(user);
        }

        public virtual async Task<IList<string>> GetRolesAsync(TKey userId) => await Need<IUserRoleStore<TUser, TKey>>().GetRolesAsync(await Find(userId));

        public virtual async Task<bool> IsInRoleAsync(TKey userId, string role) => await Need<IUserRoleStore<TUser, TKey>>().IsInRoleAsync(await Find(userId), role);

        /// <summary>Name, NameIdentifier and (when the store keeps roles) Role claims.</summary>
        public virtual async Task<ClaimsIdentity> CreateIdentityAsync(TUser user, string authenticationType)
        {
            // The library's claims factory also adds an identity-provider claim and, when the
            // store supports them, a security-stamp claim and the user's stored claims; none of
            // these appear here.
            if (user == null) throw new ArgumentNullException(nameof(user));
            var id = new ClaimsIdentity(authenticationType, ClaimTypes.Name, ClaimTypes.Role);
            id.AddClaim(new Claim(ClaimTypes.NameIdentifier, Convert.ToString(user.Id, CultureInfo.InvariantCulture)));
            id.AddClaim(new Claim(ClaimTypes.Name, user.UserName));
            if (Store is IUserRoleStore<TUser, TKey> roles)
                foreach (var role in await roles.GetRolesAsync(user)) id.AddClaim(new Claim(ClaimTypes.Role, role));
            return id;
        }

        /// <summary>Changes whenever the password does, so reset tokens stop working once used.</summary>
        internal async Task<string> StampAsync(TUser user) =>
            Store is IUserPasswordStore<TUser, TKey> s ? await s.GetPasswordHashAsync(user) ?? "" : "";

        /// <summary>
        /// Change and reset both come through here with no password validation and no security
        /// stamp update, although the library does both before saving.
        /// </summary>
        async Task<IdentityResult> SetPasswordAsync(TUser user, string password)
        {
            await Need<IUserPasswordStore<TUser, TKey>>().SetPasswordHashAsync(user, PasswordHasher.HashPassword(password));
            return await UpdateAsync(user);
        }

        /// <summary>
        /// Only a non-blank, unused user name is required; the library's default UserValidator also
        /// restricts which characters a name may contain.
        /// </summary>
        async Task<IdentityResult> ValidateAsync(TUser user)
        {
            if (user == null) throw new ArgumentNullException(nameof(user));
            if (string.IsNullOrWhiteSpace(user.UserName)) return IdentityResult.Failed("Name cannot be null or empty.");
            var other = await Store.FindByNameAsync(user.UserName);
            return other != null && !other.Id.Equals(user.Id)
                ? IdentityResult.Failed("Name " + user.UserName + " is already taken.") : IdentityResult.Success;
        }

        async Task<TUser> Find(TKey userId) =>
            await FindByIdAsync(userId) ?? throw new InvalidOperationException("UserId not found.");

        T Need<T>() where T : class =>
            Store as T ?? throw new NotSupportedException("The user store does not implement " + typeof(T).Name + ".");
    }
}
