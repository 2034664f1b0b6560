// Stand-in for the PayPal .NET SDK (PayPal.Api): a billing stand-in that keeps payments, plans, agreements
// and webhook events in memory and never takes money; only PayPalTestHooks (called by tests) marks one paid.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace PayPal
{
    public class PayPalException : Exception
    {
        public PayPalException(string message) : base(message) { }
    }
}

namespace PayPal.Api
{
    public class APIContext
    {
        public APIContext() { }
        public APIContext(string accessToken) { AccessToken = accessToken; }
        public string AccessToken { get; set; }
    }

    public abstract class PayPalSerializableObject
    {
        public string ConvertToJson() => JsonConvert.SerializeObject(this, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
    }

    /// <summary>For tests only: stands for the payer's approval and for PayPal's webhook deliveries.</summary>
    public static class PayPalTestHooks
    {
        /// <summary>Marks a payment (by id) or an agreement (by token) approved by the payer, so Execute succeeds.</summary>
        public static void MarkPaid(string id)
        {
            if (!BillingStore.Exists<Payment>(id) && !BillingStore.Exists<Agreement>(id)) throw new ArgumentException("No payment or agreement " + id, nameof(id));
            BillingStore.Paid[id] = true;
        }

        /// <summary>Registers an event that WebhookEvent.Get will return; returns its id.</summary>
        public static string RegisterWebhookEvent(string eventType, object resource)
        {
            var e = new WebhookEvent { id = BillingStore.NewId("WH-"), event_type = eventType, resource = resource, create_time = BillingStore.Now() };
            BillingStore.Events[e.id] = e;
            return e.id;
        }
    }

    static class BillingStore
    {
        static readonly ConcurrentDictionary<string, string> items = new ConcurrentDictionary<string, string>();
        internal static readonly ConcurrentDictionary<string, bool> Paid = new ConcurrentDictionary<string, bool>();
        internal static readonly ConcurrentDictionary<string, WebhookEvent> Events = new ConcurrentDictionary<string, WebhookEvent>();

        internal static string NewId(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 20).ToUpperInvariant();
        internal static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
        internal static bool Exists<T>(string id) => id != null && items.ContainsKey(typeof(T).Name + ":" + id);
        internal static bool IsPaid(string id) => id != null && Paid.ContainsKey(id);

        internal static void Check(APIContext apiContext)
        {
            if (apiContext == null) throw new ArgumentNullException(nameof(apiContext));
        }

        /// <summary>Stores a copy and returns another, as a server would.</summary>
        internal static T Put<T>(string id, T value)
        {
            var json = JsonConvert.SerializeObject(value);
            items[typeof(T).Name + ":" + id] = json;
            return JsonConvert.DeserializeObject<T>(json);
        }

        internal static T Get<T>(APIContext apiContext, string id)
        {
            Check(apiContext);
            if (id == null || !items.TryGetValue(typeof(T).Name + ":" + id, out var json))
                throw new PayPalException("INVALID_RESOURCE_ID: " + typeof(T).Name + " " + id + " not found.");
            return JsonConvert.DeserializeObject<T>(json);
        }

        internal static IEnumerable<T> All<T>() =>
            items.Where(i => i.Key.StartsWith(typeof(T).Name + ":", StringComparison.Ordinal)).Select(i => JsonConvert.DeserializeObject<T>(i.Value));

        internal static List<Links> Approval(string url, string token) =>
            url == null ? new List<Links>() : new List<Links> { new Links { rel = "approval_url", method = "REDIRECT", href = url + (url.Contains("?") ? "&" : "?") + "token=" + token } };
    }
}
