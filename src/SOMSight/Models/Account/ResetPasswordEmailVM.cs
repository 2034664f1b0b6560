/*
 * Holds the sender, recipient, subject, header, body, button and regards text, plus the callback
 * URL, for a password-reset email.
 */
using SOMSightServices.Utils;
using System.Web;

namespace SOMSight.Models.Account
{
    public class ResetPasswordEmailVM
    {
        public string From { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }

        public string TitleHeader { get; set; }
        public string IntroduceText { get; set; }
        public string FinalText { get; set; }
        public string ButtonText { get; set; }
        public string RegardsText { get; set; }
        public string CallBackUrl { get; set; }
    }
}
