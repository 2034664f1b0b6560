/*
 * Exercises plan setup and purchase through the running site with SiteClient. An administrator
 * client chooses a tenant, creates a visible plan, adds a device range with a random minimum and
 * saves prices for that plan and range. The tests then read prices back without signing in, redeem
 * a promotional code as a company made through PlansDb, or start PayPal payments that are never
 * approved. Ids are parsed out of HTML grids, so the plan and range must exist before any price or
 * code refers to them. Results the pages cannot show are read from the database with
 * PlansDb.Scalar.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SOMSightModels.Shared;
using Xunit;

namespace SOMSight.Tests
{
    /// <summary>
    /// Plans and payments over HTTP: plans, prices and ranges set up by the administrator, promotional codes
    /// redeemed by a company, PayPal payments that stay unpaid against the billing stand-in
    /// </summary>
    public class PlansAndPaymentsTests
    {
        /// <summary>
        /// Pairs up its arguments as field name then value, so Form("MinDevices", "5",
        /// "MaxDevices", "9") gives two fields. An odd count reads past the end of the array and
        /// throws, and a repeated name keeps its last value.
        /// </summary>
        private static Dictionary<string, string> Form(params string[] pFields)
        {
            var _form = new Dictionary<string, string>();
            for (int i = 0; i < pFields.Length; i += 2)
                _form[pFields[i]] = pFields[i + 1];
            return _form;
        }

        /// <summary>
        /// Signs in as the seeded administrator and posts the tenant choice. The tests rely on that
        /// choice staying with this client for its later admin calls.
        /// </summary>
        internal static async Task<SiteClient> AdminAsync()
        {
            var _site = new SiteClient();
            await _site.SignInAsync("admin@somsight.local", "Admin123!");
            await _site.PostAsync("/AdminChooseATenant/SetSelectedTenantId", Form("optTenant", PlansDb.Www.ToString()));
            return _site;
        }

        private static async Task<int> AddRangeAsync(SiteClient pAdmin, int pMin, int pMax)
        {
            // SubmitAsync loads the add page first, so its anti-forgery token goes with the posted
            // range.
            await pAdmin.SubmitAsync("/DevicesByRange/Add", "/DevicesByRange/Add", Form("MinDevices", pMin.ToString(), "MaxDevices", pMax.ToString()));
            // The add does not return the new id, so it is read back from a grid fetched with a
            // page size of 100000. The row must have exactly min and max in its first two cells,
            // and the pId of the link in the next cell is taken. With 250000 and 250009 the
            // pattern is <td>250000</td><td>250009</td><td><a...pId=N. If no row matches, the
            // group is empty and int.Parse throws a FormatException.
            var _grid = await pAdmin.PostAsync("/DevicesByRange/GridListCallBack?pPageSize=100000", Form());
            return int.Parse(Regex.Match(_grid, "<td>" + pMin + "</td><td>" + pMax + "</td><td><a[^>]*pId=(\\d+)").Groups[1].Value);
        }

        /// <summary>
        /// A visible plan with a new range priced pMonthly a month and pYearly a year; answers (plan id, range id)
        /// </summary>
        internal static async Task<Tuple<int, int>> PricedPlanAsync(SiteClient pAdmin, string pName, string pMonthly, string pYearly)
        {
            await pAdmin.SubmitAsync("/AdminPlan/Add", "/AdminPlan/Add", Form("PlanName", pName, "Visible", "true"));
            // The grid is filtered by the new name and the first Edit?pId link is taken as the
            // plan id; this relies on callers passing names made unique with random characters.
            var _grid = await pAdmin.PostAsync("/AdminPlan/GridListCallBack", Form("PlanName", pName));
            int _planId = int.Parse(Regex.Match(_grid, "Edit\\?pId=(\\d+)").Groups[1].Value);
            // The minimum is drawn from 100000 to 99999999, so the ten-wide range (for example
            // 4821337 to 4821346) is unlikely to repeat bounds left by another run, and
            // AddRangeAsync finds its row by those exact bounds.
            int _min = new Random().Next(100000, 100000000), _rangeId = await AddRangeAsync(pAdmin, _min, _min + 9);
            // One entry at index 0 of the _pricesByRange list ties together the plan, the range
            // and both prices.
            var _form = Form("_pricesByRange[0].SOMSightPlanId", _planId.ToString(), "_pricesByRange[0].RangeId", _rangeId.ToString(), "_pricesByRange[0].ValueMontly", pMonthly, "_pricesByRange[0].ValueAnual", pYearly);
            Assert.Contains("Prices were updated successfully", await pAdmin.PostAsync("/AdminPlan/SavePricesByRange", _form));
            // The prices grid shows the yearly value with two decimals, so an argument of 120 is
            // looked for as value="120.00". This confirms the save before the ids are returned.
            Assert.Contains("value=\"" + pYearly + ".00\"", await pAdmin.GetAsync("/AdminPlan/GridPricesByRangeCallBack?pPlanId=" + _planId));
            return Tuple.Create(_planId, _rangeId);
        }

        /// <summary>
        /// Creates a priced plan and reads its price per payment cycle without signing in. It then
        /// edits the plan's name and order, and checks that a consultant's attempts to reorder and
        /// reprice leave the administrator's values unchanged.
        /// </summary>
        [Fact]
        public async Task AdministratorCreatesAPlanWithPricesPerRangeAndItsPriceIsReadForACycle()
        {
            var _admin = await AdminAsync();
            string _name = "Plan " + Guid.NewGuid().ToString("N").Substring(0, 8);

            var _plan = await PricedPlanAsync(_admin, _name, "12.5", "120");
            string _price = "/Plan/GetPlanPrice?pSOMSightPlanId=" + _plan.Item1 + "&pPlanRange=" + _plan.Item2 + "&pPaymentTimeCycle=";

            // GetPlanPrice answers JSON whose data is the price for the cycle named at the end of
            // the URL, with two decimals: 12.5 a month comes back as 12.50.
            Assert.Contains("\"data\":12.50", await new SiteClient().GetAsync(_price + "Monthly"));
            Assert.Contains("\"data\":120.00", await new SiteClient().GetAsync(_price + "Yearly"));
            // Range 0 was never priced, so the same lookup answers data 0 instead of failing.
            Assert.Contains("\"data\":0", await new SiteClient().GetAsync("/Plan/GetPlanPrice?pSOMSightPlanId=" + _plan.Item1 + "&pPlanRange=0&pPaymentTimeCycle=Monthly"));
            var _ourPlans = await new SiteClient().GetAsync("/Plan/LoadPlanInfo?paymentTimeCicle=Yearly&planRange=" + _plan.Item2);
            // The public yearly list shows the plan name in one cell and the yearly price with its
            // currency in the next.
            Assert.Matches(_name + "[^<]*</td><td>120.00 USD", _ourPlans);

            await _admin.SubmitAsync("/AdminPlan/Edit?pId=" + _plan.Item1, "/AdminPlan/Edit", Form("Id", _plan.Item1.ToString(), "PlanName", _name + " edited", "Visible", "true"));
            await _admin.PostAsync("/AdminPlan/SortPlan", Form("plans[0].Id", _plan.Item1.ToString(), "plans[0].DisplayOrder", "7"));
            var _edit = await _admin.GetAsync("/AdminPlan/Edit?pId=" + _plan.Item1);
            Assert.Contains(_name + " edited", _edit);
            Assert.Matches("name=\"DisplayOrder\"[^>]*value=\"7\"", _edit);

            // The administrator adds a consultant account, which signs in, chooses the same
            // tenant, then posts display order 3 and prices of 1 for the same plan and range.
            var _consultant = new SiteClient();
            string _email = Guid.NewGuid().ToString("N") + "@tests.local";
            await _admin.SubmitAsync("/AdminUsers/AddUser", "/AdminUsers/AddUser", Form("Email", _email, "Password", "Strong123!", "UserRoleId", "Consultant"));
            await _consultant.SignInAsync(_email, "Strong123!");
            await _consultant.PostAsync("/AdminChooseATenant/SetSelectedTenantId", Form("optTenant", PlansDb.Www.ToString()));
            await _consultant.PostAsync("/AdminPlan/SortPlan", Form("plans[0].Id", _plan.Item1.ToString(), "plans[0].DisplayOrder", "3"));
            await _consultant.PostAsync("/AdminPlan/SavePricesByRange", Form("_pricesByRange[0].SOMSightPlanId", _plan.Item1.ToString(), "_pricesByRange[0].RangeId", _plan.Item2.ToString(), "_pricesByRange[0].ValueMontly", "1", "_pricesByRange[0].ValueAnual", "1"));
            // Order 7 and the yearly 120.00 still hold after the consultant's posts.
            Assert.Matches("name=\"DisplayOrder\"[^>]*value=\"7\"", await _admin.GetAsync("/AdminPlan/Edit?pId=" + _plan.Item1));
            Assert.Contains("\"data\":120.00", await new SiteClient().GetAsync(_price + "Yearly"));
        }

        [Fact]
        public async Task AdministratorAddsAndEditsADeviceRange()
        {
            var _admin = await AdminAsync();
            int _min = new Random().Next(100000, 100000000);

            int _id = await AddRangeAsync(_admin, _min, _min + 5);
            await _admin.SubmitAsync("/DevicesByRange/Edit?pId=" + _id, "/DevicesByRange/Edit", Form("Id", _id.ToString(), "MinDevices", _min.ToString(), "MaxDevices", (_min + 50).ToString()));

            Assert.Contains("<td>" + _min + "</td><td>" + (_min + 50) + "</td>", await _admin.PostAsync("/DevicesByRange/GridListCallBack?pPageSize=100000", Form()));
        }

        /// <summary>
        /// Generates a single 30-day promotional code for a new plan. A company of that plan
        /// redeems it once, is refused the second time, and its email then shows against the code.
        /// </summary>
        [Fact]
        public async Task CompanyRedeemsAPromotionalCodeOnceAndItsPlanBecomesActive()
        {
            var _admin = await AdminAsync();
            string _name = "Promo plan " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int _planId = (await PricedPlanAsync(_admin, _name, "10", "100")).Item1;
            await _admin.SubmitAsync("/AdminPromotionalCode/Add", "/AdminPromotionalCode/Add", Form("Code", "TESTS", "PromoDays", "30", "PlanId", _planId.ToString(), "AmountOfCodes", "1"));
            // The generated code begins with the typed TESTS and continues with more word
            // characters. It is read from the grid row whose next cell is 30.
            string _code = Regex.Match(await _admin.PostAsync("/AdminPromotionalCode/GridListCallBack", Form("PlanId", _planId.ToString())), "<td>(TESTS\\w+)</td><td>30</td>").Groups[1].Value;
            var _company = new SiteClient();
            // CreateCompany is given the plan id and returns the email used to sign in.
            string _email = PlansDb.CreateCompany(_planId);
            await _company.SignInAsync(_email, "Company123!");

            Assert.Contains("30 days of the plan " + _name, await _company.PostAsync("/Plan/PromotionalCode", Form("PromotionalCode", _code)));
            Assert.Contains("The promotional code is not valid.", await _company.PostAsync("/Plan/PromotionalCode", Form("PromotionalCode", _code)));
            Assert.Contains("<td>" + _email + "</td>", await _admin.PostAsync("/AdminPromotionalCode/GridListCallBack", Form("Code", _code)));
            // The user must be Active with an end date more than 29 days ahead, which a 30-day
            // code granted just now satisfies.
            Assert.Equal((int)SOMSightPlanStatus.Active, PlansDb.Scalar<int>("select PlanStatus from NS_TblUser where Email = @_email and PlanEndDate > now() + interval '29 days'", new { _email }));
            await _company.GetAsync("/Plan/UpgradeSuccess");
            Assert.Contains("<dd>30</dd>", await _company.GetAsync("/Account/Settings"));
        }

        /// <summary>
        /// A monthly PayPal subscription is created but never approved, so its agreement stays
        /// Pending and the company keeps the Basic status.
        /// </summary>
        [Fact]
        public async Task APayPalSubscriptionStartedByACompanyStaysUnpaid()
        {
            var _plan = await PricedPlanAsync(await AdminAsync(), "Paypal plan " + Guid.NewGuid().ToString("N").Substring(0, 8), "20", "200");
            var _company = new SiteClient();
            string _email = PlansDb.CreateCompany(_plan.Item1);
            await _company.SignInAsync(_email, "Company123!");

            // Both activation pages carry the selection in form fields: the first preselects the
            // plan's range, and the upgrade page preselects the plan given in its query.
            Assert.Contains("SelectedRangeId\" value=\"" + _plan.Item2, await _company.GetAsync("/Plan/ActivatePaypalPlan"));
            Assert.Contains("SelectedSOMSightPlanId\" value=\"" + _plan.Item1, await _company.GetAsync("/Plan/ActivatePaypalPlanUpgrade?pPaymentTimeCycle=Monthly&pSOMSightPlanId=" + _plan.Item1 + "&pPlanRange=" + _plan.Item2));
            // CreatePayment answers JSON whose data is a token starting with EC-. Executing it
            // without approval answers PAYMENT_NOT_APPROVED.
            string _token = Regex.Match(await _company.PostAsync("/Paypal/CreatePayment", Form("SelectedSOMSightPlanId", _plan.Item1.ToString(), "SelectedRangeId", _plan.Item2.ToString(), "SelectedPaymentTypeCycleId", "Monthly")), "\"data\":\"(EC-\\w+)\"").Groups[1].Value;
            Assert.Contains("PAYMENT_NOT_APPROVED", await _company.GetAsync("/Paypal/PaymentExcecute?paymentID=" + _token));

            Assert.Equal("Pending", PlansDb.Scalar<string>("select State from NS_TblPaypalBillingAgreement where Token = @_token", new { _token }));
            Assert.Equal((int)SOMSightPlanStatus.Basic, PlansDb.Scalar<int>("select PlanStatus from NS_TblUser where Email = @_email", new { _email }));
        }

        /// <summary>
        /// An anonymous client creates a lightbox payment and fails to execute it without approval.
        /// Cancelling ends on /Error, and a webhook for an unknown event id is answered as not
        /// found.
        /// </summary>
        [Fact]
        public async Task APayPalLightBoxPaymentStaysUnpaidAndItsCancellationShowsTheErrorPage()
        {
            var _site = new SiteClient();

            string _id = Regex.Match(await _site.PostAsync("/Home/CreatePaymentLightBox", Form()), "\"id\":\"(PAYID-\\w+)\"").Groups[1].Value;
            // NotEmpty stops the test if no PAYID- id came back, before it is posted as paymentID.
            Assert.NotEmpty(_id);
            Assert.Contains("PAYMENT_NOT_APPROVED_FOR_EXECUTION", await _site.PostAsync("/Home/PaymentExcecute", Form("paymentID", _id, "payerID", "PAYER1")));
            await _site.GetAsync("/Home/PaymentCancelled");
            // Path is the last page reached after SendAsync followed the redirects.
            Assert.Equal("/Error", _site.Path);
            Assert.Contains("webhook event WH-UNKNOWN not found", await _site.PostAsync("/Paypal/BillingSubscriptionWebHooks", new StringContent("{\"id\":\"WH-UNKNOWN\"}")));
        }
    }
}
