/*
 * Email account configuration kinds, numbered implicitly from 0 in declared order.
 */
using System;

namespace SOMSightModels.Email
{
    public enum EmailAccountConfigurationType
    {
        AmazoneSes,
        DefaultMail,
        NoReply,
        TENANT_ADMINISTRATION
    }
}
