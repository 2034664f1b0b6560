using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xrm.Sdk;
using SOMSightModels.CRM;

namespace ISOMSightServices
{
    /// <summary>
    /// ICRMServices: the records of the CRM (leads, campaigns, tasks, countries, states)
    /// </summary>
    public interface ICRMServices
    {
        CRMLeadDTO GetCRMLeadById(Guid pLeadId);

        Guid? InsertCRMCampaign(CRMCampaignDTO pCampaign);

        Task InsertCRMActivityAsync(CRMTask pTask);

        Task SyncronizeLeadsCRMtoSomsight();

        /// <summary>
        /// Creates the lead when pCreate, else updates it
        /// </summary>
        Task UpdateCRMLeadAsync(CRMLeadDTO pLead, bool pCreate);

        Task UpdateCRMLeadStatusReasonAsync(Guid pLeadId, CRMSOMSightStatusCode pStatusCode);

        void UpdateAssessmentStatus(Guid pLeadId, CRMAssessmentStatusCode pStatusCode);

        /// <summary>
        /// Updates the record when its Id is set, else creates it; answers its id
        /// </summary>
        Guid SaveCRMRecord(Entity pRecord);

        IEnumerable<Entity> GetCRMRecords(string pEntityName);

        void DeleteCRMRecord(string pEntityName, Guid pId);
    }
}
