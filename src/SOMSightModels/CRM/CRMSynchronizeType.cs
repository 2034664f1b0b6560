/*
 * Kinds of CRM synchronisation, numbered 1 to 10: user update, new-user lead status, assessment
 * status updates whose values 3 to 9 equal the CRMAssessmentStatusCode ones, and inserting an
 * activity.
 */
using System;

namespace SOMSightModels.CRM
{
    public enum CRMSynchronizeType
    {
        UpdateUser = 1,
        UpdateStatusLeadNewlyCreatedUser = 2,
        UpdateAssessmentStatusBulkAutoFill = 3,
        UpdateAssessmentStatusCommitmentCreated = 4,
        UpdateAssessmentStatusCommitmentNeeded = 5,
        UpdateAssessmentStatusCompleteAssessment = 6,
        UpdateAssessmentStatusManualDataImport = 7,
        UpdateAssessmentStatusManualFirstStart = 8,
        UpdateAssessmentStatusManualMigration = 9,
        InsertActivity = 10
    }
}
