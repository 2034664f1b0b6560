using System;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentTypeRepository
    /// </summary>
    public interface IAssessmentTypeRepository
    {
        Task<NS_TblAssessmentTypeDTO> GetDTOAsync(int pId, string pName);

        Task<bool> HasAdvancedQuestionsAsync(int pId);
    }
}
