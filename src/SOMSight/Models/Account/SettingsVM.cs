/*
 * Groups account summary values: the company, the contact, the assigned consultant and their
 * email, the subscription date, promotional-code days and PayPal plan details. SubscriptionDate is
 * nullable, so it may hold no date.
 */
using System;
using System.Web;

namespace SOMSight.Models.Account
{
    public class SettingsVM
    {
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public string AssignedConsultant { get; set; }
        public string ConsultantEmail { get; set; }
        public DateTime? SubscriptionDate { get; set; }
        public bool HasPromotionalCode { get; set; }
        public int PromotionalCodeRemainingDays { get; set; }
        public bool HasPaypalPlan { get; set; }
        public string PaypalBillingAgreementCode { get; set; } 
    }
}
