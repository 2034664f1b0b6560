/*
 * Serves a board page limited to users on the Basic plan and an endpoint that emails a consultant
 * on behalf of such a user. Both actions read the logged-in user from the session. MailTrial
 * builds a translated notification, renders it through a Razor template and sends it through the
 * tenant administration mail account. Only after that does it increment the stored trial-request
 * counter and write the updated user back to the session; the client learns the outcome only from
 * a numeric result code.
 */
using ISOMSightServices;
using ISOMSightServices.Users;
using Newtonsoft.Json;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Models.Company;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSightModels.Email;
using SOMSightModels.Shared;
using SOMSightModels.Users;
using SOMSightModels.Utils;
using System;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user; Index also carries the project's
    /// AuthorizationFilter.
    /// </summary>
    [Authorize]
    public class MyBoardController : BaseController
    {
        private readonly IConfigUtility configUtility;
        private readonly IEmailService emailService;
        private readonly IUserService userService;

        public MyBoardController(IConfigUtility pConfigUtility, IEmailService pEmailService, IUserService pUserService)
        {
            this.configUtility = pConfigUtility;
            this.emailService = pEmailService;
            this.userService = pUserService;
        }

        /// <summary>
        /// View Index
        /// </summary>
        /// <returns></returns>
        [AuthorizationFilter]
        public ActionResult Index()
        {
            UserSession userSession = this.Session.GetCurrentUser();

            // Users whose plan status is anything other than Basic are redirected to Plan/Upgrade
            // instead of seeing this view.
            if (userSession.Status != SOMSightPlanStatus.Basic)
            {
                return RedirectToAction("Upgrade", "Plan");
            }

            return View();
        }

        [HttpPost]
        [Authorize]
        public async Task<ActionResult> MailTrial()
        {
            try
            {
                UserSession _userData = Session.GetCurrentUser();

                // Each translated resource string is a format pattern: the subject, name and
                // closing text receive the tenant name, and the introduction receives the company
                // name and the user's email.
                string strSubject = String.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Basic_Finished_Subject"), _userData.TenantName);
                string strTo = configUtility.GetConsultantEmail();
                NotificationEmailVM oNotificationEmailViewModel = new NotificationEmailVM()
                {
                    Name = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Basic_Finished_Name"), _userData.TenantName),
                    IntroduceText = string.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_Basic_Finished_IntroduceText"), _userData.CompanyName, _userData.UserEmail),
                    FinalText = String.Format(TranslatorHelper.TranslateTextByIdentifier("Mail_FinalText"), _userData.TenantName),
                    user = _userData
                };
                // The body is the HTML of the AdvancedAssessments/NotificationTemplate view
                // rendered with the model above; the recipient and CC addresses both come from
                // configuration.
                Email oEmail = new Email
                {
                    EmailTo = strTo,
                    EmailCC = configUtility.GetConsultantEmailCCo(),
                    Subject = strSubject,
                    Body = RenderRazorViewToString("AdvancedAssessments/NotificationTemplate", oNotificationEmailViewModel),
                    TenantId = _userData.TenantId
                };

                await this.emailService.SendEmailAsync(oEmail, _userData.TenantId, EmailAccountConfigurationType.TENANT_ADMINISTRATION);

                //Si todo salió bien, se incrementa en el usuario el contador de peticiones trial
                SOMSightModels.Users.UserDTO userModel = await this.userService.GetbyUserNameAsync(_userData.UserName);
                userModel.NumTrialRequerest = userModel.NumTrialRequerest + 1;
                await this.userService.UpdateUserAsync(userModel);
                // The session copy is updated as well, because later requests read the user from
                // the session and would otherwise still see the old count.
                _userData.NumTrialRequerest = userModel.NumTrialRequerest;

                this.Session.SetCurrentUser(_userData);

                return Json(new { result = 1 }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown while updating the counter after the mail
                // has already gone out, yields result 2; the success path yields 1.
                return Json(new { result = 2 }, JsonRequestBehavior.AllowGet);
            }


        }

    }
}
