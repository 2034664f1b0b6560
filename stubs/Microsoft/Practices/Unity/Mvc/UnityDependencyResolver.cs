// Stand-in for Unity.Mvc's UnityDependencyResolver: MVC's IDependencyResolver over a Unity 5 container.
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Unity;

namespace Microsoft.Practices.Unity.Mvc
{
    public class UnityDependencyResolver : IDependencyResolver
    {
        readonly IUnityContainer container;

        public UnityDependencyResolver(IUnityContainer container)
        {
            this.container = container ?? throw new ArgumentNullException(nameof(container));
        }

        /// <summary>Registered types and controllers are resolved (errors surface); other concrete classes when they can be built; else null.</summary>
        public object GetService(Type serviceType)
        {
            if (typeof(IController).IsAssignableFrom(serviceType) || container.IsRegistered(serviceType)) return container.Resolve(serviceType);
            if (!serviceType.IsClass || serviceType.IsAbstract || serviceType.ContainsGenericParameters) return null;
            try { return container.Resolve(serviceType); }
            catch (ResolutionFailedException) { return null; }
        }

        public IEnumerable<object> GetServices(Type serviceType) => container.ResolveAll(serviceType);
    }
}
