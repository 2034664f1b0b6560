/*
 * Assessment status codes for the CRM, numbered 3 to 9 with the same values as the matching
 * CRMSynchronizeType members.
 */
using System;

namespace SOMSightModels.CRM
{
    public enum CRMAssessmentStatusCode
    {
        BulkAutoFill = 3,
        CommitmentCreatedPart2 = 4,
        CommitmentNeeded = 5,
        CompleteAssessment = 6,
        ManualDataImport = 7,
        ManualFirstSteps = 8,
        ManualMigrationAndOwnerSet = 9
    }
}
