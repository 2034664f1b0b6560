using System.Web.Mvc;
using SOMSight.Utils.Extensions;

namespace SOMSight.Controllers
{
    /// <summary>
    /// The administrators' start page
    /// </summary>
    public class AdminHomeController : BaseController
    {
        [AdminAuthFilter("Administrator", "Consultant", "Tenant Administrator", "Consultant Advanced")]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Where AdminAuthFilter sends an expired administrator session
        /// </summary>
        public ActionResult Logoff()
        {
            return RedirectToAction("LogOffGet", "Account");
        }
    }
}
