using System;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels.Email;

namespace SOMSightServices.Utils
{
    /// <summary>
    /// EmailService
    /// </summary>
    public class EmailService : IEmailService
    {

        public Task SendEmailAsync(Email pEmail, Guid pTenantId, EmailAccountConfigurationType pAccountType = EmailAccountConfigurationType.DefaultMail)
        {
            throw new NotImplementedException();
        }
    }
}
