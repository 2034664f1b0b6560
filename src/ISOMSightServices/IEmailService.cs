using System;
using System.Threading.Tasks;
using SOMSightModels.Email;

namespace ISOMSightServices
{
    /// <summary>
    /// IEmailService
    /// </summary>
    public interface IEmailService
    {

        Task SendEmailAsync(Email pEmail, Guid pTenantId, EmailAccountConfigurationType pAccountType = EmailAccountConfigurationType.DefaultMail);
    }
}
