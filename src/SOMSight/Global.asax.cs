/*
 * Configures the web application once at start-up, then prepares each request. Per request, a
 * synchronization context keeps the request's HttpContext across awaits and the user is rebuilt
 * from the forms cookie. Each new session gets a default language. Start-up runs
 * Startup.Configuration first, then installs the filters, the single route, the Unity resolver and
 * the AutoMapper profiles. Controllers use those profiles through the static Mapper.
 */
using System;
using System.Configuration;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using AutoMapper;
using Microsoft.Practices.Unity.Mvc;
using SOMSight.App_Start;
using SOMSight.Automapper;
using SOMSight.Utils;

namespace SOMSight
{
    /// <summary>
    /// The web application: routes with the tenant taken from the host, global filters, the Unity
    /// resolver and the AutoMapper profiles
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            Startup.Configuration();

            GlobalFilters.Filters.Add(new HandleErrorAttribute());
            // MultitenantFilter is registered globally, so it runs for the actions of every
            // controller.
            GlobalFilters.Filters.Add(new MultitenantFilter());

            // Requests for .axd handlers are kept out of MVC routing.
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // This is the only route. Its constraint object sits under the key tenant, so
            // TenantRouteConstraint must accept each request, or the route does not match and no
            // controller is chosen.
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                new { tenant = new TenantRouteConstraint() });

            // From here on, controllers are built through the Unity container, which is how
            // AccountController and the others get their services.
            DependencyResolver.SetResolver(new UnityDependencyResolver(UnityConfig.GetConfiguredContainer()));

            // All three profiles are added in one Initialize call, which replaces any earlier
            // static Mapper configuration.
            Mapper.Initialize(c =>
            {
                c.AddProfile<EntitiesToDTOMappingProfile>();
                c.AddProfile<ViewModelToDtoMappingProfile>();
                c.AddProfile<DtoToViewModelMappingProfile>();
            });
        }

        /// <summary>
        /// Mono loses HttpContext.Current after an await: continuations of this request run with its context
        /// </summary>
        protected void Application_BeginRequest()
        {
            SynchronizationContext.SetSynchronizationContext(new RequestSynchronizationContext(HttpContext.Current));
        }

        /// <summary>
        /// Restores the signed-in user and the roles of the sign-in ticket
        /// </summary>
        protected void Application_PostAuthenticateRequest()
        {
            // A cookie value that fails to decrypt throws ArgumentException. The exception is
            // swallowed, so the request simply proceeds without a user.
            var _cookie = Request.Cookies[FormsAuthentication.FormsCookieName];
            FormsAuthenticationTicket _ticket = null;
            try
            {
                _ticket = _cookie == null ? null : FormsAuthentication.Decrypt(_cookie.Value);
            }
            catch (ArgumentException)
            {
            }

            // Only an unexpired ticket sets the user. Roles come from UserData split on commas
            // with empty entries dropped: Administrator,,Company gives two roles, and null
            // UserData gives none.
            if (_ticket != null && !_ticket.Expired)
                Context.User = new GenericPrincipal(new FormsIdentity(_ticket), (_ticket.UserData ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        protected void Session_Start()
        {
            // Each new session starts with the DefaultLanguage app setting as its language id, or
            // null if the setting is absent.
            Session["SELECTED_LANGUAGE_ID"] = ConfigurationManager.AppSettings["DefaultLanguage"];
        }

        /// <summary>
        /// Runs the continuations of one request with that request's HttpContext
        /// </summary>
        private class RequestSynchronizationContext : SynchronizationContext
        {
            /// <summary>
            /// The single request context this instance hands to every callback it runs.
            /// </summary>
            private readonly HttpContext context;

            public RequestSynchronizationContext(HttpContext pContext)
            {
                context = pContext;
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                // Send runs the callback immediately on the caller's thread.
                Run(d, state);
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // Post queues the callback to the thread pool, so posted callbacks can run on any
                // thread and in any order relative to each other.
                ThreadPool.QueueUserWorkItem(_ => Run(d, state));
            }

            public override SynchronizationContext CreateCopy()
            {
                // Copies share the same HttpContext.
                return new RequestSynchronizationContext(context);
            }

            private void Run(SendOrPostCallback d, object state)
            {
                // Before the callback, the thread gets this request's HttpContext and this
                // synchronization context, so awaits inside the callback post back here. The
                // finally restores the earlier synchronization context even if the callback
                // throws.
                var _previous = SynchronizationContext.Current;
                HttpContext.Current = context;
                SetSynchronizationContext(this);
                try
                {
                    d(state);
                }
                finally
                {
                    SetSynchronizationContext(_previous);
                }
            }
        }
    }
}
