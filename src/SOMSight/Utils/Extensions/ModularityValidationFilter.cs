/*
 * Action filter that lets an action run only when the modularity data in session has an entry for
 * the current controller and action whose id matches the action's id argument. An assessment entry
 * is compared through AssessmentId, and a measure-platform entry through
 * MeasureMyPlatformClientId. Missing session data, or no matching entry, replaces the result with
 * a redirect to MyBoard Index, so the action never executes.
 */
using ISOMSightServices;
using SOMSight.Models.Modularity;
using SOMSight.Utils.Extensions;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;

namespace SOMSight.Utils.Extensions
{
    public class ModularityValidationFilter : ActionFilterAttribute, IActionFilter
    {
        /// <summary>
        /// Because the property is expression-bodied, the resolver is queried on each access rather
        /// than once.
        /// </summary>
        private static ISessionState _sessionState => DependencyResolver.Current.GetService<ISessionState>();

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var _controller = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;
            var _action = filterContext.ActionDescriptor.ActionName;

            var mySession = _sessionState.Get(ConstantHelpers.SESSION.MODULARITY_SESSION);
            ModularityVM modularity = null;
            if (mySession != null)
            {
                modularity = (ModularityVM)mySession;
            }
            else
            {
                filterContext.HttpContext.SkipAuthorization = true;
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { action = "Index", controller = "MyBoard" }));
                return;
            }

            // Several entries may match both names, and one successful entry among them is enough.
            var moduleDetail = modularity.ModulesDetail.Where(x => x.Controller == _controller && x.Action == _action);
            var isSuccessful = false;
            foreach (var item in moduleDetail)
            {
                // An entry flagged as neither kind never grants access.
                if (item.IsAssessment)
                {
                    // The action must have a parameter named id holding an int. A missing key, a
                    // null value or a value of another type throws here. For example, id 42 passes
                    // only if a matching assessment entry has AssessmentId 42.
                    if ((int)filterContext.ActionParameters["id"] == item.AssessmentId)
                        isSuccessful = true;
                }
                else if (item.IsMeasureMyPlatform)
                {
                    if ((int)filterContext.ActionParameters["id"] == item.MeasureMyPlatformClientId)
                        isSuccessful = true;
                }
            }
            if (isSuccessful)
            {
                base.OnActionExecuting(filterContext);
            }
            else
            {
                filterContext.HttpContext.SkipAuthorization = true;
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { action = "Index", controller = "MyBoard" }));

            }

        }
    }
}
