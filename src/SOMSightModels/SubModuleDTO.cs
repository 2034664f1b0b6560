/*
 * Pairs a submodule id with its TraslatorAdministrator_NameTextIdent string value.
 */
using System;

namespace SOMSightModels
{
    public class SubModuleDTO
    {
        public int SubModuleId { get; set; }

        public string TraslatorAdministrator_NameTextIdent { get; set; }
    }
}
