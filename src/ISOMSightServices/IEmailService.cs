/*
 * Sends one email for a tenant, using the DefaultMail account type unless another is given.
 */
using System;
using System.Threading.Tasks;
using SOMSightModels.Email;

namespace ISOMSightServices
{
    public interface IEmailService
    {

        Task SendEmailAsync(Email pEmail, Guid pTenantId, EmailAccountConfigurationType pAccountType = EmailAccountConfigurationType.DefaultMail);
    }
}
