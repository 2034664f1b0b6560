/*
 * An admin user-management area that turns HTTP requests into calls on user, campaign, country and
 * assessment services and answers with partial views for a client-side page. Index serves the
 * shell; the paged grid, filter panel and per-user assessment grid are then fetched by POST
 * callbacks. Edit, add, delete and clean actions render a form or confirmation first, then post
 * back and reply with either the re-rendered form carrying ModelState errors or a shared
 * "_genericMessage" view. Campaign lists and new users are scoped by the tenant the admin picked
 * in the session, read through Session.GetAdminSelectedTenant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using Microsoft.AspNet.Identity;
using Microsoft.Owin.Security;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Models.Users;
using SOMSight.Utils.Extensions;
using SOMSightModels;
using SOMSightModels.Shared;
using SOMSightModels.Users;
using ISOMSightServices;
using ISOMSightServices.Users;
using SOMSight.Controllers;
using SOMSightModels.DTOs;

namespace SOMSight.Controllers
{
    /// <summary>
    /// Every action passes MultitenantAdminFilter first; actions that also carry AdminAuthFilter
    /// are limited to the role names listed on them, and those marked only "Administrator" cover
    /// creation and all removals.
    /// </summary>
    [MultitenantAdminFilter]
    public class AdminUsersController : BaseController
    {

        /// <summary>
        /// Service dependencies arrive through the constructor and are kept for the controller's
        /// lifetime; each action awaits them directly.
        /// </summary>
        private readonly IUserService userService;
        private readonly IAssessmentService assessmentService;
        private readonly ICountryService countryService;
        private readonly ICampaignService campaignService;
        private readonly IChooseAnActionService chooseAnActionService;
        private ISessionState sessionState;
        private readonly IStatesService statesService;
        public AdminUsersController(IUserService pUserService,
                                    IAssessmentService pAssessmentService,
                                    ICountryService pCountryService,
                                    ICampaignService pCampaignService,
                                    ISessionState pSessionState,
                                    IChooseAnActionService pChooseAnActionService,
                                    IStatesService pStatesService)
        {
            userService = pUserService;
            assessmentService = pAssessmentService;
            countryService = pCountryService;
            campaignService = pCampaignService;
            sessionState = pSessionState;
            chooseAnActionService = pChooseAnActionService;
            statesService = pStatesService;
        }

        [AdminAuthFilter("Administrator", "Consultant", "Tenant Administrator", "Consultant Advanced")]
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public async Task<PartialViewResult> GridListCallBack(int? pPage, int? pPageSize, FilterUserGridVM pFilterModel)
        {
            // Missing paging values fall back to page 1 and a page size of 2, so a request with
            // pPage null and pPageSize 10 yields page 1 of size 10.
            int _pageNumber = pPage ?? 1;
            int _pageSize = pPageSize ?? 2;

            UsersGridVM _model = new UsersGridVM();

            // The same mapped filter feeds both the page query and the count query, so the row
            // list and the pager total always describe the same filtered set.
            FilterUserGridDTO _filterModel = Mapper.Map<FilterUserGridVM, FilterUserGridDTO>(pFilterModel);
            _model.Details = Mapper.Map<IEnumerable<UserDTO>, List<UsersGridVMDetail>>(
                await userService.GetAllUsersAsync(_filterModel, _pageNumber, _pageSize));

            _model.PageSettings = new Utils.Helpers.NSPageSettings();
            _model.PageSettings.page = _pageNumber;
            _model.PageSettings.size = _pageSize;
            // dataItems holds the total match count over all pages, which the grid view needs in
            // order to draw page links.
            _model.PageSettings.dataItems = await userService.GetAllNumberOfItemsAsync(_filterModel);


            return PartialView("_usersGrid", _model);
        }

        [HttpGet]
        [AdminAuthFilter("Administrator", "Consultant", "Tenant Administrator", "Consultant Advanced")]
        public async Task<PartialViewResult> Edit(Guid pId)
        {
            UserDTO _currentUser = await userService.GetbyUserIdAsync(pId);
            EditUserVM _model = Mapper.Map<UserDTO, EditUserVM>(_currentUser);
            IEnumerable<CountryDTO> countryList = countryService.GetAllCountries();
            // Campaign choices come from the tenant the admin selected in the session, not from
            // the edited user's own tenant.
            IEnumerable<CampaignDTO> _campaignsList = await campaignService.GetAllCampaignsByTenantIdAsync(Session.GetAdminSelectedTenant().Id);
            _model.CountryList = new SelectList(countryList, "Id", "CountryName");
            _model.CampaignList = new SelectList(_campaignsList, "Id", "Name");
            // The role dropdown pre-selects the role already stored for the user, matched by exact
            // string equality against each name from RolesDef.GetRoles.
            _model.UserRole = RolesDef.GetRoles().Select(x => new SelectListItem { Text = x, Value = x, Selected = x.Equals(_currentUser.NameRol) });

            return PartialView("_editUser", _model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthFilter("Administrator", "Consultant", "Tenant Administrator", "Consultant Advanced")]
        public async Task<ActionResult> Edit(EditUserVM pModel)
        {
            // The stored user is loaded again because its NameRol is needed to rebuild the role
            // dropdown whenever the form is shown again.
            UserDTO _currentUser = await userService.GetbyUserIdAsync(pModel.Id);
            IEnumerable<CountryDTO> countryList = countryService.GetAllCountries();
            IEnumerable<CampaignDTO> _campaignsList = await campaignService.GetAllCampaignsByTenantIdAsync(Session.GetAdminSelectedTenant().Id);
            // The state dropdown gets only a "--Select--" entry with a null Id; no states are
            // loaded here.
            List<StatesDTO> stateList = new List<StatesDTO>();
            stateList.Insert(0, new StatesDTO { Id = null, Name = "--Select--" });

            // Select lists are not posted back with the form, so they are rebuilt before any
            // return path that re-renders "_editUser".
            pModel.CountryList = new SelectList(countryList, "Id", "CountryName");
            pModel.StatesList = new SelectList(stateList, "Id", "Name");
            pModel.CampaignList = new SelectList(_campaignsList, "Id", "Name");

            if (!ModelState.IsValid)
            {
                pModel.UserRole = RolesDef.GetRoles().Select(x => new SelectListItem { Text = x, Value = x, Selected = x.Equals(_currentUser.NameRol) });
                return PartialView("_editUser", pModel);
            }

            // The current session role is passed along with the mapped user, so the service can
            // decide per caller what it accepts.
            IdentityResult result = await userService.UpdateUserAdmin(Mapper.Map<EditUserVM, UserDTO>(pModel), Session.GetCurrentRol());
            if (result.Succeeded)
            {
                return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The user was updated successfully" });
            }

            // Identity errors are added under the empty key, which makes them model-level messages
            // shown in the validation summary rather than beside a field.
            AddErrors(result);

            pModel.UserRole = RolesDef.GetRoles().Select(x => new SelectListItem { Text = x, Value = x, Selected = x.Equals(_currentUser.NameRol) });
            return PartialView("_editUser", pModel);
        }


        [HttpGet]
        [AdminAuthFilter("Administrator")]
        public ActionResult AddUser()
        {
            CreateUserVM _model = new CreateUserVM();
            _model.UserRole = RolesDef.GetRoles().Select(x => new SelectListItem { Text = x, Value = x });
            return PartialView("_addUser", _model);
        }

        [HttpPost]
        [AdminAuthFilter("Administrator")]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> AddUser(CreateUserVM pModel)
        {
            // Roles are filled before validation so the form can be re-rendered with a complete
            // dropdown whenever validation fails.
            pModel.UserRole = RolesDef.GetRoles().Select(x => new SelectListItem { Text = x, Value = x });

            if (!ModelState.IsValid)
            {
                return PartialView("_addUser", pModel);
            }

            UserDTO _user = Mapper.Map<CreateUserVM, UserDTO>(pModel);
            // A new user always belongs to the admin's selected tenant, overriding any tenant the
            // form might have mapped.
            _user.TenantId = Session.GetAdminSelectedTenant().Id;

            // The plain password goes to the service together with the DTO; success or failure is
            // read from the RegisterResult property of the returned object.
            var registerResult = await userService.Register(_user, pModel.Password, true);

            if (registerResult.RegisterResult.Succeeded)
            {
                return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The user was created successfully" });
            }

            AddErrors(registerResult.RegisterResult);

            return PartialView("_addUser", pModel);
        }


        [HttpPost]
        public async Task<PartialViewResult> Filter(FilterUserGridVM pFilterModel)
        {
            // Unlike the edit form, the filter lists campaigns from every tenant.
            IEnumerable<CampaignDTO> _campaignsList = await campaignService.GetAllCampaignsAsync();
            pFilterModel.CampaignList = new SelectList(_campaignsList, "Id", "Name");
            return PartialView("_filterUsers", pFilterModel);
        }

        [HttpPost]
        public async Task<PartialViewResult> GridUserAssessmentsListCallBack(Guid pUserId)
        {
            // Assessments are looked up with the tenant of the signed-in user from the session,
            // together with the user id that was passed in.
            UserSession userSession = Session.GetCurrentUser();
            IEnumerable<AssessmentGridViewModel> _assessmentsList = Mapper.Map<IEnumerable<AssessmentSummaryDTO>, IEnumerable<AssessmentGridViewModel>>(
              await assessmentService.GetAssessmentsSummaryAsync(userSession.TenantId, pUserId, false));
            // Rows sort by assessment type, then by mode, then put rows with IsIndustryInsights
            // set to true ahead of false ones.
            _assessmentsList = _assessmentsList.OrderBy(x => x.AssessmentTypeId).ThenBy(x => x.AssessmentMode).ThenByDescending(x => x.IsIndustryInsights);
            return PartialView("_userAssessmentsGrid", _assessmentsList);
        }

        private void AddErrors(IdentityResult result)
        {
            foreach (var error in result.Errors)
            {
                ModelState.AddModelError("", error);
            }
        }

        /// <summary>
        /// Both confirm actions only render a dialog holding the user id; the real change happens
        /// in the matching POST action.
        /// </summary>
        public ActionResult DeleteUserConfirm(Guid pUserId)
        {
            return PartialView("_delete", pUserId);
        }
        public ActionResult CleanUserConfirm(Guid pUserId)
        {
            return PartialView("_Clean", pUserId);
        }

        [HttpPost]
        [AdminAuthFilter("Administrator")]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteUser(Guid pUserId)
        {
            //Reset SAM360 details
            UserDTO _user = await userService.GetbyUserIdAsync(pUserId);
            // Only a user with a SAM360 user id gets both SAM360 deactivation calls, and the
            // organisation id is read with Value, so such a user must also carry an organisation
            // id.
            if (_user.SAM360UserId.HasValue)
            {
                await chooseAnActionService.DeactivateSAM360Organisation(_user.SAM360OrganisationId.Value);
                await chooseAnActionService.DeactivateSAM360User(_user.SAM360UserId.Value);
            }

            // A nonzero return from RemoveUserOfSomsight is reported as an error and zero as
            // success; the SAM360 deactivation has already run by then.
            if (userService.RemoveUserOfSomsight(pUserId) > 0)
            {
                return PartialView("_genericMessage", new GenericMessageVM { MessageText = "There was an error" });
            }

            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The user was delete successfully" });
        }

        [HttpPost]
        [AdminAuthFilter("Administrator")]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> CleanUser(Guid pUserId)
        {
            //Reset SAM360 details
            UserDTO _user = await userService.GetbyUserIdAsync(pUserId);
            if (_user.SAM360UserId.HasValue)
            {
                await chooseAnActionService.DeactivateSAM360Organisation(_user.SAM360OrganisationId.Value);
                await chooseAnActionService.DeactivateSAM360User(_user.SAM360UserId.Value);
            }

            // CleanUser follows the same return convention as RemoveUserOfSomsight, zero meaning
            // success.
            if (userService.CleanUser(pUserId) > 0)
            {
                return PartialView("_genericMessage", new GenericMessageVM { MessageText = "There was an error" });
            }

            return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The user was cleaned successfully" });
        }

        /// <summary>
        /// Delete users with a specific domain in the email
        /// </summary>
        /// <param name="domain">Domain without @</param>
        /// <returns></returns>
        [HttpPost]
        [AdminAuthFilter("Administrator")]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteUsersMassive(String domain)
        {
            // Every user is loaded and matched in memory, with no tenant filter.
            IEnumerable<UserDTO> allUsers = await userService.GetAllUsersAsync();
            int _countFailed = 0;
            int _countWin = 0;

            foreach (UserDTO user in allUsers)
                if (!String.IsNullOrWhiteSpace(domain) && user.Email.Contains("@" + domain))
                {
                    if (user.SAM360UserId.HasValue)
                    {
                        await chooseAnActionService.DeactivateSAM360Organisation(user.SAM360OrganisationId.Value);
                        await chooseAnActionService.DeactivateSAM360User(user.SAM360UserId.Value);
                    }

                    // Users are handled one at a time, so a failure is counted and the loop goes
                    // on; earlier removals and SAM360 deactivations stay in place.
                    if (userService.RemoveUserOfSomsight(user.Id) == 0)
                        _countWin++;
                    else _countFailed++;
                }
            // The summary reports only the counts, for example "Successfully 3. Failed 1" after
            // four matching users, and does not name which users failed.
            return PartialView("_genericMessage", new GenericMessageVM { MessageText = $"User report: Successfully {_countWin}. Failed {_countFailed}" });
        }

    }
}
