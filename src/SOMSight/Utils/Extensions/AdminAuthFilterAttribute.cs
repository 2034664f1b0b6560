/*
 * MVC authorization filter for admin actions. On top of the base user and role check, it requires
 * an authenticated identity in a session that is not new. When roles are given, it also matches
 * the role stored in session. On failure, a new or userless session is sent to AdminHome Logoff,
 * and an unauthenticated user gets the base handling. An authenticated user who lacks the role
 * gets the Unauthorized view with status 403.
 */
using SOMSight.Utils.Extensions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace SOMSight.Utils.Extensions
{
    public class AdminAuthFilterAttribute : AuthorizeAttribute
    {
        private string[] RolesApp;

        public AdminAuthFilterAttribute() 
        {
            RolesApp = null;
        }

        public AdminAuthFilterAttribute(params string[] roles)
        {
            RolesApp = roles;
            // Setting Roles on the base means base.AuthorizeCore also checks the principal's
            // roles, in addition to the session role tested below.
            Roles = string.Join(",", roles);
        }


        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            bool authorize = base.AuthorizeCore(httpContext);

            // This test runs before any role test, so a fresh session fails even for a signed-in
            // user.
            if (!httpContext.User.Identity.IsAuthenticated || httpContext.Session.IsNewSession)
            {
                return false;
            }

            if (authorize && !string.IsNullOrWhiteSpace(Roles))
            {
                string currentrol = httpContext.Session.GetCurrentRol();

                if (string.IsNullOrEmpty(currentrol))
                {
                    authorize = false;
                }
                else
                {
                    // This is a substring test on the comma-joined list. With Roles
                    // "Admin,Editor", the session role "Admin" passes, and so does "Edit".
                    authorize = Roles.Contains(currentrol);
                }
            }
            

            return authorize;
        }


        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            // Checked first, so a new session or one without a user goes to logoff rather than
            // reaching the 403 view.
            if (filterContext.HttpContext.Session.IsNewSession || filterContext.HttpContext.Session.GetCurrentUser() == null)
            {
                filterContext.HttpContext.SkipAuthorization = true;
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { action = "Logoff", controller = "AdminHome" }));
            }
            else if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
            {
                // CONTINUE: NORMAL FLUJO
                base.HandleUnauthorizedRequest(filterContext);
            }
            else
            {
                filterContext.Result = new ViewResult {ViewName = "Unauthorized"};
                filterContext.HttpContext.Response.StatusCode = 403;
            }
        }

    }
}
