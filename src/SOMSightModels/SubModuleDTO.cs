using System;

namespace SOMSightModels
{
    /// <summary>
    /// SubModuleDTO
    /// </summary>
    public class SubModuleDTO
    {
        public int SubModuleId { get; set; }

        public string TraslatorAdministrator_NameTextIdent { get; set; }
    }
}
