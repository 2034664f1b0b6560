/*
 * Serves the measurement-platform area for the two agent-based clients, SAMLive and SAM360. Index
 * sends a user who has not yet downloaded the chosen agent to the download page, and otherwise
 * asks a service for an external URL that the Board view shows. AgentDownloaded records the
 * download, queues follow-up activities for CRM synchronization, emails the consultants, reloads
 * the user into the session and then redirects back to Index with the same id. Other actions
 * stream the manual and agent files and show an admin view of a given user's board.
 */
using AutoMapper;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSightModels;
using SOMSight.Models.Account;
using SOMSightModels.Email;
using SOMSightModels.SAMLive;
using SOMSightModels.Shared;
using SOMSightModels.Users;
using SOMSightModels.Utils;
using ISOMSightServices;
using ISOMSightServices.Users;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using SOMSight.Models.Company;
using System.Web.Configuration;
using System.Web.Hosting;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Class-level Authorize requires a signed-in user; the individual actions add their own
    /// filters on top.
    /// </summary>
    [Authorize]
    public class MyPlatformController : BaseController
    {
        private ITranslatorService translatorService;
        private ISessionState sessionState;
        private readonly IUserService userService;
        private IChooseAnActionService chooseAnActionService;
        private readonly IEmailService emailService;
        private readonly IConfigUtility configUtility;
        private readonly ICRMServices CRMServices;
        private readonly ICRMSynchronizeService _CRMSynchronizeService;

        public MyPlatformController(ITranslatorService pTranslatorService,
            ISessionState pSessionState,
            IChooseAnActionService pChooseAnActionServie,
            IUserService pUserService,
            IEmailService pEmailService,
            IConfigUtility pConfigUtility,
            ICRMServices pCRMServices, 
            ICRMSynchronizeService pCRMSynchronizeService)
        {
            this.translatorService = pTranslatorService;
            this.sessionState = pSessionState;
            this.chooseAnActionService = pChooseAnActionServie;
            this.userService = pUserService;
            this.emailService = pEmailService;
            configUtility = pConfigUtility;
            CRMServices = pCRMServices;
            _CRMSynchronizeService = pCRMSynchronizeService;

            // Each new controller instance stores language id 1 under SELECTED_LANGUAGE_ID, the
            // key DownloadManual reads later in the request.
            this.sessionState.Store("SELECTED_LANGUAGE_ID", 1);
        }

        [AuthorizationFilter]
        [ModularityValidationFilter]
        public async Task<ActionResult> Index(int id)
        {
            UserSession _userData = this.Session.GetCurrentUser();

            // The submodule id is passed to every view this action renders, including the redirect
            // targets' absence of it.
            this.ViewBag.MyPlatformSubmodule = id;

            // The id is cast to MyPlatformClients; only SamLive and Sam360 get a board, and any
            // other id goes to MyBoard.
            if (MyPlatformClients.SamLive == (MyPlatformClients)id)
            {
                // Until the agent is marked as downloaded in the session, the plain Index view is
                // shown instead of the board.
                if (!_userData.HasDownloadedSAMLiveAgent) return View("Index");

                return await GetMeasurePlatformAsync(id, _userData);
            }

            if (MyPlatformClients.Sam360 == (MyPlatformClients)id)
            {
                if (!_userData.HasDownloadedSAM360Agent) return View("Index");

                return await GetMeasurePlatformAsync(id, _userData);
            }
            else
                return RedirectToAction("Index", "MyBoard");
        }

        private async Task<ActionResult> GetMeasurePlatformAsync(int id, UserSession _userData)
        {
            // Only the fields the URL service needs are filled, and Email is set from UserName.
            UserDTO _userDTO = new UserDTO();
            _userDTO.UserName = _userData.UserName;
            _userDTO.Email = _userData.UserName;
            _userDTO.Id = _userData.Id;

            // An empty or null URL sends the user to MyBoard; otherwise the URL reaches the Board
            // view through ViewBag.
            string url = await chooseAnActionService.GetUrlRedirectMeasureMyPlataformAsync(_userDTO, id);
            if (string.IsNullOrEmpty(url))
            {
                return RedirectToAction("Index", "MyBoard");
            }
            else
            {
                this.ViewBag.MeasureMyPlatformUrl = url;

                return View("Board");
            }
        }

        [AuthorizationFilter]
        public async Task<ActionResult> AgentDownloaded(int pId)
        {
            UserSession _userData = this.Session.GetCurrentUser();


            // The SAMLive and SAM360 agents are marked; other ids mark nothing but still
            // queue CRM work and send the email.
            if (pId == (int)MyPlatformClients.SamLive)
            {
                userService.MarkMeasureMyPlatformAgentDownloadedSAMLive(_userData.Id);
            }
            else if (pId == (int)MyPlatformClients.Sam360)
            {
                userService.MarkMeasureMyPlatformAgentDownloadedSAM360(_userData.Id);
            }

            // The basic-assessment activity is queued once: right after queuing, the user's flag
            // is updated in storage, and the session reload below carries it forward so later
            // calls skip this block.
            if (_userData.HasAssessmentBasic == false)
            {
                await _CRMSynchronizeService.InsertCRMQueueAsync(new CRMQueueDTO
                {
                    UserId = _userData.Id,
                    TypeActivity = (int)ActivityProcess.Assessment_Basic,
                    State = false,
                    EnqueueDate = DateTime.Now
                });
                await userService.UpdateHasAssessmentBasicAsync(_userData.Id);
            }

            // The deactivated-user activity is queued on every call, whatever the id.
            await _CRMSynchronizeService.InsertCRMQueueAsync(new CRMQueueDTO
            {
                UserId = _userData.Id,
                TypeActivity = (int)ActivityProcess.Deactivated_User,
                State = false,
                EnqueueDate = DateTime.Now
            });

            await SendEmailToConsultants(_userData);

            // The user is reloaded from storage so that flags changed above reach the session;
            // tenant, skin, upgrade option and highest plan code are copied from the existing
            // session so they survive the replacement.
            var _user = await userService.GetbyUserNameAsync(_userData.UserName);
            var session = Mapper.Map<UserDTO, UserSession>(_user);
            var current_session = this.Session.GetCurrentUser();
            session.TenantSubdomain = current_session.TenantSubdomain;
            session.TenantId = current_session.TenantId;
            session.TenantSkin = current_session.TenantSkin;

            session.ShowUpgradeOption = current_session.ShowUpgradeOption;
            session.HighestPlanCode = current_session.HighestPlanCode;

            this.Session.SetCurrentUser(session);

            // Redirecting to Index with the same id lets Index decide again using the refreshed
            // session.
            return RedirectToAction("Index", new { id = pId });
        }

        [AuthorizationFilter]
        public async Task<FileResult> DownloadManual(int pId)
        {
            UserSession _userData = this.Session.GetCurrentUser();

            // The language id comes from session state, which the constructor sets to 1.
            string languageId = this.sessionState.Get("SELECTED_LANGUAGE_ID").ToString();

            // The application root path is passed so the service can resolve the manual's location
            // on disk.
            DownloadFileDTO _fileInformation = await chooseAnActionService.GetManualFileInformationAsync(_userData.TenantId, pId, Server.MapPath("~/"), languageId);

            return File(_fileInformation.FilePath, _fileInformation.ContentType, _fileInformation.FileName);
        }

        [AuthorizationFilter]
        public async Task<FileResult> DownloadAgent(int pId)
        {
            DownloadFileDTO _fileInformation;

            try
            {
                // Any exception while locating the agent file makes the action return null instead
                // of a file.
                _fileInformation = await chooseAnActionService.GetAgentFileInformationAsync(this.Session.GetCurrentUser().Id, pId, Server.MapPath("~/App_Data/"));
            }
            catch (Exception)
            {
                return null;
            }

            // The id is read here as MeasureMyPlatformClients: the SAMLive agent is served from a
            // file path, the SAM360 agent from an in-memory byte array, and any other id returns
            // null.
            switch ((MeasureMyPlatformClients)pId)
            {
                case MeasureMyPlatformClients.SAMLiveAgent:
                    return File(_fileInformation.FilePath, _fileInformation.ContentType, _fileInformation.FileName);
                case MeasureMyPlatformClients.SAM360Agent:
                    return File(_fileInformation.ByteArray, _fileInformation.ContentType, _fileInformation.FileName);
                default:
                    return null;
            }
        }

        [AdminAuthFilter("Administrator", "Consultant")]
        public async Task<ActionResult> AdminBoard(Guid pUserId, int pMyPlatformSubmoduleId)
        {
            // Lets an administrator or consultant open a chosen user's board; an empty URL sends
            // them back to AdminCompany.
            string url = await this.chooseAnActionService.GetAdminUrlRedirectMeasureMyPlataformAsync(pUserId, pMyPlatformSubmoduleId);

            if (string.IsNullOrEmpty(url))
            {
                return RedirectToAction("Index", "AdminCompany");
            }
            this.ViewBag.MyPlatformSubmodule = pMyPlatformSubmoduleId;
            this.ViewBag.MeasureMyPlatformUrl = url;

            return View();
        }

        public async Task SendEmailToConsultants(UserSession _userData)
        {
            // The introduction and closing texts are translated formats whose placeholder is
            // filled with the user's company name and tenant name respectively.
            NotificationEmailVM model = new NotificationEmailVM
            {
                Name = "Hello",
                IntroduceText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Click_measure_my_platform_introduce_notification"), _userData.CompanyName),
                FinalText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_FinalText"), _userData.TenantName),
                user = _userData
            };
            // Recipients come from configuration, and the body is the rendered notification Razor
            // view with the model above.
            Email _email = new Email
            {
                EmailTo = configUtility.GetConsultantEmail(),
                EmailCC = configUtility.GetConsultantEmailCCo(),
                Subject = TranslatorHelper.TranslateTextByIdentifier("Click_measure_my_platform_subject_notification"),
                Body = RenderRazorViewToString("AdvancedAssessments/NotificationTemplate", model),
                TenantId = _userData.TenantId
            };
            await emailService.SendEmailAsync(_email, _userData.TenantId);
        }
    }
}
