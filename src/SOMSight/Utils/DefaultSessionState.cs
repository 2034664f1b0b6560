/*
 * Adapts the request's HttpSessionStateBase to ISessionState, reading and writing values by key
 * straight through it.
 */
using System.Web;
using ISOMSightServices;

namespace SOMSight.Utils
{
    /// <summary>
    /// ISessionState over the session of the request that created it
    /// </summary>
    public class DefaultSessionState : ISessionState
    {
        private readonly HttpSessionStateBase session;

        public DefaultSessionState(HttpSessionStateBase pSession)
        {
            session = pSession;
        }

        public object Get(string pKey)
        {
            return session[pKey];
        }

        public T Get<T>(string pKey)
        {
            var _value = session[pKey];
            // A missing key or a value of another type yields default(T) instead of a cast error:
            // a stored string read as int gives 0.
            return _value is T ? (T)_value : default(T);
        }

        public void Store(string pKey, object pValue)
        {
            session[pKey] = pValue;
        }
    }
}
