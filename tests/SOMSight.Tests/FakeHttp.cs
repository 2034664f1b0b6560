/*
 * Supplies the HttpContextBase pieces that the filters and route constraints read, without a
 * running web server: a context built from a host name, an optional principal and a new-session
 * flag hands out a request whose only header is Host and a session backed by a dictionary.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Principal;
using System.Web;

namespace SOMSight.Tests
{
    /// <summary>
    /// A request context with a Host header, a principal and a session, for the filters and route constraints
    /// </summary>
    public class FakeHttpContext : HttpContextBase
    {
        private readonly FakeRequest request;
        private readonly FakeSession session;

        public FakeHttpContext(string pHost, IPrincipal pUser = null, bool pNewSession = false)
        {
            request = new FakeRequest(pHost);
            session = new FakeSession(pNewSession);
            // With no principal given, User falls back to a GenericPrincipal with an empty name
            // and no roles, so code reading User never meets null.
            User = pUser ?? new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);
        }

        public override HttpRequestBase Request => request;

        public override HttpSessionStateBase Session => session;

        public override IPrincipal User { get; set; }
    }

    public class FakeRequest : HttpRequestBase
    {
        private readonly NameValueCollection headers = new NameValueCollection();

        public FakeRequest(string pHost)
        {
            // Host is the only header set; any other header read from this request comes back
            // null.
            headers["Host"] = pHost;
        }

        public override NameValueCollection Headers => headers;
    }

    public class FakeSession : HttpSessionStateBase
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly bool isNew;

        public FakeSession(bool pIsNew)
        {
            isNew = pIsNew;
        }

        public override bool IsNewSession => isNew;

        public override object this[string name]
        {
            // A missing key reads as null rather than throwing; writing an existing key replaces
            // its value.
            get { object _value; return values.TryGetValue(name, out _value) ? _value : null; }
            set { values[name] = value; }
        }
    }
}
