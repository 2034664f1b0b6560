using System.Web.Mvc;

namespace SOMSight.Controllers
{
    /// <summary>
    /// The ~/Error page, where MultitenantFilter sends an unknown sub-domain
    /// </summary>
    public class ErrorController : Controller
    {
        /// <summary>
        /// Answers before the global filters run: the page has no tenant to check
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            filterContext.Result = View("Error");
        }

        public ActionResult Index()
        {
            return View("Error");
        }
    }
}
