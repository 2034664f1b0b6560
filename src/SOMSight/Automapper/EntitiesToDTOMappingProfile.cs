/*
 * Registers AutoMapper conversions from persisted entity types to DTOs, plus reverse maps from
 * DTOs back to entities for problems, digital transformations and processes. Each CreateMap pairs
 * a source and destination type, and AutoMapper fills destination members from same-named source
 * members unless a ForMember rule says otherwise. The custom rules flatten navigation properties
 * into plain strings, such as a campaign's creator and updater user names and a promo code
 * activator's company name and email.
 */
using AutoMapper;
using SOMSightModels;
using SOMSightModels.DTOs;
using SOMSightModels.Tenant;
using SOMSightModels.Payment;
using SOMSightModels.PromoCodes;

namespace SOMSight.Automapper
{
	public class EntitiesToDTOMappingProfile : Profile
	{
		/// <summary>
		/// Fixed name under which this profile is identified once it is added to a mapper
		/// configuration.
		/// </summary>
		public override string ProfileName
		{
			get { return "EntitiesToDTOMappingProfile"; }
		}

		public EntitiesToDTOMappingProfile()
		{
			CreateMap<NS_TblAssessmentSummary, AssessmentSummaryDTO>();
			CreateMap<NS_TblAssessmentSummaryTemp, AssessmentSummaryDTO>();

			// Id and DisplayOrder are mapped explicitly from same-named source members; all other
			// members rely on name matching.
			CreateMap<NS_TblAssessmentQuestion, AssessmentQuestionDTO>()
				.ForMember(dest => dest.Id, options => options.MapFrom(src => src.Id))
				.ForMember(dest => dest.DisplayOrder, options => options.MapFrom(src => src.DisplayOrder));

			CreateMap<NS_TblAssessmentQuestionOption, AssessmentQuestionOptionsDTO>()
				.ForMember(dest => dest.Id, options => options.MapFrom(src => src.Id))
				.ForMember(dest => dest.MaturityLevelId, options => options.MapFrom(src => src.MaturityLevelId));

			CreateMap<NS_TblAssessmentType, NS_TblAssessmentTypeDTO>();
			CreateMap<NS_TblSupportTickets, NS_TblSupportTicketsDTO>();
			CreateMap<NS_TblActivity, NS_TblActivityDTO>();

			// A preloaded problem can reach a stored NS_TblProblem by going through ProblemDTO,
			// because both directions are registered.
			CreateMap<NS_TblProblemPreLoaded, ProblemDTO>();
			CreateMap<ProblemDTO, NS_TblProblem>();

			CreateMap<NS_TblDigitalTransformationPreLoaded, DigitalTransformationDTO>();
			CreateMap<DigitalTransformationDTO, NS_TblDigitalTransformation>();

			CreateMap<NS_tblIndustry, IndustryDTO>();

			// Preloaded and stored processes both map to the same DTO, and the DTO maps back to
			// the stored entity.
			CreateMap<NS_TblProcessPreLoaded, NS_TblProcessDTO>();
			CreateMap<NS_TblProcess, NS_TblProcessDTO>();
			CreateMap<NS_TblProcessDTO, NS_TblProcess>();

			CreateMap<NS_TblProblem, ProblemDTO>();
			CreateMap<NS_TblDigitalTransformation, DigitalTransformationDTO>();

			// CreatedBy and UpdatedBy on the DTO receive the related user's UserName rather than
			// the user object.
			CreateMap<NS_TblCampaign, CampaignDTO>()
				.ForMember(dest => dest.CreatedBy, options => options.MapFrom(src => src.CreatedBy.UserName))
				.ForMember(dest => dest.UpdatedBy, options => options.MapFrom(src => src.UpdatedBy.UserName));
			CreateMap<NS_TblCountry, CountryDTO>();

			CreateMap<NS_tblModule, ModuleDTO>();
			CreateMap<NS_tblModuleOrder, ModuleOrderDTO>();
			CreateMap<NS_TblSOMSightOfferedModuleOrder, SOMSightOfferedModuleOrderDTO>();
			CreateMap<NS_tblModuleZone, ModuleZoneDTO>();
			CreateMap<NS_tblModuleConstraint, ModuleConstraintDTO>();
			CreateMap<NS_tblModuleDefaultSubModule, ModuleDefaultSubModuleDTO>();
			CreateMap<NS_tblSubModule, SubModuleDTO>();
			CreateMap<NS_tblSubmoduleConstraint, SubModuleConstraintDTO>();

			// The ActivatedBy navigation is split into two string members: its CompanyName and its
			// Email.
			CreateMap<NS_TblPromoCodes, PromoCodesDTO>()
				.ForMember(dest => dest.ActivatedBy, options => options.MapFrom(src => src.ActivatedBy.CompanyName))
				.ForMember(dest => dest.ActivatedByEmail, options => options.MapFrom(src => src.ActivatedBy.Email));

			CreateMap<NS_TblTenant, TenantDTO>();

			CreateMap<NS_TblRangePriceByPlan, RangePriceByPlanDTO>();

			CreateMap<NS_TblSOMSightPlan, SOMSightPlanDTO>();
			CreateMap<NS_TblDevicesByRange, DevicesByRangeDTO>();
			CreateMap<NS_TblSOMSightOfferedModule, SOMSightOfferedModuleDTO>();

			CreateMap<NS_TblSOMSightPlanModularity, SOMSightPlanModularityDTO>();

			//Translation
			CreateMap<NS_tblTranslatorLanguage, NS_tblTranslatorLanguageDTO>();
			CreateMap<NS_TblScriptsSocialListening, ScriptsSocialListeningDTO>();
        }
    }
}
