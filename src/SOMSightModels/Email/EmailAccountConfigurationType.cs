using System;

namespace SOMSightModels.Email
{
    /// <summary>
    /// EmailAccountConfigurationType
    /// </summary>
    public enum EmailAccountConfigurationType
    {
        AmazoneSes,
        DefaultMail,
        NoReply,
        TENANT_ADMINISTRATION
    }
}
