/*
 * A module entry: its order, the controller and action it links to, and TI values for name and
 * description. It also has flags for assessment modules, with their optional type id, and for the
 * measure-my-platform module.
 */
using System;
using SOMSightModels.Shared;

namespace SOMSightModels
{
    public class ModuleDTO
    {
        public bool IsAssessment { get; set; }

        public bool IsMeasureMyPlatform { get; set; }

        public int Id { get; set; }

        public int Order { get; set; }

        public int? AssessmentTypeId { get; set; }

        public string Action { get; set; }

        public string Controller { get; set; }

        public string TraslatorAdministrator_DescriptionTextIdent { get; set; }

        public string TraslatorAdministrator_NameTextIdent { get; set; }
    }
}
