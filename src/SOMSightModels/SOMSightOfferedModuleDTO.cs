/*
 * Offered module with optional tenant, referred module by id and ModuleDTO, nullable visibility
 * mode and name text identifier; AssessmentModeId defaults to Basic.
 */
using System;
using SOMSightModels.Shared;

namespace SOMSightModels
{
    public class SOMSightOfferedModuleDTO
    {
        public AssessmentMode AssessmentModeId { get; set; }

        public Guid? TenantId { get; set; }

        public int Id { get; set; }

        public int? ReferedModuleId { get; set; }

        public ModuleDTO ReferedModule { get; set; }

        public RealLifeModuleVisibilityMode? VisibilityMode { get; set; }

        public string TraslatorAdministrator_NameTextIdent { get; set; }
    }
}
