/*
 * Shows the action chooser page and fetches a redirect URL for the platform measurement flow.
 * MeasureMyPlataform builds a UserDTO from the session's UserName, which fills both UserName and
 * Email. It passes that DTO with 0 to the service and returns the result as JSON under the
 * property _data, allowing GET requests.
 */
using SOMSight.Models;
using SOMSight.Models.Account;
using SOMSight.Utils;
using SOMSight.Utils.Extensions;
using SOMSight.Utils.Helpers;
using SOMSightModels.DTOs;
using SOMSightModels.Users;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    [AuthorizationFilter]
    public class ChooseAnActionController : BaseController
    {
        private ISOMSightServices.IChooseAnActionService _chooseAnActionService;
        public ChooseAnActionController(ISOMSightServices.IChooseAnActionService pChooseAnActionServie)
        {
            _chooseAnActionService = pChooseAnActionServie;
        }


        [AuthorizeAttribute]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<JsonResult> MeasureMyPlataform()
        {
            UserSession _userData = Session.GetCurrentUser();
            var _user = new UserDTO{UserName=_userData.UserName,Email= _userData.UserName};
            var _data=  await _chooseAnActionService.GetUrlRedirectMeasureMyPlataformAsync(_user, 0);
            return Json(new { _data }, JsonRequestBehavior.AllowGet);
        }        
    }
}
