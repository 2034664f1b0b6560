// Stand-in for Unity.Mvc's PerRequestLifetimeManager (Microsoft.Practices.Unity.Mvc) on Unity 5's LifetimeManager.
using System;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity.Mvc
{
    /// <summary>One instance per HTTP request, kept by UnityPerRequestHttpModule and disposed when the request ends; with no current request, a new one per resolve.</summary>
    public class PerRequestLifetimeManager : LifetimeManager, IInstanceLifetimeManager, IFactoryLifetimeManager, ITypeLifetimeManager
    {
        readonly object key = new object();

        public override object GetValue(ILifetimeContainer container = null)
        {
            var values = UnityPerRequestHttpModule.Values;
            return values != null && values.TryGetValue(key, out var value) ? value : NoValue;
        }

        public override void SetValue(object newValue, ILifetimeContainer container = null)
        {
            var values = UnityPerRequestHttpModule.Values;
            if (values != null) values[key] = newValue;
        }

        public override void RemoveValue(ILifetimeContainer container = null)
        {
            var values = UnityPerRequestHttpModule.Values;
            if (values == null || !values.TryGetValue(key, out var value)) return;
            (value as IDisposable)?.Dispose();
            values.Remove(key);
        }

        protected override LifetimeManager OnCreateLifetimeManager() => new PerRequestLifetimeManager();
    }
}
