/*
 * Builds the application's Unity dependency injection container, mapping service, repository,
 * identity and utility interfaces to the classes that implement them. GetConfiguredContainer reads
 * a lazily created container, so RegisterTypes runs once, on first access, and every later call
 * gets that same instance. Most registrations pass no lifetime manager, so Unity builds a new
 * object on every resolve. The database context, identity stores and managers, session state and
 * translator utility are kept per request instead, so everything resolved during one HTTP request
 * shares them. Several factories read HttpContext.Current or Startup state when resolved, so they
 * only work while a request is active and after startup has run.
 */
using System;
using System.Data.Entity;
using System.Web;
using ISOMSightRepositories;
using ISOMSightRepositories.Common;
using ISOMSightRepositories.Paypal;
using ISOMSightRepositories.Sharepoint;
using ISOMSightRepositories.Users;
using ISOMSightRepositories.Utils;
using ISOMSightRepositories.Region;
using ISOMSightServices;
using ISOMSightServices.Util;
using ISOMSightServices.Utils;
using ISOMSightServices.Assessments;
using ISOMSightServices.Paypal;
using ISOMSightServices.PowerBIEmbedded;
using ISOMSightServices.Region;
using Microsoft.AspNet.Identity;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.DataProtection;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using SOMSight.Paypal;
using SOMSight.Utils;
using SOMSight.Utils.Helpers;
using SOMSightModels.Users;
using SOMSightModels.Utils;
using SOMSightRepositories;
using SOMSightRepositories.Common;
using SOMSightRepositories.Paypal;
using SOMSightRepositories.Users;
using SOMSightRepositories.Utils;
using SOMSightRepositories.Region;
using SOMSightServices;
using SOMSightServices.Paypal;
using SOMSightServices.PowerBIEmbedded;
using SOMSightServices.Users;
using SOMSightServices.Utils;
using SOMSightServices.Util;
using SOMSightServices.Region;
using ISOMSightServices.Action__Evaluation_Models;
using ISOMSightServices.Files;
using ISOMSightServices.Users;
using Microsoft.Practices.Unity.Mvc;
using SOMSightServices.Action__Evaluation_Models;
using SOMSightServices.Action__Evaluation_Models.Campaigns;
using SOMSightServices.Files;
using SOMSightServices.CRM;

namespace SOMSight.App_Start {

    /// <summary>
    /// Principal class of unity configuration
    /// </summary>
    public class UnityConfig {
        /// <summary>
        /// Units the container
        /// </summary>
        private static Lazy<IUnityContainer> container = new Lazy<IUnityContainer>(() => {
            // The container is built inside the Lazy factory. Lazy<T> created with only a factory
            // uses thread-safe execution, so concurrent first requests still run this block once
            // and share its result.
            var c = new UnityContainer();
            // Every registration is made before the container is handed out, so no caller can
            // resolve against a partly configured container.
            RegisterTypes(c);
            return c;
        });

        /// <summary>
        /// Class's principal method obtain the dependencies Container
        /// </summary>
        /// <returns></returns>
        public static IUnityContainer GetConfiguredContainer() {
            // The first read runs the factory above and later reads return the cached container.
            // If RegisterTypes throws, Lazy caches that exception and rethrows it on every later
            // call instead of retrying.
            return container.Value;
        }

