using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOMSightModels;

namespace ISOMSightRepositories
{
    /// <summary>
    /// IAssessmentTypeRepository: the assessment types of NS_TblAssessmentType and the module rows each one creates
    /// </summary>
    public interface IAssessmentTypeRepository
    {
        Task<NS_TblAssessmentTypeDTO> GetDTOAsync(int pId, string pName);

        Task<bool> HasAdvancedQuestionsAsync(int pId);

        IEnumerable<NS_TblAssessmentType> GetAll();

        Task<NS_TblAssessmentType> GetByIdAsync(int pId);

        Task<IEnumerable<NS_TblAssessmentType>> GetPageAsync(int pPage, int pPageSize, NS_TblAssessmentType pFilter);

        Task<int> CountAsync(NS_TblAssessmentType pFilter);

        /// <summary>
        /// Inserts the type, its module and the module's basic and advanced offers
        /// </summary>
        Task InsertAsync(NS_TblAssessmentType pType, string pModuleNameTI, string pModuleDescriptionTI, string pModuleNameBasicTI, string pModuleNameAdvancedTI);

        /// <summary>
        /// Updates the name and IsFree, or with pImageExtension the image named in the type (BackgroudImage, IconLanding or IconName)
        /// </summary>
        Task<int> UpdateAsync(NS_TblAssessmentType pType, string pImageExtension);

        /// <summary>
        /// Deletes the type with its module rows and recommendations; false while questions or summaries use it
        /// </summary>
        Task<bool> DeleteAsync(int pId);
    }
}
