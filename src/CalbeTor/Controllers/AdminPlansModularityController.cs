using AutoMapper;

using CalbeTor.Models;
using CalbeTor.Models.Modularity;
using CalbeTor.Models.Plans;
using CalbeTor.Utils.Extensions;

using ICalbeTorServices;

using CalbeTorModels;
using CalbeTorModels.Shared;
using CalbeTorModels.Tenant;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace CalbeTor.Controllers
{
    [AdminAuthFilter("Administrator")]
    [MultitenantAdminFilter]
    public class AdminPlansModularityController : Controller
    {
        private readonly ICalbeTorPlanService _calbetorPlanService;
        private readonly ICalbeTorOfferedModuleService _calbetorOfferedModuleService;
        private readonly ICalbeTorPlanModularityService _calbetorPlanModularityService;
        private readonly ICalbeTorOfferedModuleOrderService _somightOfferedModuleOrderService;

        public AdminPlansModularityController(
            ICalbeTorPlanService pCalbetorPlanService
            , ICalbeTorOfferedModuleService pCalbetorOfferedModuleService
            , ICalbeTorPlanModularityService pCalbetorPlanModularityService
            , ICalbeTorOfferedModuleOrderService pSomightOfferedModuleOrderService
            )
        {
            this._calbetorPlanService = pCalbetorPlanService;
            this._calbetorOfferedModuleService = pCalbetorOfferedModuleService;
            this._calbetorPlanModularityService = pCalbetorPlanModularityService;
            this._somightOfferedModuleOrderService = pSomightOfferedModuleOrderService;
        }

        public async Task<ActionResult> Index()
        {
            IndexCalbeTorPlanViewModel _model = new IndexCalbeTorPlanViewModel();

            TenantDTO tenant = Session.GetAdminSelectedTenant();

            IEnumerable<CalbeTorPlanDTO> _orderPlanList = (await _calbetorPlanService.GetAllCalbeTorPlanByTenantIdAsync(tenant.Id)).OrderBy(x => x.DisplayOrder);
            List<CalbeTorPlanDTO> _planList = _orderPlanList.ToList();

            List<CalbeTorOfferedModuleDTO> _offeredModuleList = (await _calbetorOfferedModuleService.GetAllCalbeTorOfferedModuleByTenantIdAsync(tenant.Id)).ToList();
            List<CalbeTorPlanModularityDTO> _planModularityConstraints = await _calbetorPlanModularityService.GetAllCalbeTorPlanModularityConstraintsByTenantIdAndCalbeTorPlanIdAsync(tenant.Id);

            _model.CalbeTorPlanList = _planList.Select(x => new CalbeTorPlanVM()
            {
                Id = x.Id,
                DisplayOrder = x.DisplayOrder,
                MarkAsStar = x.MarkAsStar,
                Name = x.PlanName,
                IsHighestPlan = x.IsHighestPlan
            }).ToList();

            #region Offered modules

            foreach (CalbeTorOfferedModuleDTO _currentOfferedModule in _offeredModuleList)
            {
                CalbeTorPlanConstraintsVM _currentModularityDetail = new CalbeTorPlanConstraintsVM();

                List<PlanConstraintVM> _currentModularityDetailConstraints = new List<PlanConstraintVM>();

                foreach (CalbeTorPlanDTO _currentPlan in _planList)
                {
                    CalbeTorPlanModularityDTO _oferedModuleContraintByPlan = _planModularityConstraints.Where(x => x.CalbeTorOferedModuleId == _currentOfferedModule.Id && x.CalbeTorPlanId == _currentPlan.Id).FirstOrDefault();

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
                _currentModularityDetail.ContraintsList = _currentModularityDetailConstraints.OrderBy(x => x.DisplayOrder).ToList();
                _currentModularityDetail.IsSystemModule = _currentOfferedModule.TenantId.HasValue ? false : true;
                _currentModularityDetail.IsMeasureMyPlatform = _currentOfferedModule.ReferedModuleId.HasValue ? _currentOfferedModule.ReferedModule.IsMeasureMyPlatform : false;

                _model.CalbeTorPlanModularityList.Add(_currentModularityDetail);
            }

            #endregion



            return View(_model);
        }

        #region Offered Module Actions

        public async Task<ActionResult> AddOfferedModule()
        {
            return PartialView("_addOfferedModule");
        }

        /// <summary>
        /// Save a new offered module and return view acorrding to operation result
        /// </summary>
        /// <param name="pModel"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<ActionResult> AddOfferedModule(CreateCalbeTorOfferedModuleVM pModel)
        {
            if (ModelState.IsValid)
            {
                TenantDTO _tenantModel = this.Session.GetAdminSelectedTenant();

                CalbeTorOfferedModuleDTO _offeredModuleModel = new CalbeTorOfferedModuleDTO();
                _offeredModuleModel.TenantId = _tenantModel.Id;
                _offeredModuleModel.TraslatorAdministrator_NameTextIdent = pModel.ModuleName;
                _offeredModuleModel.VisibilityMode = RealLifeModuleVisibilityMode.Show;
                _offeredModuleModel.AssessmentModeId = AssessmentMode.NotAssessed;

                int _CalbeTorOfferedModuleOrderMax = await _somightOfferedModuleOrderService.GetOrderMaxAsync(_tenantModel.Id) + 1;
                List<int> _CalbeTorPlanList = (from t in (await _calbetorPlanService.GetAllCalbeTorPlanByTenantIdAsync(_tenantModel.Id)).OrderBy(x => x.DisplayOrder) select t.Id).ToList();

                await _calbetorOfferedModuleService.InsertCalbeTorOfferedModuleAsync(_offeredModuleModel, _CalbeTorOfferedModuleOrderMax, _CalbeTorPlanList);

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
        public async Task<ActionResult> SavePlanDetails(IndexCalbeTorPlanViewModel pModel)
        {
            TenantDTO tenant = Session.GetAdminSelectedTenant();


            // Save list of plans
            List<CalbeTorPlanVM> _plans = new List<CalbeTorPlanVM>();
            _plans = pModel.CalbeTorPlanList;

            foreach (var _item in _plans)
            {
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

            await _calbetorPlanService.UpdateCalbeTorPlanAsync(Mapper.Map<List<CalbeTorPlanVM>, List<CalbeTorPlanDTO>>(_plans), tenant.Id, "edit_modularity");

            // Update offered modules names
            List<CalbeTorPlanConstraintsVM> _offeredModuleList = new List<CalbeTorPlanConstraintsVM>();
            List<CalbeTorOfferedModuleDTO> _ofeeredModuleModel = new List<CalbeTorOfferedModuleDTO>();

            _offeredModuleList = pModel.CalbeTorPlanModularityList.Where(x => x.IsSystemModule == false).ToList();
            foreach (var _item in _offeredModuleList)
            {

                _ofeeredModuleModel.Add(new CalbeTorOfferedModuleDTO()
                {
                    TraslatorAdministrator_NameTextIdent = _item.OfferedModuleName,
                    Id = _item.Id
                });
            }

            await this._calbetorOfferedModuleService.UpdateCalbeTorOfferedModuleNameTextIdentAsync(_ofeeredModuleModel, tenant.Id);

            await _calbetorPlanModularityService.DeleteCalbeTorPlanModularitByTenantIdyAsync(tenant.Id);

            List<CalbeTorPlanConstraintsVM> _planModularityList = pModel.CalbeTorPlanModularityList;
            List<CalbeTorPlanModularityDTO> _calbetorPlanModularityModel = new List<CalbeTorPlanModularityDTO>();

            foreach (CalbeTorPlanConstraintsVM _item in _planModularityList)
            {
                int _idOfferedModule = _item.Id;


                foreach (PlanConstraintVM _physModular in _item.ContraintsList)
                {
                    string[] _systemModuleValue = (_physModular.Value as IEnumerable<string>).ToArray();

                    _calbetorPlanModularityModel.Add(new CalbeTorPlanModularityDTO()
                    {
                        TenantId = tenant.Id,
                        CalbeTorPlanId = _physModular.PlanId,
                        CalbeTorOferedModuleId = _idOfferedModule,
                        Value = _systemModuleValue[0]
                    });
                }
            }

            // Insert plan modularity
            await _calbetorPlanModularityService.InsertCalbeTorPlanModularityAsync(_calbetorPlanModularityModel);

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
            return PartialView("_remove", Id);
        }

        public async Task<ActionResult> DeleteOfferedModule(int pOfferedModuleId)
        {
            TenantDTO tenant = Session.GetAdminSelectedTenant();
            await _somightOfferedModuleOrderService.DeleteCalbeTorOfferedModuleOrdernAsync(tenant.Id, pOfferedModuleId);
            await _calbetorPlanModularityService.DeleteCalbeTorPlanModulariByTenantIdyAndOferedModuleIdAsync(tenant.Id, pOfferedModuleId);
            await _calbetorOfferedModuleService.DeleteCalbeTorOfferedModuleByIdAsync(pOfferedModuleId);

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
            data.TenantId = tenant.Id;

            var _message = await _calbetorOfferedModuleService.UpdateModuleOrderAsync(Mapper.Map<SortInformationOfferedVM, SortOfferedInformationDTO>(data));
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

        private object ResolveConstraintValue(CalbeTorOfferedModuleDTO pModule, CalbeTorPlanModularityDTO pConstraint)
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
            return null;
        }

        #endregion
    }
}
