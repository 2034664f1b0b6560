using System.Web;
using System.Web.Mvc;

namespace SOMSight.Utils
{
    /// <summary>
    /// Attribute class to filter access when the user is not authenticated in the session
    /// </summary>
    public class AuthorizationFilter : AuthorizeAttribute, IAuthorizationFilter
    {
        #region Const
        /// <summary>
        /// Must match the session key that MultitenantFilter reads and clears.
        /// </summary>
        private const string USUARIO_KEY = "USUARIO_KEY";
        #endregion

        /// <summary>
        /// Overrided method to detect if the session is not ready when the user is trying to access any action
        /// </summary>
        /// <param name="filterContext"></param>
        public override void OnAuthorization(AuthorizationContext filterContext)
        {

            // Actions or controllers marked AllowAnonymous, including inherited markings, skip the
            // session check.
            if (filterContext.ActionDescriptor.IsDefined(typeof(AllowAnonymousAttribute),true)
                || filterContext.ActionDescriptor.ControllerDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true))
                return;

            // Access depends on this session entry, not on the identity cookie alone.
            if (HttpContext.Current.Session[USUARIO_KEY] == null)
            {
                filterContext.Result = new HttpUnauthorizedResult();

            }
        }


    }
}
