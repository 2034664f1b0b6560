// Stand-in for Unity.Mvc's UnityPerRequestHttpModule: keeps the per-request objects and disposes them when the request ends.
using System;
using System.Collections.Generic;
using System.Web;

namespace Microsoft.Practices.Unity.Mvc
{
    /// <summary>Holds the values of the PerRequestLifetimeManagers of one request; at EndRequest every IDisposable among them is disposed.</summary>
    public class UnityPerRequestHttpModule : IHttpModule
    {
        static readonly object key = new object();

        public void Init(HttpApplication context)
        {
            context.EndRequest += (sender, e) =>
            {
                var items = ((HttpApplication)sender).Context.Items;
                var values = items[key] as Dictionary<object, object>;
                if (values == null) return;
                items.Remove(key);
                foreach (var value in values.Values) (value as IDisposable)?.Dispose();
            };
        }

        public void Dispose()
        {
        }

        /// <summary>The current request's values, or null with no current request.</summary>
        internal static Dictionary<object, object> Values
        {
            get
            {
                var items = HttpContext.Current?.Items;
                if (items == null) return null;
                if (!(items[key] is Dictionary<object, object> values)) items[key] = values = new Dictionary<object, object>();
                return values;
            }
        }
    }
}
