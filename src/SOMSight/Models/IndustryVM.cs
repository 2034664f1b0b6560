/*
 * Plain data holder for an industry: its id, a description translation id and an order number.
 */
using System.Web;

namespace SOMSight.Models
{
    public class IndustryVM
    {
        public int Id { get; set; }
        public int TranslatorAdministratorDescriptionId { get; set; }
        public int Order { get; set; }
    }
}
