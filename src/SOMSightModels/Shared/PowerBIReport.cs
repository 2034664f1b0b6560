/*
 * Four report names, implicitly numbered 0 to 3 in declared order.
 */
using System;

namespace SOMSightModels.Shared
{
    public enum PowerBIReport
    {
        LeadNurturingDetailView,
        LeadNurturingGeneralView,
        PersonalReport,
        SocialListening
    }
}
