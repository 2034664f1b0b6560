// Stand-in for PayPal.Api payments (Payment, Authorization and their parts), kept by the in-memory billing stand-in.
using System.Collections.Generic;
using System.Linq;

namespace PayPal.Api
{
    /// <summary>A payment stays "created" (its approval_url leads to the cancel URL) until a test marks it paid; Execute then approves it.</summary>
    public class Payment : PayPalSerializableObject
    {
        public string id { get; set; }
        public string intent { get; set; }
        public string state { get; set; }
        public string create_time { get; set; }
        public Payer payer { get; set; }
        public List<Transaction> transactions { get; set; }
        public RedirectUrls redirect_urls { get; set; }
        public List<Links> links { get; set; }

        public Payment Create(APIContext apiContext)
        {
            BillingStore.Check(apiContext);
            if (string.IsNullOrEmpty(intent) || transactions == null || !transactions.Any(t => t?.amount != null) || redirect_urls?.cancel_url == null)
                throw new PayPalException("VALIDATION_ERROR: intent, transactions with an amount and redirect_urls are required.");
            id = BillingStore.NewId("PAYID-");
            state = "created";
            create_time = BillingStore.Now();
            links = BillingStore.Approval(redirect_urls.cancel_url, id);
            return BillingStore.Put(id, this);
        }

        public Payment Execute(APIContext apiContext, PaymentExecution paymentExecution)
        {
            var p = BillingStore.Get<Payment>(apiContext, id);
            if (string.IsNullOrEmpty(paymentExecution?.payer_id)) throw new PayPalException("VALIDATION_ERROR: payer_id is required.");
            if (!BillingStore.IsPaid(id)) throw new PayPalException("PAYMENT_NOT_APPROVED_FOR_EXECUTION: the payer has not approved payment " + id + ".");
            if (p.state != "created") throw new PayPalException("PAYMENT_ALREADY_DONE: payment " + id + " is " + p.state + ".");
            p.state = "approved";
            // Only the authorize intent gets related resources here; with intent sale the live API
            // attaches a sale, which this stub never does.
            if (p.intent == "authorize")
                foreach (var t in p.transactions.Where(t => t != null))
                {
                    var authId = BillingStore.NewId("AUTH-");
                    var a = BillingStore.Put(authId, new Authorization { id = authId, state = "authorized", parent_payment = id, amount = t.amount });
                    t.related_resources = new List<RelatedResources> { new RelatedResources { authorization = a } };
                }
            return BillingStore.Put(id, p);
        }

        public static Payment Get(APIContext apiContext, string paymentId) => BillingStore.Get<Payment>(apiContext, paymentId);
    }

    public class Authorization : PayPalSerializableObject
    {
        public string id { get; set; }
        public string state { get; set; }
        public string parent_payment { get; set; }
        public Amount amount { get; set; }

        public static Authorization Get(APIContext apiContext, string authorizationId) => BillingStore.Get<Authorization>(apiContext, authorizationId);
    }

    public class Payer { public string payment_method { get; set; } }
    public class PaymentExecution { public string payer_id { get; set; } }
    public class Amount { public string currency { get; set; } public string total { get; set; } }
    public class RedirectUrls { public string return_url { get; set; } public string cancel_url { get; set; } }
    public class Links { public string href { get; set; } public string rel { get; set; } public string method { get; set; } }
    /// <summary>
    /// Only the authorization member exists here; the SDK's RelatedResources also carries sale,
    /// capture, refund and order.
    /// </summary>
    public class RelatedResources { public Authorization authorization { get; set; } }

    public class Transaction
    {
        public Amount amount { get; set; }
        public string description { get; set; }
        public List<RelatedResources> related_resources { get; set; }
    }
}
