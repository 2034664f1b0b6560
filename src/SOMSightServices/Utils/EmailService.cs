using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Threading.Tasks;
using ISOMSightRepositories;
using ISOMSightServices;
using SOMSightModels.Email;

namespace SOMSightServices.Utils
{
    /// <summary>
    /// Sends the site's mails through SmtpClient as Web.config sets it up (here a pickup directory)
    /// </summary>
    public class EmailService : IEmailService
    {
        private readonly ITenantRepository tenantRepository;

        public EmailService(ITenantRepository pTenantRepository)
        {
            tenantRepository = pTenantRepository;
        }

        /// <summary>
        /// Sends an HTML mail to EmailTo (',' or ';' separated) with EmailCC in copy; the tenant's
        /// administration mails come from the tenant's contact address, the others from the default sender
        /// </summary>
        public async Task SendEmailAsync(Email pEmail, Guid pTenantId, EmailAccountConfigurationType pAccountType = EmailAccountConfigurationType.DefaultMail)
        {
            using (var _message = new MailMessage { Subject = pEmail.Subject, Body = pEmail.Body, IsBodyHtml = true })
            {
                if (pAccountType == EmailAccountConfigurationType.TENANT_ADMINISTRATION)
                {
                    var _tenant = await tenantRepository.GetByIdAsync(pTenantId);
                    if (!string.IsNullOrEmpty(_tenant?.TenantContactEmail1))
                        _message.From = new MailAddress(_tenant.TenantContactEmail1, _tenant.Name);
                }

                foreach (var _to in (pEmail.EmailTo ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                    _message.To.Add(_to.Trim());
                pEmail.EmailCC?.ForEach(x => _message.CC.Add(x));

                using (var _client = new SmtpClient())
                {
                    // Mono's SmtpClient takes only the network settings of <smtp> from the config: the delivery method and pickup directory are set here
                    var _smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                    _client.DeliveryMethod = _smtp.DeliveryMethod;
                    if (_smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                        _client.PickupDirectoryLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _smtp.SpecifiedPickupDirectory.PickupDirectoryLocation);
                    await _client.SendMailAsync(_message);
                }
            }
        }
    }
}
