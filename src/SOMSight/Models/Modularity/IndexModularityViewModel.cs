/*
 * Pairs a list of module DTOs with a list of select-list items.
 */
using SOMSightModels;
using System.Collections.Generic;
using System.Web.Mvc;

namespace SOMSight.Models.Modularity
{
    public class IndexModularityViewModel
    {
        public List<ModuleDTO> ModuleList { get; set; }
        public List<SelectListItem> SelectList { get; set; }
    }
}
