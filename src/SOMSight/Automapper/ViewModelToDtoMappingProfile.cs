/*
 * Registers AutoMapper conversions from MVC view models, which are form and filter inputs, to the
 * DTOs used below the web layer, plus one map from UserDTO to UserSession. Most maps rely on
 * AutoMapper's same-name member matching. ForMember rules bridge members that are named
 * differently in the view model and the DTO, so renaming a member on either side silently leaves
 * the destination at its default unless a rule is added here.
 */
using AutoMapper;
using SOMSightModels;
using SOMSightModels.DTOs;
using SOMSight.Models;
using SOMSightModels.Users;
using SOMSight.Models.Account;
using SOMSight.Models.Users;
using SOMSight.Models.Campaign;
using SOMSight.Models.PromotionalCode;
using SOMSight.Models.Modularity;
using SOMSight.Models.Tenant;
using SOMSightModels.Tenant;
using SOMSightModels.PromoCodes;
using SOMSight.Models.Plans;
using SOMSightModels.Payment;

namespace SOMSight.Automapper
{
    public class ViewModelToDtoMappingProfile : Profile
    {
        /// <summary>
        /// Fixed name under which this profile is identified in the mapper configuration.
        /// </summary>
        public override string ProfileName
        {
            get { return "ViewModelToDtoMapping"; }
        }

        public ViewModelToDtoMappingProfile()
        {
            CreateMap<AssessmentQuestionAnswerDetailsViewModel, AssessmentQuestionAnswerDetailsDTO>();

            // Three renamed pairs: NumberOfDevices fills NroDevices, Phone fills Telephone, and
            // NumberOfEmployees fills NroOfEmployees.
            CreateMap<EditProfileVM, UserDTO>()
                .ForMember(x => x.NroDevices, options => options.MapFrom(x => x.NumberOfDevices))
                .ForMember(x => x.Telephone, options => options.MapFrom(x => x.Phone))
                .ForMember(x => x.NroOfEmployees, options => options.MapFrom(x => x.NumberOfEmployees));

            // Only devices and phone are renamed here, so NroOfEmployees is filled only if
            // EditUserVM has a member with that exact name.
            CreateMap<EditUserVM, UserDTO>()
                .ForMember(x => x.NroDevices, options => options.MapFrom(x => x.NumberOfDevices))
                .ForMember(x => x.Telephone, options => options.MapFrom(x => x.Phone));

            // UserName is taken from Email, so a user created through this form gets their email
            // address as user name.
            CreateMap<CreateUserVM, UserDTO>()
               .ForMember(x => x.Telephone, options => options.MapFrom(x => x.Phone))
               .ForMember(x => x.UserName, options => options.MapFrom(x => x.Email));
            CreateMap<UserDTO, UserSession>();

            CreateMap<CreateProcessVM, NS_TblProcessDTO>();
            CreateMap<ProblemVM, ProblemDTO>();
            CreateMap<DigitalTransformationVM, DigitalTransformationDTO>();

            CreateMap<FilterUserGridVM, FilterUserGridDTO>();

            CreateMap<CreateCampaignVM, CampaignDTO>();
            CreateMap<EditCampaignVM, CampaignDTO>();

            CreateMap<CreatePromoCodeVM, PromoCodesDTO>();

            CreateMap<EditModularitySubmitViewModel, EditModularitySubmitDTO>();
            CreateMap<EditSubModularitySubmitViewModel, EditSubModularitySubmitDTO>();
            CreateMap<SortInformationVM, SortInformationDTO>();
            CreateMap<SortInformationOfferedVM, SortOfferedInformationDTO>();

            CreateMap<EditTenantVM, TenantDTO>();
            CreateMap<AddTenantVM, TenantDTO>();

            CreateMap<FilterTenantVM, FilterTenantDTO>();

            CreateMap<PaymentVM, PaymentDTO>();

            // Name feeds PlanName only for this view model; the create and edit plan maps below
            // have no such rule.
            CreateMap<SOMSightPlanVM, SOMSightPlanDTO>()
                .ForMember(x => x.PlanName, options => options.MapFrom(x => x.Name));

            CreateMap<CreateSOMSightPlanVM, SOMSightPlanDTO>();

            CreateMap<EditSOMSightPlanVM, SOMSightPlanDTO>();

            CreateMap<CreateDevicesByRangeVM, DevicesByRangeDTO>();

            CreateMap<EditDevicesByRangeVM, DevicesByRangeDTO>();
            CreateMap<FilterTranslationClassificationVM, FilterTranslationClassificationDTO>();
        }
    }
}
