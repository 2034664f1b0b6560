/*
 * Holds two integer translation ids and an image string, with no behavior.
 */
using System.Web;

namespace SOMSight.Models
{
    public class AboutThisActivitiesVM
    {
        public int DefinitionTranslationId { get; set; }
        public int ExampleTranlationId { get; set; }
        public string Image { get; set; }
    }
}
