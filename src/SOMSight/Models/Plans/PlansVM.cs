/*
 * Declares the view models for plan administration: device-count ranges, plans, offered modules
 * with per-plan constraints, payment definitions and plan prices by range. The device-range and
 * plan entities share one set of shapes: a grid model with a Columns instance, row details and
 * paging, a create model without Id, and an edit model that adds Id back. Filter models inherit
 * GenericFilterVM, and validation comes only from the DataAnnotations attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using SOMSightModels;
using SOMSightModels.Shared;
using SOMSightModels.Tenant;
using SOMSight.Utils;
using SOMSight.Utils.Helpers;

namespace SOMSight.Models.Plans
{
    #region Devices by Range

    /// <summary>
    /// Adds no fields; filtering devices by range uses only what GenericFilterVM supplies.
    /// </summary>
    public class FilterDevicesByRangeVM : GenericFilterVM { }

    public class DevicesByRangeGridVM
    {
        /// <summary>
        /// Columns has the same type as the rows in Details, but it is a single instance held
        /// beside the list rather than one of its rows.
        /// </summary>
        public DevicesByRangeGridVMDetail Columns { get; set; }
        public List<DevicesByRangeGridVMDetail> Details { get; set; }
        public NSPageSettings PageSettings { get; set; }
    }

    public class DevicesByRangeGridVMDetail
    {
        public int Id { get; set; }

        public Guid TenantId { get; set; }

        [Required]
        [Display(Name = "Min Devices")]
        public int MinDevices { get; set; }

        [Required]
        [Display(Name = "Max Devices")]
        public int MaxDevices { get; set; }

        /// <summary>
        /// Only the grid detail carries the Tenant navigation; the create and edit models hold
        /// TenantId alone.
        /// </summary>
        public virtual TenantDTO Tenant { get; set; }
    }

    public class CreateDevicesByRangeVM
    {
        public Guid TenantId { get; set; }

        [Required]
        [Display(Name = "Min Devices")]
        public int MinDevices { get; set; }

        [Required]
        [Display(Name = "Max Devices")]
        public int MaxDevices { get; set; }
    }

    public class EditDevicesByRangeVM
    {
        /// <summary>
        /// Edit differs from CreateDevicesByRangeVM only by this Id, which identifies the range
        /// being changed.
        /// </summary>
        public int Id { get; set; }

        public Guid TenantId { get; set; }

        [Required]
        [Display(Name = "Min Devices")]
        public int MinDevices { get; set; }

        [Required]
        [Display(Name = "Max Devices")]
        public int MaxDevices { get; set; }
    }

    #endregion Devices by Range


    #region SOMSightPlan

    #region Plan Constraint

    public class IndexPlanViewModel
    {
        public List<SOMSightPlanDTO> SOMSightPlanList { get; set; }
        public List<SOMSightOfferedModuleDTO> SOMSightOfferedModuleList { get; set; }
        public List<SOMSightPlanModularityDTO> SOMSightPlanModularityList { get; set; }
    }

    public class IndexSOMSightPlanViewModel
    {
        /// <summary>
        /// Required on a string rejects null, empty and whitespace-only values, so a posted form
        /// must name both a starred plan and a highest plan.
        /// </summary>
        [Required]
        public string StarredPlan { get; set; }

        [Required]
        public string HighestPlan { get; set; }

        public List<SOMSightPlanVM> SOMSightPlanList { get; set; }
        public List<SOMSightPlanConstraintsVM> SOMSightPlanModularityList { get; set; }

        /// <summary>
        /// Both lists start empty, so views can enumerate them without a null check unless a caller
        /// later assigns null.
        /// </summary>
        public IndexSOMSightPlanViewModel()
        {
            SOMSightPlanList = new List<SOMSightPlanVM>();
            SOMSightPlanModularityList = new List<SOMSightPlanConstraintsVM>();
        }
    }

    public class SOMSightPlanConstraintsVM
    {
        public int Id { get; set; }
        public string OfferedModuleName { get; set; }
        public bool IsSystemModule { get; set; }
        public bool IsMeasureMyPlatform { get; set; }
        /// <summary>
        /// Nullable, so a module can carry no visibility mode at all.
        /// </summary>
        public RealLifeModuleVisibilityMode? VisibilityMode { get; set; }
        /// <summary>
        /// Not initialised in this class, so it stays null until assigned.
        /// </summary>
        public List<PlanConstraintVM> ContraintsList { get; set; }
    }

    public class PlanConstraintVM
    {
        public int PlanId { get; set; }
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Typed as object, so a constraint value can be any type, such as a bool or an int;
        /// readers must check the runtime type before using it.
        /// </summary>
        public object Value { get; set; }
    }

    public class CreateSOMSightOfferedModuleVM
    {
        [Required]
        [Display(Name = "Offered Module Name")]
        public string ModuleName { get; set; }
    }

    public class PlanDefinitionVM
    {
        public PaypalPaymentDefinitionFrequency Frecuency { get; set; }

        public string Value { get; set; }

        public int SelectedSOMSightPlanId { get; set; }

        public int SelectedRangeId { get; set; }

        public PaymentTimeCycle SelectedPaymentTypeCycleId { get; set; }

        /// <summary>
        /// Unlike the other models, which use TenantId, the tenant key here is named pTenantId, and
        /// model binding matches it by that name.
        /// </summary>
        public Guid pTenantId { get; set; }
    }

    #endregion Plan Constraint

    public class SOMSightPlansGridVM
    {
        public SOMSightPlanGridVMDetail Columns { get; set; }
        public List<SOMSightPlanGridVMDetail> Details { get; set; }
        public NSPageSettings PageSettings { get; set; }
    }

    public class SOMSightPlanGridVMDetail
    {
        public int Id { get; set; }

        public Guid TenantId { get; set; }

        [Required]
        [Display(Name = "Name")]
        public string PlanName { get; set; }

        [Display(Name = "Is Default")]
        public bool IsDefault { get; set; }

        /// <summary>
        /// DisplayOrder and Visible have no Display attribute, so labels generated for them fall
        /// back to the property name.
        /// </summary>
        public int DisplayOrder { get; set; }

        [Display(Name = "Is Starred")]
        public bool MarkAsStar { get; set; }

        [Display(Name = "Is Highest")]
        public bool IsHighestPlan { get; set; }

        public bool Visible { get; set; }

        public virtual TenantDTO Tenant { get; set; }
    }

    /// <summary>
    /// Same fields as the grid detail, minus Id and the Tenant navigation.
    /// </summary>
    public class CreateSOMSightPlanVM
    {
        public Guid TenantId { get; set; }

        [Required]
        [Display(Name = "Name")]
        public string PlanName { get; set; }

        [Display(Name = "Is Default")]
        public bool IsDefault { get; set; }

        public int DisplayOrder { get; set; }

        [Display(Name = "Is Starred")]
        public bool MarkAsStar { get; set; }

        [Display(Name = "Is Highest")]
        public bool IsHighestPlan { get; set; }

        public bool Visible { get; set; }
    }

    public class EditSOMSightPlanVM
    {
        public int Id { get; set; }

        public Guid TenantId { get; set; }

        [Required]
        [Display(Name = "Name")]
        public string PlanName { get; set; }

        [Display(Name = "Is Default")]
        public bool IsDefault { get; set; }

        public int DisplayOrder { get; set; }

        [Display(Name = "Is Starred")]
        public bool MarkAsStar { get; set; }

        [Display(Name = "Is Highest")]
        public bool IsHighestPlan { get; set; }

        public bool Visible { get; set; }
    }

    public class FilterSOMSightPlanVM : GenericFilterVM
    {
        [Display(Name = "Name")]
        public string PlanName { get; set; }
    }

    #endregion SOMSightPlan

    /// <summary>
    /// Flattens one plan and one device range into a single price row, with the range's bounds and
    /// the monthly and annual amounts side by side.
    /// </summary>
    public class SOMSightPlanPricesByRangeVM
    {
        public int SOMSightPlanId { get; set; }

        [Display(Name = "Name")]
        public string PlanName { get; set; }

        public int RangeId { get; set; }

        public int MinDevices { get; set; }

        public int MaxDevices { get; set; }

        public decimal ValueMontly { get; set; }

        public decimal ValueAnual { get; set; }
    }
}
