/*
 * Runs before each decorated action to bind the request to the tenant in the route's "tenant"
 * value. Anonymous visitors get tenant details cached in session, go to the error page when no
 * tenant matches, and go to login for some pages outside "www". A logged-in user from another
 * tenant is signed out and the session abandoned.
 */
using ISOMSightServices;
using ISOMSightServices.Files;
using ISOMSightServices.Users;
using Microsoft.AspNet.Identity;
using SOMSight.Models.Account;
using SOMSightModels.Tenant;
using SOMSightServices;
using System;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Utils
{
    /// <summary>
    /// Attribute class to filter actions when the user is not authenticated in the session 
    /// or detects that the link is from other tenant 
    /// </summary>
    public class MultitenantFilter : ActionFilterAttribute, IActionFilter
    {
        #region Properties
        /// <summary>
        /// Each access asks the MVC dependency resolver again rather than holding an instance in
        /// the attribute.
        /// </summary>
        private static ITenantService tenantService
        {
            get
            {
                return DependencyResolver.Current.GetService<ITenantService>();
            }
        }
        private static IUserService userService
        {
            get
            {

                return DependencyResolver.Current.GetService<IUserService>();
            }
        }
        private static IFileManagerLocalStorageService fileManagerLocalStorageService
        {
            get
            {
                return DependencyResolver.Current.GetService<IFileManagerLocalStorageService>();
            }
        }

        #endregion


        #region Overrided methods

        /// <summary>
        /// Overrided method
        /// </summary>
        /// <param name="filterContext"></param>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {

            string controllerName = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName.ToUpper();
            string actionName = filterContext.ActionDescriptor.ActionName.ToUpper();

            // TenantRouteConstraint fills this from the host's first label when the route has no
            // explicit value; if the value is missing, the ToString call throws.
            var UrlTenant = HttpContext.Current.Request.RequestContext.RouteData.Values["tenant"].ToString();
            var User = System.Web.HttpContext.Current.Session["USUARIO_KEY"];
            if (User == null)
            {
                var userSession = (UserSession)System.Web.HttpContext.Current.Session["USUARIO_KEY_WITHOUTLOGIN"];
                TenantDTO tenant = null;
                // The cache is rebuilt only when it is absent or belongs to another subdomain; a
                // subdomain with no tenant leaves the old cache in place.
                if (userSession == null || userSession.TenantSubdomain != UrlTenant)
                {
                    tenant = tenantService.GetTenantBySubdomain(UrlTenant);
                    if (tenant != null)
                    {
                        userSession = new UserSession();
                        userSession.TenantId = tenant.Id;
                        userSession.TenantSubdomain = UrlTenant;
                        userSession.TenantSkin = tenantService.GetTenantSkin(tenant.Id, System.Web.HttpContext.Current.Server.MapPath("~/"));
                        userSession.TenantName = tenant.Name;
                        System.Web.HttpContext.Current.Session["USUARIO_KEY_WITHOUTLOGIN"] = userSession;
                        
                        
                    }
                }
                // tenant is still null when the cache already matched, so the lookup runs again
                // and the existence check below applies on every anonymous request.
                if (tenant == null)
                {
                    tenant = tenantService.GetTenantBySubdomain(UrlTenant);
                }

                if (tenant == null)
                {
                    filterContext.Result = new RedirectResult("~/Error");
                    return;
                }

                // Controller and action names were upper-cased above, so these comparisons ignore
                // case; on "www" these pages stay open to anonymous visitors.
                if (UrlTenant != "www" &&
                    ((controllerName == "HOME" && actionName == "INDEX")
                    || controllerName == "FREEASSESSMENTQUESTIONS" 
                    || controllerName == "ASSESSMENTS"))
                {
                    filterContext.Result = new RedirectResult("~/Account/Login");
                    return;
                }
            }
            else
            {
                // For example, a user logged in under "acme" who opens a "beta" URL is signed out
                // and sent to log in again.
                if(((UserSession)User).TenantSubdomain != UrlTenant)
                {
                    userService.SignOut(DefaultAuthenticationTypes.ApplicationCookie);
                    System.Web.HttpContext.Current.Session["USUARIO_KEY"] = null;
                    // The key is cleared first so the rest of this request no longer sees the
                    // user, even before the abandoned session ends.
                    System.Web.HttpContext.Current.Session.Abandon();
                    filterContext.Result = new RedirectResult("~/Account/Login");
                }
            }
           
            
        }
        #endregion
    }
}
