using ISOMSightServices;
using System;
using System.Web.Mvc;
using System.Web.Routing;

namespace SOMSight.Utils.Extensions
{
    /// <summary>
    /// Sends any action it decorates to the tenant-selection page while no tenant is stored in
    /// session.
    /// </summary>
    public class MultitenantAdminFilter : ActionFilterAttribute, IActionFilter
    {
        /// <summary>
        /// The session is resolved on every access rather than held, so each request gets its own
        /// session service.
        /// </summary>
        private static ISessionState _sessionState => DependencyResolver.Current.GetService<ISessionState>();

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            object selectedTenant = _sessionState.Get(ConstantHelpers.SESSION.SELECTED_TENANT);

            // The requested URL is passed on as redirectUrl, so the selection page can return the user
            // to it after a tenant is picked.
            string rawUrl = filterContext.HttpContext.Request.RawUrl;

            if (selectedTenant == null)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary {
                { "action", "Index" },
                { "controller", "AdminChooseATenant" },
                { "redirectUrl", rawUrl } });
                return;
            }
        }
    }
}
