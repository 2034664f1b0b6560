using System.Web;
using SOMSight.Models.Account;
using SOMSight.Models.Modularity;
using SOMSightModels.Tenant;

namespace SOMSight.Utils.Extensions
{
    /// <summary>
    /// Reads and writes the session keys that the filters and controllers share
    /// </summary>
    public static class SessionExtensions
    {
        private const string USUARIO_KEY = "USUARIO_KEY";
        private const string USUARIO_KEY_WITHOUTLOGIN = "USUARIO_KEY_WITHOUTLOGIN";

        /// <summary>
        /// The signed-in user, or null
        /// </summary>
        public static UserSession GetCurrentUser(this HttpSessionStateBase pSession)
        {
            return pSession[USUARIO_KEY] as UserSession;
        }

        /// <summary>
        /// Stores the signed-in user (null signs the session out)
        /// </summary>
        public static void SetCurrentUser(this HttpSessionStateBase pSession, UserSession pUser)
        {
            pSession[USUARIO_KEY] = pUser;
        }

        /// <summary>
        /// The visitor's data (tenant) kept by MultitenantFilter before signing in
        /// </summary>
        public static UserSession GetDataWithOutLogin(this HttpSessionStateBase pSession)
        {
            return pSession[USUARIO_KEY_WITHOUTLOGIN] as UserSession;
        }

        /// <summary>
        /// The role of the signed-in user, or null
        /// </summary>
        public static string GetCurrentRol(this HttpSessionStateBase pSession)
        {
            return pSession.GetCurrentUser()?.UserRole;
        }

        /// <summary>
        /// The tenant an administrator works on
        /// </summary>
        public static TenantDTO GetAdminSelectedTenant(this HttpSessionStateBase pSession)
        {
            return pSession[ConstantHelpers.SESSION.SELECTED_TENANT] as TenantDTO;
        }

        public static void SetAdminSelectedTenant(this HttpSessionStateBase pSession, TenantDTO pTenant)
        {
            pSession[ConstantHelpers.SESSION.SELECTED_TENANT] = pTenant;
        }

        /// <summary>
        /// The module menu of the signed-in user
        /// </summary>
        public static ModularityVM GetCurrentUserModularity(this HttpSessionStateBase pSession)
        {
            return pSession[ConstantHelpers.SESSION.MODULARITY_SESSION] as ModularityVM;
        }

        public static void SetCurrentUserModularity(this HttpSessionStateBase pSession, ModularityVM pModularity)
        {
            pSession[ConstantHelpers.SESSION.MODULARITY_SESSION] = pModularity;
        }
    }
}
