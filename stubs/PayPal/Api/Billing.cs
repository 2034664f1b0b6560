// Stand-in for PayPal.Api billing plans and agreements, kept by the in-memory billing stand-in.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PayPal.Api
{
    public class Plan : PayPalSerializableObject
    {
        public string id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string type { get; set; }
        public string state { get; set; }
        public List<PaymentDefinition> payment_definitions { get; set; }
        public MerchantPreferences merchant_preferences { get; set; }

        /// <summary>
        /// Validation and the id come from this in-memory store; PayPal's SDK sends the plan to the
        /// REST API, which assigns the id.
        /// </summary>
        public Plan Create(APIContext apiContext)
        {
            BillingStore.Check(apiContext);
            if (string.IsNullOrEmpty(name) || payment_definitions == null || payment_definitions.Count == 0)
                throw new PayPalException("VALIDATION_ERROR: name and payment_definitions are required.");
            id = BillingStore.NewId("P-");
            state = "CREATED";
            return BillingStore.Put(id, this);
        }

        public static Plan Get(APIContext apiContext, string planId) => BillingStore.Get<Plan>(apiContext, planId);

        /// <summary>Plans with the given state (CREATED, ACTIVE, INACTIVE).</summary>
        public static PlanList List(APIContext apiContext, string status = "CREATED")
        {
            BillingStore.Check(apiContext);
            return new PlanList { plans = BillingStore.All<Plan>().Where(p => p.state == status).ToList() };
        }

        /// <summary>Only { op: "replace", path: "/", value: fields to set } is supported.</summary>
        public void Update(APIContext apiContext, PatchRequest patchRequest)
        {
            var current = JObject.FromObject(BillingStore.Get<Plan>(apiContext, id));
            foreach (var patch in patchRequest ?? new PatchRequest())
            {
                if (patch?.op != "replace" || patch.path != "/" || patch.value == null)
                    throw new PayPalException("VALIDATION_ERROR: only a replace of \"/\" is supported.");
                current.Merge(JObject.FromObject(patch.value));
            }
            var plan = current.ToObject<Plan>();
            plan.id = id;
            BillingStore.Put(id, plan);
        }

        public void Delete(APIContext apiContext) =>
            Update(apiContext, new PatchRequest { new Patch { op = "replace", path = "/", value = new JObject { ["state"] = "DELETED" } } });
    }

    public class PlanList : PayPalSerializableObject { public List<Plan> plans { get; set; } }

    public class PaymentDefinition
    {
        public string name { get; set; }
        public string type { get; set; }
        public string frequency { get; set; }
        public string frequency_interval { get; set; }
        public string cycles { get; set; }
        public Currency amount { get; set; }
    }

    public class Currency { public string currency { get; set; } public string value { get; set; } }

    public class MerchantPreferences
    {
        public Currency setup_fee { get; set; }
        public string return_url { get; set; }
        public string cancel_url { get; set; }
        public string auto_bill_amount { get; set; }
        public string initial_fail_amount_action { get; set; }
        public string max_fail_attempts { get; set; }
    }

    public class Patch { public string op { get; set; } public string path { get; set; } public object value { get; set; } }
    public class PatchRequest : List<Patch> { }
    public class AgreementStateDescriptor { public string note { get; set; } }

    /// <summary>An agreement stays "Pending" (its approval_url leads to the plan's cancel URL) until a test marks its token paid.</summary>
    public class Agreement : PayPalSerializableObject
    {
        public string id { get; set; }
        public string state { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string start_date { get; set; }
        public Payer payer { get; set; }
        public Plan plan { get; set; }
        public string token { get; set; }
        public List<Links> links { get; set; }

        /// <summary>Needs an ACTIVE plan; returns the agreement with its token and approval_url.</summary>
        public Agreement Create(APIContext apiContext)
        {
            var p = BillingStore.Get<Plan>(apiContext, plan?.id);
            if (p.state != "ACTIVE") throw new PayPalException("VALIDATION_ERROR: plan " + p.id + " is not active.");
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(start_date)) throw new PayPalException("VALIDATION_ERROR: name and start_date are required.");
            token = BillingStore.NewId("EC-");
            state = "Pending";
            plan = p;
            links = BillingStore.Approval(p.merchant_preferences?.cancel_url, token);
            return BillingStore.Put(token, this);
        }

        public static Agreement Execute(APIContext apiContext, string token)
        {
            var a = BillingStore.Get<Agreement>(apiContext, token);
            if (!BillingStore.IsPaid(token)) throw new PayPalException("PAYMENT_NOT_APPROVED: the payer has not approved agreement " + token + ".");
            if (a.id != null) throw new PayPalException("AGREEMENT_ALREADY_EXECUTED: " + a.id);
            a.id = BillingStore.NewId("I-");
            a.state = "Active";
            BillingStore.Put(token, a);
            return BillingStore.Put(a.id, a);
        }

        public static Agreement Get(APIContext apiContext, string agreementId) => BillingStore.Get<Agreement>(apiContext, agreementId);

        /// <summary>
        /// The note in agreementStateDescriptor is ignored here, while PayPal's SDK sends it with
        /// the cancel request.
        /// </summary>
        public static void Cancel(APIContext apiContext, string agreementId, AgreementStateDescriptor agreementStateDescriptor)
        {
            var a = BillingStore.Get<Agreement>(apiContext, agreementId);
            if (a.state != "Active") throw new PayPalException("STATUS_INVALID: agreement " + agreementId + " is " + a.state + ".");
            a.state = "Cancelled";
            BillingStore.Put(a.token, a);
            BillingStore.Put(a.id, a);
        }
    }
}
