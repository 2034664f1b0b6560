/*
 * Edits a matrix of offered modules against plans for the tenant chosen in the admin session,
 * where each cell holds a constraint value. Index loads the tenant's plans sorted by DisplayOrder,
 * its offered modules and all stored constraints. For every module and plan pair it looks up the
 * matching constraint and turns it into a display value through ResolveConstraintValue.
 * SavePlanDetails writes the matrix back in a fixed order: it sets the highest and starred flags
 * on the plans, renames tenant-owned modules, deletes every stored constraint of the tenant and
 * then inserts the posted cells. Further actions add an offered module at the end of the module
 * order, delete one together with its order and constraint rows, and reorder modules, answering
 * with a JSON flag.
 */
using AutoMapper;

using SOMSight.Models;
using SOMSight.Models.Modularity;
using SOMSight.Models.Plans;
using SOMSight.Utils.Extensions;

using ISOMSightServices;

using SOMSightModels;
using SOMSightModels.Shared;
using SOMSightModels.Tenant;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    /// <summary>
    /// These class-level filters cover every action, including those without attributes of their
    /// own.
    /// </summary>
    [AdminAuthFilter("Administrator")]
    [MultitenantAdminFilter]
    public class AdminPlansModularityController : Controller
    {
        private readonly ISOMSightPlanService _somsightPlanService;
        private readonly ISOMSightOfferedModuleService _somsightOfferedModuleService;
        private readonly ISOMSightPlanModularityService _somsightPlanModularityService;
        private readonly ISOMSightOfferedModuleOrderService _somightOfferedModuleOrderService;

        /// <summary>
        /// The four services are stored once; every action reads them and none reassigns them.
        /// </summary>
        public AdminPlansModularityController(
            ISOMSightPlanService pSOMSightPlanService
            , ISOMSightOfferedModuleService pSOMSightOfferedModuleService
            , ISOMSightPlanModularityService pSOMSightPlanModularityService
            , ISOMSightOfferedModuleOrderService pSomightOfferedModuleOrderService
            )
        {
            this._somsightPlanService = pSOMSightPlanService;
            this._somsightOfferedModuleService = pSOMSightOfferedModuleService;
            this._somsightPlanModularityService = pSOMSightPlanModularityService;
            this._somightOfferedModuleOrderService = pSomightOfferedModuleOrderService;
        }

        public async Task<ActionResult> Index()
        {
            IndexSOMSightPlanViewModel _model = new IndexSOMSightPlanViewModel();

            TenantDTO tenant = Session.GetAdminSelectedTenant();

            // Sorting by DisplayOrder fixes the column order that the plan list and every
            // constraint row follow.
            IEnumerable<SOMSightPlanDTO> _orderPlanList = (await _somsightPlanService.GetAllSOMSightPlanByTenantIdAsync(tenant.Id)).OrderBy(x => x.DisplayOrder);
            List<SOMSightPlanDTO> _planList = _orderPlanList.ToList();

            List<SOMSightOfferedModuleDTO> _offeredModuleList = (await _somsightOfferedModuleService.GetAllSOMSightOfferedModuleByTenantIdAsync(tenant.Id)).ToList();
            // All of the tenant's constraints are fetched once and then searched in memory for
            // each cell.
            List<SOMSightPlanModularityDTO> _planModularityConstraints = await _somsightPlanModularityService.GetAllSOMSightPlanModularityConstraintsByTenantIdAndSOMSightPlanIdAsync(tenant.Id);

            // Only the fields the matrix header edits are projected into the plan view models.
            _model.SOMSightPlanList = _planList.Select(x => new SOMSightPlanVM()
            {
                Id = x.Id,
                DisplayOrder = x.DisplayOrder,
                MarkAsStar = x.MarkAsStar,
                Name = x.PlanName,
                IsHighestPlan = x.IsHighestPlan
            }).ToList();

            #region Offered modules

            // Each offered module becomes one row, holding one constraint cell per plan.
            foreach (SOMSightOfferedModuleDTO _currentOfferedModule in _offeredModuleList)
            {
                SOMSightPlanConstraintsVM _currentModularityDetail = new SOMSightPlanConstraintsVM();

                List<PlanConstraintVM> _currentModularityDetailConstraints = new List<PlanConstraintVM>();

                foreach (SOMSightPlanDTO _currentPlan in _planList)
                {
                    // FirstOrDefault yields null when no constraint is stored for this module and
                    // plan pair, and ResolveConstraintValue then picks the default for the module.
                    // If several match, the first is used.
                    SOMSightPlanModularityDTO _oferedModuleContraintByPlan = _planModularityConstraints.Where(x => x.SOMSightOferedModuleId == _currentOfferedModule.Id && x.SOMSightPlanId == _currentPlan.Id).FirstOrDefault();

                    _currentModularityDetailConstraints.Add(new PlanConstraintVM()
                    {
                        PlanId = _currentPlan.Id,
                        Value = ResolveConstraintValue(_currentOfferedModule, _oferedModuleContraintByPlan),
                        DisplayOrder = _currentPlan.DisplayOrder
                    });
                }

                _currentModularityDetail.Id = _currentOfferedModule.Id;
                _currentModularityDetail.VisibilityMode = _currentOfferedModule.VisibilityMode;
                _currentModularityDetail.OfferedModuleName = _currentOfferedModule.TraslatorAdministrator_NameTextIdent;
                // Cells are ordered by plan DisplayOrder so each one lines up with its plan
                // column.
                _currentModularityDetail.ContraintsList = _currentModularityDetailConstraints.OrderBy(x => x.DisplayOrder).ToList();
                // Modules with no TenantId are system modules; SavePlanDetails leaves their names
                // untouched.
                _currentModularityDetail.IsSystemModule = !_currentOfferedModule.TenantId.HasValue;
                // The && short-circuits, so ReferedModule is read only when ReferedModuleId has a
                // value.
                _currentModularityDetail.IsMeasureMyPlatform = _currentOfferedModule.ReferedModuleId.HasValue && _currentOfferedModule.ReferedModule.IsMeasureMyPlatform;

                _model.SOMSightPlanModularityList.Add(_currentModularityDetail);
            }

            #endregion



            return View(_model);
        }

        #region Offered Module Actions

        public async Task<ActionResult> AddOfferedModule()
        {
            // Returns the empty add form.
            return PartialView("_addOfferedModule");
        }

        /// <summary>
        /// Save a new offered module and return view acorrding to operation result
        /// </summary>
        /// <param name="pModel"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<ActionResult> AddOfferedModule(CreateSOMSightOfferedModuleVM pModel)
        {
            // Only a valid post inserts anything; otherwise the form comes back with the posted
            // values.
            if (ModelState.IsValid)
            {
                TenantDTO _tenantModel = this.Session.GetAdminSelectedTenant();

                SOMSightOfferedModuleDTO _offeredModuleModel = new SOMSightOfferedModuleDTO();
                // A new module belongs to the session tenant, starts visible and is not assessed.
                _offeredModuleModel.TenantId = _tenantModel.Id;
                _offeredModuleModel.TraslatorAdministrator_NameTextIdent = pModel.ModuleName;
                _offeredModuleModel.VisibilityMode = RealLifeModuleVisibilityMode.Show;
                _offeredModuleModel.AssessmentModeId = AssessmentMode.NotAssessed;

                // The new module goes after the current last position: for example, a maximum
                // order of 4 gives it 5.
                int _SOMSightOfferedModuleOrderMax = await _somightOfferedModuleOrderService.GetOrderMaxAsync(_tenantModel.Id) + 1;
                // The tenant's plan ids, in display order, are passed to the insert along with the
                // module and its order.
                List<int> _SOMSightPlanList = (from t in (await _somsightPlanService.GetAllSOMSightPlanByTenantIdAsync(_tenantModel.Id)).OrderBy(x => x.DisplayOrder) select t.Id).ToList();

                await _somsightOfferedModuleService.InsertSOMSightOfferedModuleAsync(_offeredModuleModel, _SOMSightOfferedModuleOrderMax, _SOMSightPlanList);

                return PartialView("_genericMessage", new GenericMessageVM { MessageText = "The offered module was created successfully" });
            }

            return PartialView("_addOfferedModule", pModel);
        }

        #endregion

        #region Modules Binding


        /// <summary>
        /// Save plan modularity
        /// </summary>
        /// <param name="pModel"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<ActionResult> SavePlanDetails(IndexSOMSightPlanViewModel pModel)
        {
            // Every write below is scoped to the tenant in the session.
            TenantDTO tenant = Session.GetAdminSelectedTenant();


            // Save list of plans
            List<SOMSightPlanVM> _plans = pModel.SOMSightPlanList;

            foreach (var _item in _plans)
            {
                // HighestPlan and StarredPlan are parsed as ints on every pass; a non-numeric
                // value throws FormatException before anything is saved. With HighestPlan "7",
                // plan 7 gets the flag and every other plan has it cleared.
                if (_item.Id == int.Parse(pModel.HighestPlan))
                {
                    _item.IsHighestPlan = true;
                }
                else
                {
                    _item.IsHighestPlan = false;
                }

                if (_item.Id == int.Parse(pModel.StarredPlan))
                {
                    _item.MarkAsStar = true;
                }
                else
                {
                    _item.MarkAsStar = false;
                }
            }

            // All plans are updated in one call, together with the tenant id and the
            // "edit_modularity" string, passed as they stand.
            await _somsightPlanService.UpdateSOMSightPlanAsync(Mapper.Map<List<SOMSightPlanVM>, List<SOMSightPlanDTO>>(_plans), tenant.Id, "edit_modularity");

            // Update offered modules names
            List<SOMSightOfferedModuleDTO> _ofeeredModuleModel = new List<SOMSightOfferedModuleDTO>();

            // System modules are excluded, so only tenant-owned module names are sent for
            // renaming.
            List<SOMSightPlanConstraintsVM> _offeredModuleList = pModel.SOMSightPlanModularityList.Where(x => !x.IsSystemModule).ToList();
            foreach (var _item in _offeredModuleList)
            {

                _ofeeredModuleModel.Add(new SOMSightOfferedModuleDTO()
                {
                    TraslatorAdministrator_NameTextIdent = _item.OfferedModuleName,
                    Id = _item.Id
                });
            }

            await this._somsightOfferedModuleService.UpdateSOMSightOfferedModuleNameTextIdentAsync(_ofeeredModuleModel, tenant.Id);

            // Every stored constraint of the tenant is removed before the insert below, so the
            // posted matrix fully replaces the old one. Any cell absent from the post is left with
            // no stored value.
            await _somsightPlanModularityService.DeleteSOMSightPlanModularitByTenantIdyAsync(tenant.Id);

            List<SOMSightPlanConstraintsVM> _planModularityList = pModel.SOMSightPlanModularityList;
            List<SOMSightPlanModularityDTO> _somsightPlanModularityModel = new List<SOMSightPlanModularityDTO>();

            foreach (SOMSightPlanConstraintsVM _item in _planModularityList)
            {
                int _idOfferedModule = _item.Id;


                // Each posted cell becomes one constraint row for its plan and module.
                foreach (PlanConstraintVM _constraint in _item.ContraintsList)
                {
                    // The bound cell value is read as a sequence of strings, and only its first
                    // entry is stored.
                    string[] _systemModuleValue = (_constraint.Value as IEnumerable<string>).ToArray();

                    _somsightPlanModularityModel.Add(new SOMSightPlanModularityDTO()
                    {
                        TenantId = tenant.Id,
                        SOMSightPlanId = _constraint.PlanId,
                        SOMSightOferedModuleId = _idOfferedModule,
                        Value = _systemModuleValue[0]
                    });
                }
            }

            // Insert plan modularity
            await _somsightPlanModularityService.InsertSOMSightPlanModularityAsync(_somsightPlanModularityModel);

            // Redirecting to Index reloads the matrix from the freshly saved data.
            return RedirectToAction("Index");
        }

        #endregion

        #region Module removal

        /// <summary>
        /// Delete specified module
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public ActionResult DeleteOfferModuleConfirm(int Id)
        {
            // The module id is passed as the model of the confirmation partial.
            return PartialView("_remove", Id);
        }

        public async Task<ActionResult> DeleteOfferedModule(int pOfferedModuleId)
        {
            TenantDTO tenant = Session.GetAdminSelectedTenant();
            // Order and constraint rows for the module are deleted first, and the module itself
            // last.
            await _somightOfferedModuleOrderService.DeleteSOMSightOfferedModuleOrdernAsync(tenant.Id, pOfferedModuleId);
            await _somsightPlanModularityService.DeleteSOMSightPlanModulariByTenantIdyAndOferedModuleIdAsync(tenant.Id, pOfferedModuleId);
            await _somsightOfferedModuleService.DeleteSOMSightOfferedModuleByIdAsync(pOfferedModuleId);

            return RedirectToAction("Index");
        }

        #endregion

        #region sort modules

        [HttpPost]
        [AdminAuthFilter("Administrator")]
        [MultitenantAdminFilter]
        public async Task<JsonResult> SortOfferedModule(SortInformationOfferedVM data)
        {
            TenantDTO tenant = Session.GetAdminSelectedTenant();
            // Overwrites any posted TenantId with the session tenant before mapping to the DTO.
            data.TenantId = tenant.Id;

            var _message = await _somsightOfferedModuleService.UpdateModuleOrderAsync(Mapper.Map<SortInformationOfferedVM, SortOfferedInformationDTO>(data));
            // An empty or null service message means success: 1 is returned on success and 0
            // otherwise.
            if (String.IsNullOrEmpty(_message))
            {
                return Json(new ResponseMessage<int>(1), JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(new ResponseMessage<int>(0), JsonRequestBehavior.AllowGet);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Turns a stored constraint into the cell value shown in the matrix, returning a different
        /// enum type depending on the module. For a module with a ReferedModuleId, a missing
        /// constraint gives SystemModuleValueVisibilityMode.NotApplicable, and a stored "2" gives
        /// (SystemModuleValueVisibilityMode)2. For a tenant module, the module's VisibilityMode
        /// decides: Show with no constraint gives RealLifeModuleVisibilityMode.Show, and with a
        /// constraint its parsed value is cast to RealLifeModuleValueVisibilityMode. NotApplicable
        /// gives RealLifeModuleVisibilityMode.NotApplicable when no constraint exists, or else the
        /// raw stored string. VisibilityMode must have a value here, since .Value on an empty
        /// nullable throws InvalidOperationException.
        /// </summary>
        private object ResolveConstraintValue(SOMSightOfferedModuleDTO pModule, SOMSightPlanModularityDTO pConstraint)
        {
            if (pModule.ReferedModuleId.HasValue)
            {
                if (pConstraint == null)
                {
                    return SystemModuleValueVisibilityMode.NotApplicable;
                }
                else
                {
                    if (pConstraint.Value != null)
                    {
                        return (SystemModuleValueVisibilityMode)(int.Parse(pConstraint.Value));
                    }
                }
            }
            else
            {
                switch (pModule.VisibilityMode.Value)
                {
                    case RealLifeModuleVisibilityMode.Show:
                        if (pConstraint == null)
                        {
                            return RealLifeModuleVisibilityMode.Show;
                        }
                        else
                        {
                            if (pConstraint.Value != null)
                            {
                                return (RealLifeModuleValueVisibilityMode)(int.Parse(pConstraint.Value));
                            }
                        }
                        break;
                    case RealLifeModuleVisibilityMode.NotApplicable:
                        if (pConstraint == null)
                        {
                            return RealLifeModuleVisibilityMode.NotApplicable;
                        }
                        else
                        {
                            return pConstraint.Value;
                        }
                }
            }
            // Reached when a stored Value is null under the referenced or Show branches, or when
            // the mode is neither Show nor NotApplicable.
            return null;
        }

        #endregion
    }
}
