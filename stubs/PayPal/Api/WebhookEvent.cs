// Stand-in for PayPal.Api.WebhookEvent: events exist only when a test registers them (PayPalTestHooks).
namespace PayPal.Api
{
    public class WebhookEvent : PayPalSerializableObject
    {
        public string id { get; set; }
        public string create_time { get; set; }
        public string event_type { get; set; }
        public object resource { get; set; }

        /// <summary>
        /// Returns only test-registered events from memory; the SDK calls PayPal's API.
        /// </summary>
        public static WebhookEvent Get(APIContext apiContext, string webhookEventId)
        {
            BillingStore.Check(apiContext);
            if (webhookEventId == null || !BillingStore.Events.TryGetValue(webhookEventId, out var e))
                throw new PayPalException("INVALID_RESOURCE_ID: webhook event " + webhookEventId + " not found.");
            return e;
        }
    }
}
