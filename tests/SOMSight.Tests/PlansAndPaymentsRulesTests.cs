/*
 * Exercises the promotional-code and PayPal subscription services directly against the site's
 * PostgreSQL database instead of over HTTP. PlansDb creates the rows each test needs, such as
 * plans, tenants, codes and company users copied from the seeded company account, with fresh names
 * so runs do not collide. It also opens Entity Framework contexts on the same connection string.
 * The tests build the services by hand on such a context, with a Translator that returns
 * identifiers untranslated, and check both the services' answers and the rows they leave behind.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using Dapper;
using Newtonsoft.Json.Linq;
using Npgsql;
using PayPal;
using PayPal.Api;
using SOMSightModels;
using SOMSightModels.Payment;
using SOMSightModels.Shared;
using SOMSightModels.Utils;
using SOMSightRepositories;
using SOMSightRepositories.Paypal;
using SOMSightServices;
using SOMSightServices.Paypal;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// The database the running site uses: rows the rule tests need, each with its own names
    /// </summary>
    internal static class PlansDb
    {
        /// <summary>
        /// The tenant id the rule tests use as www; plans, codes and the availability checks take
        /// it as their tenant.
        /// </summary>
        internal static readonly Guid Www = new Guid("00000000-0000-0000-0000-000000000001");
        private static readonly string connectionString = "Host=127.0.0.1;Port=5432;Username=somsight;Password=somsight;Database=" + (Environment.GetEnvironmentVariable("SOMSIGHT_DB") ?? "somsight");

        /// <summary>
        /// contextOwnsConnection is true, so disposing the context also disposes its connection.
        /// </summary>
        internal static DbContext Context() => new DbContext(new NpgsqlConnection(connectionString), true);

        internal static T Scalar<T>(string pSql, object pParameters = null)
        {
            // Each call opens and closes its own connection; it also runs plain inserts, whose
            // scalar result the callers ignore.
            using (var _connection = new NpgsqlConnection(connectionString))
                return _connection.ExecuteScalar<T>(pSql, pParameters);
        }

        /// <summary>
        /// A company user of www (password Company123!) whose plan is pPlanId; answers the e-mail
        /// </summary>
        internal static string CreateCompany(int pPlanId)
        {
            var _id = Guid.NewGuid();
            string _email = _id.ToString("N") + "@tests.local";
            // Tenant, role and password hash come from the seeded company account; SOMSightPlanId
            // is set to the given plan.
            Scalar<int>(@"insert into NS_TblUser (Id, UserName, Email, EmailConfirmed, PasswordHash, TenantId, RoleId, CompanyName, SOMSightPlanId)
select @_id, @_id::text, @_email, true, PasswordHash, TenantId, RoleId, 'Tests company', @pPlanId from NS_TblUser where Email = 'company@somsight.local'", new { _id, _email, pPlanId });
            return _email;
        }

        /// <summary>
        /// Every call inserts a new plan, so two calls give two distinct ids.
        /// </summary>
        internal static int Plan(Guid pTenantId) => Scalar<int>("insert into NS_TblSOMSightPlan (TenantId, PlanName) values (@pTenantId, 'Rules plan') returning Id", new { pTenantId });

        /// <summary>
        /// The id and the subdomain come from two separate GUIDs; the inserted row's id is
        /// returned.
        /// </summary>
        internal static Guid Tenant() => Scalar<Guid>("insert into NS_TblTenant (Id, Name, TenantSubdomain) values (@_id, 'Rules tenant', @_sub) returning Id", new { _id = Guid.NewGuid(), _sub = "t" + Guid.NewGuid().ToString("N") });

        /// <summary>
        /// The code is RULES plus 8 upper-case hex digits, lasts 10 days and is bound to one tenant
        /// and plan, active or not by pStatus; the upper case lets a test show that a lower-cased
        /// code still matches.
        /// </summary>
        internal static string Code(Guid pTenantId, int pPlanId, bool pStatus) =>
            Scalar<string>("insert into NS_TblPromoCodes (TenantId, Code, PromoDays, PlanId, Status) values (@pTenantId, @_code, 10, @pPlanId, @pStatus) returning Code",
                new { pTenantId, pPlanId, pStatus, _code = "RULES" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant() });
    }

    /// <summary>
    /// The rules the promotional codes and the PayPal subscriptions rest on, on the site's database and the billing stand-in
    /// </summary>
    public class PlansAndPaymentsRulesTests
    {
        private class Translator : ITranslatorUtility
        {
            /// <summary>
            /// Returns the identifier unchanged, so ErrorMesage can be compared with the identifier
            /// itself.
            /// </summary>
            public string TranslateTextByIdentifier(string pTextIdentifier, string pLanguageId) => pTextIdentifier;
        }

        [Fact]
        public async Task APromotionalCodeServesOnlyWhileActiveUnusedInItsTenantAndForTheUsersPlan()
        {
            int _planId = PlansDb.Plan(PlansDb.Www), _otherPlanId = PlansDb.Plan(PlansDb.Www);
            var _plan = new SOMSightPlanDTO { Id = _planId };
            string _code = PlansDb.Code(PlansDb.Www, _planId, true);
            Guid _userId = PlansDb.Scalar<Guid>("select Id from NS_TblUser where Email = @e", new { e = PlansDb.CreateCompany(_planId) });
            using (var _context = PlansDb.Context())
            {
                var _service = new PromoCodesService(new PromoCodesRepository(_context), new Translator());

                // Each refusal changes one thing from a working code: an inactive code, another
                // tenant's code, a code for another plan, and then no plan at all.
                Assert.False(await _service.CheckPromoCodeAvailabilityAsync(PlansDb.Code(PlansDb.Www, _planId, false), _plan, PlansDb.Www));
                Assert.False(await _service.CheckPromoCodeAvailabilityAsync(PlansDb.Code(PlansDb.Tenant(), _planId, true), _plan, PlansDb.Www));
                Assert.False(await _service.CheckPromoCodeAvailabilityAsync(PlansDb.Code(PlansDb.Www, _otherPlanId, true), _plan, PlansDb.Www));
                Assert.False(await _service.CheckPromoCodeAvailabilityAsync(_code, null, PlansDb.Www));
                // The active code typed in lower case is accepted, and the checks above have not
                // used it up.
                Assert.True(await _service.CheckPromoCodeAvailabilityAsync(_code.ToLowerInvariant(), _plan, PlansDb.Www));

                // Assigning the code succeeds once. Afterwards it is no longer available, and a
                // second assignment fails with the untranslated error identifier.
                Assert.True(await _service.AsingPromotionalCodeAsync(_code, _userId, _userId, _plan, PlansDb.Www));
                Assert.False(await _service.CheckPromoCodeAvailabilityAsync(_code, _plan, PlansDb.Www));
                Assert.False(await _service.AsingPromotionalCodeAsync(_code, _userId, _userId, _plan, PlansDb.Www));
                Assert.Equal("invalid_promotional_code_text", _service.ErrorMesage);
            }
        }

        [Fact]
        public void AnAgreementGivesItsPlanOnlyOncePaidAndItsWebhookPaymentIsRegisteredOnce()
        {
            int _planId = PlansDb.Plan(PlansDb.Www);
            // A range of 1 to 10 devices with a price of 200 for cycle 12 on the plan; the
            // services read it through the shared price repository.
            int _rangeId = PlansDb.Scalar<int>("insert into NS_TblDevicesByRange (TenantId, MinDevices, MaxDevices) values (@Www, 1, 10) returning Id", new { PlansDb.Www });
            PlansDb.Scalar<int>("insert into NS_TblRangePriceByPlan (SOMSightPlanId, RangeId, PaymentTimeCycle, Value) values (@_planId, @_rangeId, 12, 200)", new { _planId, _rangeId });
            Guid _userId = PlansDb.Scalar<Guid>("select Id from NS_TblUser where Email = @e", new { e = PlansDb.CreateCompany(_planId) });
            using (var _context = PlansDb.Context())
            {
                var _configuration = new PayPalConfigurationService();
                var _prices = new RangePriceByPlanRepository(_context);
                var _service = new PayPalSubscriptionsService(_configuration, new PayPalPlanService(_configuration, _prices), _prices, new PayPalBillingAgreementRepository(_context));
                // Creates the agreement for the plan, range and yearly cycle; its token identifies
                // it in the calls below.
                var _agreement = _service.CreateBillingAgreement(new PaymentDTO { SelectedSOMSightPlanId = _planId, SelectedRangeId = _rangeId, SelectedPaymentTypeCycleId = PaymentTimeCycle.Yearly }, null, "Rules", "Rules", DateTime.Now, _userId);

                // Executing before payment must throw and leave the user's plan status at Basic.
                Assert.Throws<PayPalException>(() => _service.ExecuteBillingAgreement(_agreement.token, _userId));
                Assert.Equal((int)SOMSightPlanStatus.Basic, PlansDb.Scalar<int>("select PlanStatus from NS_TblUser where Id = @_userId", new { _userId }));

                // Once PayPalTestHooks marks the token paid, execution succeeds: the user becomes
                // Active with an end date more than 11 months ahead.
                PayPalTestHooks.MarkPaid(_agreement.token);
                _service.ExecuteBillingAgreement(_agreement.token, _userId);
                Assert.Equal((int)SOMSightPlanStatus.Active, PlansDb.Scalar<int>("select PlanStatus from NS_TblUser where Id = @_userId and PlanEndDate > now() + interval '11 months'", new { _userId }));

                // The agreement id is read from the row the service stored for this token.
                string _agreementId = PlansDb.Scalar<string>("select AgreementId from NS_TblPaypalBillingAgreement where Token = @token", new { _agreement.token });
                // A completed-sale event for 200.00 USD on the agreement is registered, fetched
                // back through the PayPal SDK, and its resource is converted to the service's
                // notification DTO.
                string _event = PayPalTestHooks.RegisterWebhookEvent("PAYMENT.SALE.COMPLETED", new { id = "SALE-" + _agreementId, state = "completed", billing_agreement_id = _agreementId, amount = new { total = "200.00", currency = "USD" } });
                var _payment = JObject.FromObject(WebhookEvent.Get(_configuration.GetAPIContext(""), _event).resource).ToObject<SubscriptionPaymentNotificationDTO>();
                // Registering the same payment twice must leave a single payment row.
                _service.RegisterSubscriptionPayment(_payment);
                _service.RegisterSubscriptionPayment(_payment);
                Assert.Equal(1, PlansDb.Scalar<int>("select count(*) from NS_TblPaypalSubscriptionPayment where AgreementId = @_agreementId and Total = '200.00'", new { _agreementId }));
            }
        }
    }
}
