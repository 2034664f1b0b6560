using System;

namespace SOMSightModels.Shared
{
    /// <summary>
    /// PowerBIReport
    /// </summary>
    public enum PowerBIReport
    {
        LeadNurturingDetailView,
        LeadNurturingGeneralView,
        PersonalReport,
        SocialListening
    }
}
