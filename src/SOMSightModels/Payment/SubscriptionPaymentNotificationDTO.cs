using System;

namespace SOMSightModels.Payment
{
    /// <summary>
    /// SubscriptionPaymentNotificationDTO
    /// </summary>
    public class SubscriptionPaymentNotificationDTO
    {

    }
}
