/*
 * Content for a notification email: a name, opening and closing texts, and the user session.
 */
using System;
using SOMSight.Models.Account;

namespace SOMSight.Models.Company
{
    public class NotificationEmailVM
    {
        public string FinalText { get; set; }

        public string IntroduceText { get; set; }

        public string Name { get; set; }

        public UserSession user { get; set; }
    }
}
