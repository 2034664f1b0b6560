using System;
using System.Threading.Tasks;
using ISOMSightServices;
using SOMSightModels.CRM;

namespace SOMSightServices.CRM
{
    /// <summary>
    /// CRMService
    /// </summary>
    public class CRMService : ICRMServices
    {
        public CRMLeadDTO GetCRMLeadById(Guid pLeadId)
        {
            throw new NotImplementedException();
        }

        public Guid? InsertCRMCampaign(CRMCampaignDTO pCampaign)
        {
            throw new NotImplementedException();
        }

        public Task InsertCRMActivityAsync(CRMTask pTask)
        {
            throw new NotImplementedException();
        }

        public Task SyncronizeLeadsCRMtoSomsight()
        {
            throw new NotImplementedException();
        }

        public Task UpdateCRMLeadAsync(CRMLeadDTO pLead, bool pFlag)
        {
            throw new NotImplementedException();
        }

        public Task UpdateCRMLeadStatusReasonAsync(Guid pLeadId, CRMSOMSightStatusCode pStatusCode)
        {
            throw new NotImplementedException();
        }

        public void UpdateAssessmentStatus(Guid pLeadId, CRMAssessmentStatusCode pStatusCode)
        {
            throw new NotImplementedException();
        }
    }
}
