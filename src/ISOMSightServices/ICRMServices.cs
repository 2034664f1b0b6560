using System;
using System.Threading.Tasks;
using SOMSightModels.CRM;

namespace ISOMSightServices
{
    /// <summary>
    /// ICRMServices
    /// </summary>
    public interface ICRMServices
    {
        CRMLeadDTO GetCRMLeadById(Guid pLeadId);

        Guid? InsertCRMCampaign(CRMCampaignDTO pCampaign);

        Task InsertCRMActivityAsync(CRMTask pTask);

        Task SyncronizeLeadsCRMtoSomsight();

        Task UpdateCRMLeadAsync(CRMLeadDTO pLead, bool pFlag);

        Task UpdateCRMLeadStatusReasonAsync(Guid pLeadId, CRMSOMSightStatusCode pStatusCode);

        void UpdateAssessmentStatus(Guid pLeadId, CRMAssessmentStatusCode pStatusCode);
    }
}
