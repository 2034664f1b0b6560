/*
 * Holds the sender, recipient, subject and text pieces for a registration email, including the
 * company name and a link source URL.
 */
using System.Web;

namespace SOMSight.Models.Account
{
    public class RegisterEmailVM
    {
        public string From { get; set; }
        public string To { get; set; }
        public string Subject { get; set; }

        public string CompanyName { get; set; }
        public string IntroduceText { get; set; }
        public string UrlSrcLink { get; set; }
        public string FinalText { get; set; }
        public string RegardsText { get; set; }
    }
}
