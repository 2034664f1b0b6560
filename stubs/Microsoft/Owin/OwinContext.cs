// Stand-in for Microsoft.Owin's IOwinContext and Microsoft.Owin.Host.SystemWeb's GetOwinContext().
using Microsoft.Owin;
using Microsoft.Owin.Security;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IAuthenticationManager Authentication { get; }
    }

    sealed class OwinContext : IOwinContext
    {
        public OwinContext(System.Web.HttpContextBase http) { Authentication = new FormsAuthenticationManager(http); }
        public IAuthenticationManager Authentication { get; }
    }
}

namespace System.Web
{
    public static class HttpContextExtensions
    {
        /// <summary>A context whose Authentication signs in with a FormsAuthentication cookie on this request.</summary>
        public static IOwinContext GetOwinContext(this HttpContext context) => new HttpContextWrapper(context).GetOwinContext();

        public static IOwinContext GetOwinContext(this HttpContextBase context) =>
            new OwinContext(context ?? throw new ArgumentNullException(nameof(context)));
    }
}
