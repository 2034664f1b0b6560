/*
 * Defines the view models for constraining a module, or its submodules, by plan, country, campaign
 * and user, and for reordering modules. EditModularityViewModel supplies each of the four
 * dimensions as three lists: non-allowed, available and allowed. EditModularitySubmitViewModel
 * returns only the non-allowed and allowed sides, as ModuleConstraintDTO lists with a TenantId.
 * The submodule pair sends SubModuleItemDTO lists for the same four dimensions together with a
 * DefaultSubModuleId. SortInformationVM and SortInformationOfferedVM each carry an order list and
 * a TenantId.
 */
using System;
using System.Collections.Generic;
using System.Web;

using SOMSightModels;
using SOMSightModels.Users;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.Web.Mvc.Filters;

namespace SOMSight.Models.Modularity
{
    public class EditModularityViewModel
    {
        public int ModuleID { get; set; }

        public string ModuleName { get; set; }
        
        public bool HasSubmodules { get; set; }     //True if module has submodules


        /// <summary>
        /// Within each dimension, the NonAllowed, Available and Allowed lists share one element
        /// type: PlanDTO, CountryDTO, CampaignDTO or User.
        /// </summary>
        public List<PlanDTO> NonAllowedPlanList { get; set; }
        public List<CountryDTO> NonAllowedCountryList { get; set; }
        public List<CampaignDTO> NonAllowedCampaignList { get; set; }
        public List<User> NonAllowedUserList { get; set; }

        
        public List<PlanDTO> AvailablePlanList { get; set; }            //Not constrained plan list
        public List<CountryDTO> AvailableCountryList { get; set; }      //Not constrained country list
        public List<CampaignDTO> AvailableCampaignList { get; set; }    //Not constrained campaign list
        public List<User> AvailableUserList { get; set; }               //Not constrained users list
        
        public List<PlanDTO> AllowedPlanList { get; set; }
        public List<CountryDTO> AllowedCountryList { get; set; }
        public List<CampaignDTO> AllowedCampaignList { get; set; }
        public List<User> AllowedUserList { get; set; }

    }

    /// <summary>
    /// Unlike EditModularityViewModel, it has no allowed or non-allowed lists. Per-dimension
    /// settings are held as SubModuleItemDTO lists instead.
    /// </summary>
    public class EditSubModularityViewModel
    {
        public int ModuleID { get; set; }

        public string ModuleName { get; set; }

        /// <summary>
        /// DefaultSubModuleId is a non-nullable int, so it holds 0 when unset.
        /// DefaultSubModuleSelectList holds the options for it.
        /// </summary>
        [Required]
        [Display(Name = "Default submodule")]
        public int DefaultSubModuleId { get; set; }
        public List<SelectListItem> DefaultSubModuleSelectList { get; set; }


        public List<SubModuleDTO> SubModuleList { get; set; }           //List of submodules


        public List<PlanDTO> AvailablePlanList { get; set; }            //Not constrained plan list
        public List<CountryDTO> AvailableCountryList { get; set; }      //Not constrained country list
        public List<CampaignDTO> AvailableCampaignList { get; set; }    //Not constrained campaign list
        public List<User> AvailableUserList { get; set; }               //Not constrained Users list

        public List<SubModuleItemDTO> SubModulePlanData { get; set; }
        public List<SubModuleItemDTO> SubModuleCountryData { get; set; }
        public List<SubModuleItemDTO> SubModuleCampaignData { get; set; }
        public List<SubModuleItemDTO> SubModuleUserData { get; set; }
    }

    /// <summary>
    /// It uses ModuleConstraintDTO lists in place of the typed DTO lists of the edit model, and it
    /// has no Available lists.
    /// </summary>
    public class EditModularitySubmitViewModel
    {
        public int ModuleID { get; set; }

        public Guid TenantId { get; set; }  //Owner of the module


        public List<ModuleConstraintDTO> NonAllowedPlanData { get; set; }
        public List<ModuleConstraintDTO> NonAllowedCountryData { get; set; }
        public List<ModuleConstraintDTO> NonAllowedCampaignData { get; set; }
        public List<ModuleConstraintDTO> NonAllowedUserData { get; set; }
        
        public List<ModuleConstraintDTO> AllowedPlanData { get; set; }
        public List<ModuleConstraintDTO> AllowedCountryData { get; set; }
        public List<ModuleConstraintDTO> AllowedCampaignData { get; set; }
        public List<ModuleConstraintDTO> AllowedUserData { get; set; }

    }


    /// <summary>
    /// It keeps EditSubModularityViewModel's four SubModuleItemDTO lists and its default id, but
    /// drops the names, the select list, the submodule list and the Available lists.
    /// </summary>
    public class EditSubModularitySubmitViewModel
    {
        public int ModuleID { get; set; }

        public int DefaultSubModuleId { get; set; }

        public Guid TenantId { get; set; }



        public List<SubModuleItemDTO> SubModulePlanData { get; set; }
        public List<SubModuleItemDTO> SubModuleCountryData { get; set; }
        public List<SubModuleItemDTO> SubModuleCampaignData { get; set; }
        public List<SubModuleItemDTO> SubModuleUserData { get; set; }
    }



    /// <summary>
    /// ModuleOrderList is typed as IEnumerable, so through this property it can only be enumerated,
    /// not indexed or added to.
    /// </summary>
    public class SortInformationVM
    {
        public IEnumerable<ModuleOrderDTO> ModuleOrderList { get; set; }
        public Guid TenantId { get; set; }  //Owner of the module
    }

    /// <summary>
    /// It has the same shape as SortInformationVM but uses SOMSightOfferedModuleOrderDTO items.
    /// </summary>
    public class SortInformationOfferedVM
    {
        public IEnumerable<SOMSightOfferedModuleOrderDTO> ModuleOrderList { get; set; }
        public Guid TenantId { get; set; }  //Owner of the module
    }

}
