/*
 * Shows the page for one assessment type, chosen by its display name. The name Measure My Platform
 * gets a placeholder type with Id 9999 and no service lookup. Any other name is looked up through
 * the assessment service, and an unknown name throws, so no view is rendered for it.
 */
using SOMSight.Models;
using SOMSight.Utils;
using SOMSight.Utils.Helpers;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace SOMSight.Controllers
{
    public class AssessmentsController : BaseController
    {
        private ISOMSightServices.IAssessmentService assessmentSummaryService;
        public AssessmentsController(ISOMSightServices.IAssessmentService pAssessmentSummaryService)
        {
            assessmentSummaryService = pAssessmentSummaryService;
        }

        public async Task<ActionResult> Index(string AssessmentName)
        {
            SOMSightModels.NS_TblAssessmentTypeDTO _result = null;
            if (AssessmentName == "Measure My Platform")
            {
                _result = new SOMSightModels.NS_TblAssessmentTypeDTO();
                _result.Id=9999;
                return View(_result);

            }
            _result = await assessmentSummaryService.GetAssessmentTypeByNameAsync(AssessmentName);

            if(_result == null)
            {
                throw new Exception();
            }

            return View(_result);
        }
    }
}
