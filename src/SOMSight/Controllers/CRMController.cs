/*
 * Starts data exchanges between the application and a CRM, both through actions that each run one
 * service-level sync and through a queue processor. SyncronizeCRMQueue reads pending queue items,
 * loads the user of each, and dispatches on the item's TypeActivity to update the CRM lead's data,
 * its status, its assessment status, or to add an activity. The CRM lead id is always taken from
 * the user's UserName parsed as a Guid. The CRM owner for leads and activities comes from the
 * configured default owner id.
 */
using ISOMSightServices;
using ISOMSightServices.Users;
using SOMSightModels;
using SOMSightModels.CRM;
using SOMSightModels.Shared;
using SOMSightModels.Users;
using SOMSightModels.Utils;
using System;
using System.Configuration;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    public class CRMController : Controller
    {
        #region Variable

        private readonly ICRMServices _CRMServices;
        private readonly ICountryService _countryService;
        private readonly IUserService _userService;
        private readonly ICampaignService _campaignService;
        private readonly IStatesService _statesService;
        private readonly ICRMSynchronizeService _CRMSynchronizeService;
        private readonly SOMSightModels.Utils.IConfigUtility configUtility;
        private readonly IUserMigrationService _userMigrationService;

        #endregion

        #region Constructor
        public CRMController(ICRMServices pICRMServices, ICountryService pCountryService, IUserService pUserService, ICampaignService pCampaignService,
            IStatesService pStatesServices, ICRMSynchronizeService pCRMSynchronizeService,
            SOMSightModels.Utils.IConfigUtility pConfigUtility, IUserMigrationService pUserMigrationService)
        {
            _CRMServices = pICRMServices;
            _countryService = pCountryService;
            _userService = pUserService;
            _campaignService = pCampaignService;
            _statesService = pStatesServices;
            _CRMSynchronizeService = pCRMSynchronizeService;
            configUtility = pConfigUtility;
            _userMigrationService = pUserMigrationService;

        }
        #endregion

        #region methods

        #region Actions
        // GET: CRM
        public async Task<ActionResult> Index()
        {
            var data = _CRMServices.GetCRMLeadById(new Guid("3B241878-A3F6-E911-A840-000D3A17CE77"));

            return View();
        }

        public async Task<ActionResult> IndexPruebas()
        {
            return View();
        }

        /// <summary>
        /// Each Syncronize action awaits one service sync and then renders its view.
        /// </summary>
        public async Task<ActionResult> SyncronizeCountries()
        {
            await _countryService.SyncronizeCRM();
            return View();
        }

        public async Task<ActionResult> SyncronizeStates()
        {
            await _statesService.SyncronizeCRM();
            return View();
        }

        public async Task<ActionResult> SyncronizeCampaings()
        {
            await _campaignService.SyncronizeCampaings();

            return View();
        }

        /// <summary>
        /// Returns no view; it only awaits the campaign deletion in the CRM.
        /// </summary>
        public async Task DeleteCampaings()
        {
            await _campaignService.DeleteCampaingsFromCRM();
        }

        public async Task<ActionResult> SyncronizeUsers()
        {
            await _userService.SyncronizeUsers();
            return View();
        }

        public async Task<ActionResult> SyncronizeLeadsCRMSomsight()
        {
            await _CRMServices.SyncronizeLeadsCRMtoSomsight();
            return View();
        }

        /// <summary>
        /// Processes items one at a time in the order the service returns them.
        /// </summary>
        [HttpPost]
        public async Task SyncronizeCRMQueue()
        {
            var data = await _CRMSynchronizeService.GetAllCRMQueueAsync();
            foreach (var item in data)
            {
                // Any exception for an item (user lookup, Guid parsing, CRM call) is caught here,
                // so the loop moves on to the next item and this item is not marked.
                try
                {
                    // The user is loaded for every item; its UserName must parse as a Guid, or new
                    // Guid throws and the item falls into the catch.
                    var _User = await _userService.GetbyUserIdAsync(item.UserId);
                    // TypeActivity is stored as an int and compared with CRMSynchronizeType
                    // values; a value matching no case does nothing, yet the item is still marked
                    // below.
                    switch (item.TypeActivity)
                    {
                        case (int)CRMSynchronizeType.UpdateUser:
                            await UpdateCRMUserAsync(item.UserId);
                            break;
                        case (int)CRMSynchronizeType.UpdateStatusLeadNewlyCreatedUser:
                            // A newly created user moves the lead to the status for a pending
                            // email.
                            await UpdateCRMLeadStatusSomsightAsync(new Guid(_User.UserName), CRMSOMSightStatusCode.NewlyCreatedUserEmailPending);
                            break;
                        case (int)CRMSynchronizeType.UpdateAssessmentStatusBulkAutoFill:
                            // Each assessment case maps one queue type to one
                            // CRMAssessmentStatusCode and sends it for the user's lead.
                            UpdateCRMLeadStatusAssessmentAsync(new Guid(_User.UserName), CRMAssessmentStatusCode.BulkAutoFill);
                            break;
                        case (int)CRMSynchronizeType.UpdateAssessmentStatusCommitmentCreated:
                            UpdateCRMLeadStatusAssessmentAsync(new Guid(_User.UserName), CRMAssessmentStatusCode.CommitmentCreatedPart2);
                            break;
                        case (int)CRMSynchronizeType.UpdateAssessmentStatusCommitmentNeeded:
                            UpdateCRMLeadStatusAssessmentAsync(new Guid(_User.UserName), CRMAssessmentStatusCode.CommitmentNeeded);
                            break;
                        case (int)CRMSynchronizeType.UpdateAssessmentStatusCompleteAssessment:
                            UpdateCRMLeadStatusAssessmentAsync(new Guid(_User.UserName), CRMAssessmentStatusCode.CompleteAssessment);
                            break;
                        case (int)CRMSynchronizeType.UpdateAssessmentStatusManualDataImport:
                            UpdateCRMLeadStatusAssessmentAsync(new Guid(_User.UserName), CRMAssessmentStatusCode.ManualDataImport);
                            break;
                        case (int)CRMSynchronizeType.UpdateAssessmentStatusManualFirstStart:
                            UpdateCRMLeadStatusAssessmentAsync(new Guid(_User.UserName), CRMAssessmentStatusCode.ManualFirstSteps);
                            break;
                        case (int)CRMSynchronizeType.UpdateAssessmentStatusManualMigration:
                            UpdateCRMLeadStatusAssessmentAsync(new Guid(_User.UserName), CRMAssessmentStatusCode.ManualMigrationAndOwnerSet);
                            break;
                        case (int)CRMSynchronizeType.InsertActivity:
                            await InsertCRMActivity(new Guid(_User.UserName), item);
                            break;
                    }
                    // The item is marked only once its case finished without an exception.
                    await _CRMSynchronizeService.updateStateCRMQueueAsync(item.Id);
                }
                catch { }
            }
        }

        /// <summary>
        /// Rebuilds the whole CRM lead from the user's profile and sends it as an update.
        /// </summary>
        public async Task UpdateCRMUserAsync(Guid UserId)
        {
            var _User = await _userService.GetbyUserIdAsync(UserId);
            // Country and state are translated to their CRM ids and become Guid.Empty when the
            // user has none; the campaign uses the campaign's CRM id when the user has a
            // CampaignId; Subject and WebSiteUrl are always sent empty.
            CRMLeadDTO _data = new CRMLeadDTO
            {
                Id = new Guid(_User.UserName),
                CompanyName = _User.CompanyName,
                FirstName = _User.ContactName,
                LastName = _User.ContactLastName,
                Email = _User.Email,
                Telephone = _User.Telephone,
                Subject = string.Empty,
                JobTitle = _User.JobPosition,
                WebSiteUrl = string.Empty,
                City = _User.City,
                CountryId = _User.CountryId.HasValue ? await _countryService.GetCRMIdByCountryIdAsync(_User.CountryId.Value) : Guid.Empty,
                StateId = _User.StateId.HasValue ? await _statesService.GetCRMIdByStateIdAsync(_User.StateId.Value) : Guid.Empty,
                NumberOfEmployees = _User.NroOfEmployees,
                NumberOfPCs = _User.NroDevices,
                CampaignId = _User.CampaignId.HasValue ? (await _campaignService.GetCampaignByIdAsync(_User.CampaignId.Value)).CRMCampaignId.Value : Guid.Empty,
                Ownerid = new Guid(configUtility.GetDefaultCrmOwnerId()),
                Linkedin = _User.Linkedin,
                Facebook = _User.Facebook,
                Instagram = _User.Instagram,
                Youtube = _User.Youtube,
                Twitter = _User.Twitter,
                Google = _User.Google,
                PersonalMail1 = _User.PersonalMail1,
                PersonalMail2 = _User.PersonalMail2,
                PersonalMail3 = _User.PersonalMail3,
            };

            // The built lead is sent with false as the second argument.
            await _CRMServices.UpdateCRMLeadAsync(_data, false);
        }

        public async Task UpdateCRMLeadStatusSomsightAsync(Guid pLeadId, CRMSOMSightStatusCode pStatusCode)
        {
            // Forwards the lead id and status code to the CRM service unchanged.
            await _CRMServices.UpdateCRMLeadStatusReasonAsync(pLeadId, pStatusCode);
        }

        public void UpdateCRMLeadStatusAssessmentAsync(Guid pLeadId, CRMAssessmentStatusCode pStatusAssessmentCode)
        {
            _CRMServices.UpdateAssessmentStatus(pLeadId, pStatusAssessmentCode);
        }

        public async Task InsertCRMActivity(Guid pLeadId, CRMQueueDTO pCRMQueueDTO)
        {
            // The queue item's Value becomes the task subject and Value2 its description, attached
            // to the given lead.
            CRMTask _CRMTask = new CRMTask
            {
                Subject = pCRMQueueDTO.Value,
                Description = pCRMQueueDTO.Value2,
                OwnerId = new Guid(configUtility.GetDefaultCrmOwnerId()),
                LeadId = pLeadId
            };
            await _CRMServices.InsertCRMActivityAsync(_CRMTask);
        }

        [HttpPost]
        public async Task UpdateCRMLeads()
        {
            // The DefaultLanguage app setting is passed to the lead update.
            await _userMigrationService.UpdateLeads(ConfigurationManager.AppSettings.Get("DefaultLanguage"));
        }
        #endregion
        #endregion
    }
}
