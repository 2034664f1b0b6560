// Stand-in for Unity.Mvc's PerRequestLifetimeManager (Microsoft.Practices.Unity.Mvc) on Unity 5's LifetimeManager.
using System;
using System.Web;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity.Mvc
{
    /// <summary>One instance per HTTP request, kept in HttpContext.Current.Items; with no current request, a new one per resolve.</summary>
    public class PerRequestLifetimeManager : LifetimeManager, IInstanceLifetimeManager, IFactoryLifetimeManager, ITypeLifetimeManager
    {
        readonly object key = new object();

        public override object GetValue(ILifetimeContainer container = null)
        {
            var items = HttpContext.Current?.Items;
            return items != null && items.Contains(key) ? items[key] : NoValue;
        }

        public override void SetValue(object newValue, ILifetimeContainer container = null)
        {
            var items = HttpContext.Current?.Items;
            if (items != null) items[key] = newValue;
        }

        public override void RemoveValue(ILifetimeContainer container = null)
        {
            var items = HttpContext.Current?.Items;
            if (items == null) return;
            (items[key] as IDisposable)?.Dispose();
            items.Remove(key);
        }

        protected override LifetimeManager OnCreateLifetimeManager() => new PerRequestLifetimeManager();
    }
}
