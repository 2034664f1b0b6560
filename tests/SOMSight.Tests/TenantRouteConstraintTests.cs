/*
 * Checks that the tenant route constraint reads the tenant from the first label of the request
 * host.
 */
using System.Web.Routing;
using SOMSight.Utils;
using Xunit;

namespace SOMSight.Tests
{
    public class TenantRouteConstraintTests
    {
        [Fact]
        public void HostWithSubdomainYieldsThatTenant()
        {
            var _values = new RouteValueDictionary();

            // For acme.localhost:8080 the constraint matches and stores acme under the parameter
            // name tenant.
            bool _match = new TenantRouteConstraint().Match(new FakeHttpContext("acme.localhost:8080"), null, "tenant", _values, RouteDirection.IncomingRequest);

            Assert.True(_match);
            Assert.Equal("acme", _values["tenant"]);
        }

        [Fact]
        public void HostWithoutSubdomainDoesNotMatch()
        {
            var _values = new RouteValueDictionary();

            // Without a subdomain it does not match and adds no value.
            Assert.False(new TenantRouteConstraint().Match(new FakeHttpContext("localhost:8080"), null, "tenant", _values, RouteDirection.IncomingRequest));
            Assert.False(_values.ContainsKey("tenant"));
        }
    }
}
