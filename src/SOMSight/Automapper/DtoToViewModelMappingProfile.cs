/*
 * Registers AutoMapper maps, mostly from DTOs and entities to view models, plus a few filter and
 * form view models back to DTOs. Every member not named in a ForMember call is matched by name,
 * and ReverseMap adds the opposite direction under the same rule. Application_Start adds this
 * profile with two others in one Mapper.Initialize call. The controllers then call the static
 * Mapper, so a pair mapped nowhere fails only when Mapper.Map is first called for it.
 */
using AutoMapper;
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Models.Assessments;
using SOMSight.Models.Campaign;
using SOMSight.Models.Company;
using SOMSight.Models.Countries;
using SOMSight.Models.Languages;
using SOMSight.Models.Plans;
using SOMSight.Models.PromotionalCode;
using SOMSight.Models.Tenant;
using SOMSight.Models.Translator;
using SOMSight.Models.Users;
using SOMSightModels;
using SOMSightModels.Country;
using SOMSightModels.DTOs;
using SOMSightModels.MyPlatform;
using SOMSightModels.PromoCodes;
using SOMSightModels.Tenant;
using SOMSightModels.Translator;
using SOMSightModels.Users;

namespace SOMSight.Automapper
{
    /// <summary>
    /// DTO/entity-to-view-model maps (and the form maps the two other profiles lack); all bind by name.
    /// </summary>
    public class DtoToViewModelMappingProfile : Profile
    {
        /// <summary>
        /// The name AutoMapper reports for this profile is fixed text, not the class name.
        /// </summary>
        public override string ProfileName
        {
            get { return "DtoToViewModelMapping"; }
        }

        public DtoToViewModelMappingProfile()
        {
            // ReverseMap also maps AssessmentTypeVM back to the NS_TblAssessmentType entity, by
            // name like the forward map.
            CreateMap<NS_TblAssessmentType, AssessmentTypeVM>().ReverseMap();
            CreateMap<AssessmentSummaryDTO, AssessmentGridViewModel>();
            // Both flags are derived from the response dates. If the response has started but not
            // ended, IsInProgress is true and DownloadPDF is false. Once ResponseEndDate is set,
            // IsInProgress is false and DownloadPDF is true. With no start date and no end date,
            // both are false.
            CreateMap<AssessmentSummaryDTO, AssessmentSummaryVM>()
                .ForMember(d => d.IsInProgress, o => o.MapFrom(s => s.ResponseStartDate != null && s.ResponseEndDate == null))
                .ForMember(d => d.DownloadPDF, o => o.MapFrom(s => s.ResponseEndDate != null));
            CreateMap<AssessmentQuestionDTO, AssessmentQuestionsViewModel>();

            // The three tenant view models are filled only by matching member names.
            CreateMap<TenantDTO, TenantsGridVMVMDetail>();
            CreateMap<TenantDTO, EditTenantVM>();
            CreateMap<TenantDTO, TenantVM>();

            CreateMap<TranslationClassificationDTO, TranslationClassificationVM>().ReverseMap();
            // The translator forms map one way only, into TranslatorLanguageDTO.
            CreateMap<CreateTranslatorVM, TranslatorLanguageDTO>();
            CreateMap<TranslatorVM, TranslatorLanguageDTO>();
            CreateMap<TraduccionsDTO, TranslationXLanguage>().ReverseMap();
            CreateMap<TranslatorLanguageDTO, TranslatorVMDetail>();
            CreateMap<NS_tblTranslatorLanguageMongoDTO, EditLanguageVM>();
            CreateMap<NS_tblTranslatorLanguageMongoDTO, LanguagesGridVMDetail>();

            // Grid rows show CreatedDate under the name CreatedOn.
            CreateMap<UserDTO, UsersGridVMDetail>().ForMember(dest => dest.CreatedOn, options => options.MapFrom(src => src.CreatedDate));
            // UserRole is ignored, so it keeps whatever the new EditUserVM holds. Phone and
            // NumberOfDevices are filled from Telephone and NroDevices.
            CreateMap<UserDTO, EditUserVM>().ForMember(dest => dest.UserRole, options => options.Ignore())
                .ForMember(dest => dest.Phone, options => options.MapFrom(src => src.Telephone))
                .ForMember(dest => dest.NumberOfDevices, options => options.MapFrom(src => src.NroDevices))
                .ForMember(dest => dest.UserRoleId, options => options.MapFrom(src => src.NameRol));
            // Uses the same renames as the edit-user map, plus NroOfEmployees to
            // NumberOfEmployees. Email maps by name; AccountController.EditProfile replaces it
            // with the stored value on post.
            CreateMap<UserDTO, EditProfileVM>()
                .ForMember(dest => dest.Phone, options => options.MapFrom(src => src.Telephone))
                .ForMember(dest => dest.NumberOfDevices, options => options.MapFrom(src => src.NroDevices))
                .ForMember(dest => dest.NumberOfEmployees, options => options.MapFrom(src => src.NroOfEmployees));
            // The reverse of the profile renames, used by AccountController.Register, which passes
            // the password to the service as its own argument.
            CreateMap<RegisterVM, UserDTO>()
                .ForMember(dest => dest.Telephone, options => options.MapFrom(src => src.Phone))
                .ForMember(dest => dest.NroDevices, options => options.MapFrom(src => src.NumberOfDevices))
                .ForMember(dest => dest.NroOfEmployees, options => options.MapFrom(src => src.NumberOfEmployees));
            // Filter view models become service filter DTOs member by member.
            CreateMap<FilterCompanyGridVM, FilterCompanyGridDTO>();
            CreateMap<CompanyUserDTO, Models.Company.AssessmentGridVM>();
            CreateMap<MyPlatformResultDTO, MyPlatformResultVM>();

            CreateMap<FilterDevicesByRangeVM, FilterDevicesByRangeDTO>();
            CreateMap<DevicesByRangeDTO, DevicesByRangeGridVMDetail>();
            CreateMap<DevicesByRangeDTO, EditDevicesByRangeVM>();
            CreateMap<FilterSOMSightPlanVM, FilterSOMSightPlanDTO>();
            CreateMap<SOMSightPlanDTO, SOMSightPlanGridVMDetail>();
            CreateMap<SOMSightPlanDTO, EditSOMSightPlanVM>();
            // Price-by-range rows map in both directions.
            CreateMap<SOMSightPlanPricesByRangeDTO, SOMSightPlanPricesByRangeVM>().ReverseMap();
            CreateMap<FilterPromoCodesVM, FilterPromoCodesDTO>();
            // The grid's AssignedTo and AssignedToEmail columns come from ActivatedBy and
            // ActivatedByEmail.
            CreateMap<PromoCodesDTO, PromoCodesGridVMDetail>().ForMember(d => d.AssignedTo, o => o.MapFrom(s => s.ActivatedBy)).ForMember(d => d.AssignedToEmail, o => o.MapFrom(s => s.ActivatedByEmail));
            CreateMap<PromoCodesDTO, EditPromoCodeVM>();

            CreateMap<FilterCampaignVM, FilterCampaignDTO>();
            CreateMap<CampaignDTO, CampaignsGridVMDetail>();
            CreateMap<CampaignDTO, EditCampaignVM>();
            CreateMap<FilterCountriesGridVM, FilterCountriesGridDTO>();
            CreateMap<CountryDTO, CountryVM>();
            CreateMap<NS_TblSupportTicketsDTO, SupportTicketsGridVM>();
        }
    }
}
