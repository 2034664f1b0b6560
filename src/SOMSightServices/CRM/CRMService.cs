/*
 * Reads and writes CRM records through a CrmServiceClient built from the provider's connection
 * string, opening a new client for each operation and disposing it afterwards. SaveCRMRecord is
 * the shared write path: an empty id creates a record, and any other id updates it. Lead data
 * moves both ways. UpdateCRMLeadAsync pushes a full lead, and SyncronizeLeadsCRMtoSomsight pulls
 * every lead into the user repository. The Task-returning methods do their work synchronously and
 * return completed tasks.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using ISOMSightRepositories.Users;
using ISOMSightServices;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using Microsoft.Xrm.Tooling.Connector;
using SOMSightModels.CRM;
using SOMSightServices.Utils;

namespace SOMSightServices.CRM
{
    /// <summary>
    /// CRMService: the CRM (Dynamics) through CrmServiceClient over the "MyCRMServer" connection string. A user is the lead whose id is
    /// the user's UserName; countries and states are new_country and new_state records
    /// </summary>
    public class CRMService : ICRMServices
    {
        private readonly ICRMProvider crmProvider;
        private readonly IUserRepository userRepository;

        public CRMService(ICRMProvider pCRMProvider, IUserRepository pUserRepository)
        {
            crmProvider = pCRMProvider;
            userRepository = pUserRepository;
        }

        public CRMLeadDTO GetCRMLeadById(Guid pLeadId)
        {
            try
            {
                // The full column set is requested, though ToLead keeps only the fields it maps.
                using (var _client = Client())
                    return ToLead(_client.Retrieve("lead", pLeadId, new ColumnSet(true)));
            }
            catch (FaultException<OrganizationServiceFault>)
            {
                // An OrganizationServiceFault from the CRM maps to null; other exceptions still
                // propagate.
                return null;
            }
        }

        public Guid? InsertCRMCampaign(CRMCampaignDTO pCampaign)
        {
            // No id is set, so SaveCRMRecord creates the campaign and returns its new id.
            return SaveCRMRecord(new Entity("campaign") { ["name"] = pCampaign.Name, ["ownerid"] = new EntityReference("systemuser", pCampaign.Ownerid) });
        }

        public Task InsertCRMActivityAsync(CRMTask pTask)
        {
            // The task is linked to its lead through regardingobjectid and assigned to the given
            // owner. The new id is discarded.
            SaveCRMRecord(new Entity("task")
            {
                ["subject"] = pTask.Subject,
                ["description"] = pTask.Description,
                ["ownerid"] = new EntityReference("systemuser", pTask.OwnerId),
                ["regardingobjectid"] = new EntityReference("lead", pTask.LeadId)
            });
            return Task.CompletedTask;
        }

        public async Task SyncronizeLeadsCRMtoSomsight()
        {
            // Every lead is read in one query and handed to the repository one at a time, awaiting
            // each update before the next.
            foreach (var _lead in GetCRMRecords("lead"))
                await userRepository.UpdateFromCRMLeadAsync(ToLead(_lead));
        }

        public Task UpdateCRMLeadAsync(CRMLeadDTO pLead, bool pCreate)
        {
            // The entity carries pLead.Id in both cases, so a create gives the new lead that id.
            // Empty ids in country, state, campaign and owner become null lookups.
            var _lead = new Entity("lead", pLead.Id)
            {
                ["companyname"] = pLead.CompanyName, ["firstname"] = pLead.FirstName, ["lastname"] = pLead.LastName, ["emailaddress1"] = pLead.Email,
                ["telephone1"] = pLead.Telephone, ["subject"] = pLead.Subject, ["jobtitle"] = pLead.JobTitle, ["websiteurl"] = pLead.WebSiteUrl,
                ["address1_city"] = pLead.City, ["numberofemployees"] = pLead.NumberOfEmployees, ["new_numberofpcs"] = pLead.NumberOfPCs,
                ["new_countryid"] = Reference("new_country", pLead.CountryId), ["new_stateid"] = Reference("new_state", pLead.StateId),
                ["campaignid"] = Reference("campaign", pLead.CampaignId), ["ownerid"] = Reference("systemuser", pLead.Ownerid),
                ["new_linkedin"] = pLead.Linkedin, ["new_facebook"] = pLead.Facebook, ["new_instagram"] = pLead.Instagram, ["new_youtube"] = pLead.Youtube,
                ["new_twitter"] = pLead.Twitter, ["new_google"] = pLead.Google, ["new_personalmail1"] = pLead.PersonalMail1,
                ["new_personalmail2"] = pLead.PersonalMail2, ["new_personalmail3"] = pLead.PersonalMail3
            };
            using (var _client = Client())
            {
                // pCreate chooses the call directly, instead of the Guid.Empty test in
                // SaveCRMRecord.
                if (pCreate) _client.Create(_lead); else _client.Update(_lead);
            }
            return Task.CompletedTask;
        }

        public Task UpdateCRMLeadStatusReasonAsync(Guid pLeadId, CRMSOMSightStatusCode pStatusCode)
        {
            // Only statuscode is sent, so the lead's other fields stay as they are. The enum's
            // integer becomes the option value.
            SaveCRMRecord(new Entity("lead", pLeadId) { ["statuscode"] = new OptionSetValue((int)pStatusCode) });
            return Task.CompletedTask;
        }

        public void UpdateAssessmentStatus(Guid pLeadId, CRMAssessmentStatusCode pStatusCode)
        {
            SaveCRMRecord(new Entity("lead", pLeadId) { ["new_assessmentstatus"] = new OptionSetValue((int)pStatusCode) });
        }

        public Guid SaveCRMRecord(Entity pRecord)
        {
            using (var _client = Client())
            {
                // Example: new Entity("campaign") has Guid.Empty, so it is created and the CRM's
                // new id is returned. An entity built with an id is updated, and that same id is
                // returned.
                if (pRecord.Id == Guid.Empty)
                    return _client.Create(pRecord);
                _client.Update(pRecord);
                return pRecord.Id;
            }
        }

        public IEnumerable<Entity> GetCRMRecords(string pEntityName)
        {
            using (var _client = Client())
                return _client.RetrieveMultiple(new QueryExpression(pEntityName) { ColumnSet = new ColumnSet(true) }).Entities;
        }

        public void DeleteCRMRecord(string pEntityName, Guid pId)
        {
            using (var _client = Client())
                _client.Delete(pEntityName, pId);
        }

        private CrmServiceClient Client()
        {
            return new CrmServiceClient(crmProvider.GetCRMconnectionStrings());
        }

        private static EntityReference Reference(string pEntityName, Guid pId)
        {
            // Guid.Empty means there is no related record, so the attribute is set to null rather
            // than to a reference with an empty id.
            return pId == Guid.Empty ? null : new EntityReference(pEntityName, pId);
        }

        private static CRMLeadDTO ToLead(Entity pLead)
        {
            // Only the id, name, contact, job title and city fields are mapped; the DTO's other
            // fields keep their defaults.
            return new CRMLeadDTO
            {
                Id = pLead.Id,
                CompanyName = pLead.GetAttributeValue<string>("companyname"),
                FirstName = pLead.GetAttributeValue<string>("firstname"),
                LastName = pLead.GetAttributeValue<string>("lastname"),
                Email = pLead.GetAttributeValue<string>("emailaddress1"),
                Telephone = pLead.GetAttributeValue<string>("telephone1"),
                JobTitle = pLead.GetAttributeValue<string>("jobtitle"),
                City = pLead.GetAttributeValue<string>("address1_city")
            };
        }
    }
}