        /// <summary>
        /// Registers the types.
        /// </summary>
        /// <param name="container">The container.</param>
        public static void RegisterTypes(IUnityContainer container)
        {
            #region IUnitOfWork
            // With no lifetime manager, Unity uses its default transient lifetime, so each
            // constructor that asks for IUnitOfWork gets its own new UnitOfWork.
            container.RegisterType<IUnitOfWork, UnitOfWork>();
            #endregion IUnitOfWork

            #region Service

            // Services and repositories are resolved through their constructors, so each
            // dependency they declare must also be registered in this method. The order of the
            // calls here does not matter because nothing is resolved until the method has
            // finished.
            container.RegisterType<IUserService, UserService>();

            #region User Migration Services
            
            container.RegisterType<IUserMigrationService, UserMigrationService>();

            #endregion

            #region Repository
            // Registering the same interface a second time without a name would replace this
            // mapping, because Unity keeps only the last default registration for each type.
            container.RegisterType<IUserRepository, UserRepository>();

            #endregion Repository

            #region Email Service
            // Left transient, so every consumer gets a new EmailService.
            container.RegisterType<IEmailService, EmailService>();
            #endregion Email Service

            #region Identity
            // Any class that asks for DbContext during one request gets the same SOMSightContext,
            // so their tracked changes share one context. The next request gets a new context.
            // PerRequestLifetimeManager keeps its instance with the current HTTP request, so this
            // registration only works inside a request.
            container.RegisterType<DbContext, SOMSightContext>(new PerRequestLifetimeManager());
            // The user and role stores are kept per request, matching the context's lifetime, so
            // that within a request they are reused rather than rebuilt on each resolve.
            container.RegisterType<IUserStore<User, Guid>, ApplicationUserStore>(new PerRequestLifetimeManager());
            container.RegisterType<IRoleStore<Role, Guid>, ApplicationRoleStore>(new PerRequestLifetimeManager());
            // The factory has no lifetime manager, so it reads Startup.DataProtectionProvider on
            // every resolve. Whatever that property holds at that moment is what gets injected, so
            // startup must assign it before anything that needs it is resolved.
            container.RegisterType<IDataProtectionProvider>(new InjectionFactory(c => Startup.DataProtectionProvider));
            // Registered under its own concrete type, so Unity builds ApplicationUserManager from
            // its constructor using the registrations above. The per-request lifetime gives one
            // manager for each request.
            container.RegisterType<ApplicationUserManager>(new PerRequestLifetimeManager());
            // The sign-in manager is also one per request, so it and anything else resolved in
            // that request use the same instance.
            container.RegisterType<ApplicationSignInManager>(new PerRequestLifetimeManager());
            // Evaluated on each resolve from the current request's OWIN context. If it is resolved
            // outside a request, HttpContext.Current is null and the factory fails.
            container.RegisterType<IAuthenticationManager>(new InjectionFactory(c => HttpContext.Current.GetOwinContext().Authentication));
            #endregion Identity

            // Session state is held per request, so all consumers in one request see the same
            // DefaultSessionState.
            container.RegisterType<ISessionState, DefaultSessionState>(new PerRequestLifetimeManager());

            #region Translator Services
            // The translator service and repository are transient, while the utility below is
            // shared for the whole request.
            container.RegisterType<ITranslatorService, TranslatorService>();
            // Utils.TranslatorUtility resolves against this file's namespace, SOMSight.Utils,
            // which keeps it apart from any same-named type in the imported service namespaces.
            container.RegisterType<ITranslatorUtility, Utils.TranslatorUtility>(new PerRequestLifetimeManager());
            container.RegisterType<ITranslatorRepository, TranslatorRepository>();
            #endregion

            #region Assessments Services
            //Services.Assessment
            container.RegisterType<IAssessmentService, AssessmenstService>();

            // The summary repository and its temp counterpart are registered side by side, so
            // consumers can ask for either one separately.
            container.RegisterType<IAssessmentSummaryRepository, AssessmentSummaryRepository>();
            container.RegisterType<IAssessmentSummaryTempRepository, AssessmentSummaryTempRepository>();


            // Question services and their repositories are all transient. A service that takes a
            // repository gets a fresh one on each resolve.
            container.RegisterType<IAssessmentQuestionService, AssessmentQuestionService>();
            container.RegisterType<IAssessmentQuestionAdvancedService, AssessmentQuestionAdvancedService>();
            container.RegisterType<IAssessmentQuestionRepository, AssessmentQuestionRepository>();
            container.RegisterType<IAssessmentQuestionTempRepository, AssessmentQuestionTempRepository>();

            container.RegisterType<IChooseAnActionService, ChooseAnActionService>();

            container.RegisterType<IAssessmentTypeRepository, AssessmentTypeRepository>();

            container.RegisterType<IMaturityLevelRepository, MaturityLevelRepository>();

            container.RegisterType<IAssessmentRecommendationService, AssessmentRecommendationService>();

            container.RegisterType<IRecommendationRepository, RecommendationRepository>();

            container.RegisterType<IAssessmentAdvancedService, AssessmentAdvancedService>();

            // The implementation is written with its full namespace because
            // SOMSightServices.Assessmets is not among this file's using directives.
            container.RegisterType<IAssessmentFileService, SOMSightServices.Assessmets.AssessmentFileService>();


            #endregion

            #region Temp Users Services

            // The temp user service and its repository are transient.
            container.RegisterType<ITempUsersService, TempUsersService>();
            container.RegisterType<ITempUsersRepository, TempUsersRepository>();

            #endregion

            #region Email Utility
            // Config, email repository and code generator are transient, so any per-instance state
            // in them lasts only as long as the object that received them.
            container.RegisterType<IConfigUtility, ConfigUtility>();
            container.RegisterType<IEmailRepository, EmailRepository>();
            container.RegisterType<ICodeGenerator, CodeGenerator>();
            #endregion

            #region Support Ticket
            // The support ticket repository is registered next to its service. Unity does not need
            // them in any order, since resolution happens later.
            container.RegisterType<ISupportTicketRepository, SupportTicketRepository>();
            container.RegisterType<ISupportTicketService, SupportTicketService>();
            #endregion

            #region Paypal
            // Each resolve of a PayPal service builds new instances of whatever it depends on from
            // this group, including a new PaypalConnectionProvider for each consumer.
            container.RegisterType<IPayPalPaymentService, PayPalPaymentService>();
            container.RegisterType<IPayPalSubscriptionsService, PayPalSubscriptionsService>();
            container.RegisterType<IPayPalConfigurationService, PayPalConfigurationService>();
            container.RegisterType<IPaypalConnectionProvider, PaypalConnectionProvider>();
            container.RegisterType<IPaypalPlanService, PayPalPlanService>();
            container.RegisterType<IPayPalPlanRepository, PayPalPlanRepository>();
            container.RegisterType<IPayPalBillingAgreementRepository, PayPalBillingAgreementRepository>();
            #endregion Paypal

            #region SOMSight Plans

            // The plan repositories are registered here and their services further down. This
            // split is harmless, because Unity resolves only after the whole method has run.
            container.RegisterType<IDevicesByRangeRepository, DevicesByRangeRepository>();
            container.RegisterType<IRangePriceByPlanRepository, RangePriceByPlanRepository>();



            container.RegisterType<IRangePriceByPlanService, RangePriceByPlanService>();

            #endregion SOMSight Plans

            #region SOMSight Plan

            // The plan service is mapped in its own region.
            container.RegisterType<ISOMSightPlanService, SOMSightPlanService>();

            #endregion SOMSight Plan

            #region SOMSight PlanModules

            // The repository for the plan service above is registered in a separate region.
            container.RegisterType<ISOMSightPlanRepository, SOMSightPlanRepository>();
           
            #endregion SOMSight PlanModules

            #region SOMSight DevicesByRange

            // The devices-by-range service pairs with the repository registered earlier in the
            // plans region.
            container.RegisterType<IDevicesByRangeService, DevicesByRangeService>();

            #endregion SOMSight DevicesByRange

            #region Industry Insights
            // Industry insights registers preloaded and working repositories for processes,
            // problems and digital transformation, each with its own mapping and service.
            container.RegisterType<IIndustryInsightsService, IndustryInsightsService>();
            container.RegisterType<IIndustryInsightsRepository, IndustryInsigthsRepository>();
            container.RegisterType<IProcessPreLoadedRepository, ProcessPreLoadedRepository>();
            container.RegisterType<IProblemPreLoadedRepository, ProblemPreLoadedRepository>();
            container.RegisterType<IDigitalTransformationPreLoadedRepository, DigitalTransformationPreLoadedRepository>();
            container.RegisterType<IProcessRepository, ProcessRepository>();
            container.RegisterType<IProcessService, ProcessService>();
            container.RegisterType<IProblemRepository, ProblemRepository>();
            container.RegisterType<IProblemService, ProblemService>();
            container.RegisterType<IDigitalTransformationRepository, DigitalTransformationRepository>();
            container.RegisterType<IDigitalTransformationService, DigitalTransformationService>();

            #endregion Industry Insights


            #region Activity Services
            // Activity service and repository are transient.
            container.RegisterType<IActivityService, ActivityService>();
            container.RegisterType<IActivityRepository, ActivityRepository>();
            #endregion Activity Services

            #region Region

            // Region, country and state lookups each map a repository and a service with the
            // default transient lifetime.
            container.RegisterType<IRegionRepository, RegionRepository>();
            container.RegisterType<IRegionService, RegionService>();

            #endregion Region

            #region Countries

            container.RegisterType<ICountryRepository, CountryRepository>();
            container.RegisterType<ICountryService, CountryService>();

            #endregion

            #region States

            container.RegisterType<IStatesRepository, StatesRepository>();
            container.RegisterType<IStatesService, StatesService>();

            #endregion

            #region Campaigns Services
            // Campaign service and repository are transient.
            container.RegisterType<ICampaignRepository, CampaignRepository>();
            container.RegisterType<ICampaignService, CampaignService>();
            #endregion Campaigns Services

            #region Mongo Resources

            //Language Mongo
            container.RegisterType<ILanguageMongoRepository, LanguageMongoRepository>();
            // Language, translator and translation classification registrations each pair a
            // service with a repository and keep the default transient lifetime.
            container.RegisterType<ILanguageMongoService, LanguageMongoService>();

            //Translator Mongo
            container.RegisterType<ITranslatorMongoRepository, TranslatorMongoRepository>();
            container.RegisterType<ITranslatorMongoService, TranslatorMongoService>();

            //TranslationClassifications
            container.RegisterType<ITranslationClassificationService, TranslationClassificationService>();
            container.RegisterType<ITranslationClassificationRepository, TranslationClassificationRepository>();

            #endregion

            #region Module

            // Module services are registered first and their repositories after. Either order
            // resolves the same way.
            container.RegisterType<IModuleService, ModuleService>();
            container.RegisterType<IModuleZoneService, ModuleZoneService>();
            container.RegisterType<IModuleConstraintService, ModuleConstraintService>();


            container.RegisterType<IModuleRepository, ModuleRepository>();
            container.RegisterType<IModuleZoneRepository, ModuleZoneRepository>();
            container.RegisterType<IModuleConstraintRepository, ModuleConstraintRepository>();

            #endregion Module

            #region SubModule

            // Submodule registrations mirror the module ones, with one service and one repository
            // each for submodules and their constraints.
            container.RegisterType<ISubModuleService, SubModuleService>();
            container.RegisterType<ISubModuleConstraintService, SubModuleConstraintService>();

            container.RegisterType<ISubModuleRepository, SubModuleRepository>();
            container.RegisterType<ISubModuleConstraintRepository, SubModuleConstraintRepository>();

            #endregion SubModule

            #region PowerBI Embedded

            // The embed service is transient, so each consumer gets its own instance.
            container.RegisterType<IEmbedService, EmbedService>();

            #endregion PowerBI Embedded

            #region SOMSight Module Order
            // Module order, offered module, plan modularity and offered module order below each
            // map one repository and one service.
            container.RegisterType<IModuleOrderService, ModuleOrderService>();
            container.RegisterType<IModuleOrderRepository, ModuleOrderRepository>();
            #endregion SOMSight Module Order

            #region Offered Module
            container.RegisterType<ISOMSightOfferedModuleRepository, SOMSightOfferedModuleRepository>();

            container.RegisterType<ISOMSightOfferedModuleService, SOMSightOfferedModuleService>();
            #endregion Offered Module

            #region Offered Module PlanModularity
            container.RegisterType<ISOMSightPlanModularityRepository, SOMSightPlanModularityRepository>();

            container.RegisterType<ISOMSightPlanModularityService, SOMSightPlanModularityService>();
            #endregion Offered Module PlanModularity

            #region Offered Module Order
            container.RegisterType<ISOMSightOfferedModuleOrderRepository, SOMSightOfferedModuleOrderRepository>();

            container.RegisterType<ISOMSightOfferedModuleOrderService, SOMSightOfferedModuleOrderService>();
            #endregion Offered Module Order

            #region Module Default SubModule
            // Implementation names are used exactly as declared. A mismatch with a class name
            // would fail at compile time, not when a type is resolved.
            container.RegisterType<IModuleDefaulSubModuleRepository, ModuleDefaulSubModuleRepository>();
            container.RegisterType<IModuleDefaulSubModuleService, ModuleDefaulSubModuleService>();
            #endregion

            #region Promo Code
            // Promo code service and repository are transient.
            container.RegisterType<IPromoCodesService, PromoCodesService>();
            container.RegisterType<IPromoCodesRepository, PromoCodesRepository>();
            #endregion

            #region Utils
            // The error logger and encryption service are transient, so each consumer holds its
            // own instance.
            container.RegisterType<IErrorLoggerUtility, ErrorLoggerUtility>();
            container.RegisterType<IEncryptionService, EncryptionService>();
            #endregion

            #region Tenant
            // Tenant service and repository are transient.
            container.RegisterType<ITenantService, TenantService>();
            container.RegisterType<ITenantRepository, TenantRepository>();
            #endregion

            #region Files
            // Local storage and SharePoint file managers are separate mappings, so a consumer
            // chooses one by the interface it asks for.
            container.RegisterType<IFileManagerLocalStorageService, FileManagerLocalStorageService>();
            container.RegisterType<IFileManagerSharePointService, FileManagerSharePointService>();
            container.RegisterType<ISharePointProvider, SharePointProvider>();


            // These providers are transient, so each consumer gets its own instance. The
            // HttpSessionStateBase factory that follows wraps the current request's session on
            // every resolve, so it too needs an active request.
            container.RegisterType<ISAM360Provider, SAM360Provider>();
            container.RegisterType<IMongoProvider, MongoProvider>();

            /*** Http context**/
            container.RegisterType<HttpSessionStateBase>(new InjectionFactory(x => new HttpSessionStateWrapper(HttpContext.Current.Session)));

            #region CRM

            // The CRM service and provider are transient.
            container.RegisterType<ICRMServices, CRMService>();
            container.RegisterType<ICRMProvider, CRMProvider>();

            // The queue repository and service are registered next to the synchronize service
            // below. Any of them can take the others as constructor dependencies, because every
            // mapping exists before resolution.
            container.RegisterType<ICRMQueueRepository, CRMQueueRepository>();
            container.RegisterType<ICRMQueueService, CRMQueueService>();

            container.RegisterType<ICRMSynchronizeService, CRMSynchronizeService>();

            #endregion

            #region SocialListning
            // Social listening service and repository close the registrations. Every region opened
            // above is closed before the method ends.
            container.RegisterType<ISocialListeningService, SocialListeningService>();
            container.RegisterType<ISocialListeningRepository, SocialListeningRepository>();

            #endregion

            #endregion

            #endregion
        }
    }
}
