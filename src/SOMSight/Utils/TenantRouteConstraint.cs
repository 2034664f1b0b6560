/*
 * Accepts a route only when the request host has at least two dot-separated labels, and supplies
 * the first label as the tenant route value.
 */
using System;
using System.Web;
using System.Web.Routing;

namespace SOMSight.Utils
{
    public class TenantRouteConstraint : IRouteConstraint
    {
        public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
        {
            var host = httpContext.Request.Headers["Host"].Split('.');
            if (host.Length < 2) return false; //handle no tenant case
            string subdomain = host[0];
            // For "acme.example.com" this adds "acme", but a tenant value already in the route is
            // kept.
            if (!values.ContainsKey("tenant")) values.Add("tenant", subdomain);
            return true;
        }
    }
}
