/*
 * Contract for a stormwater asset. It covers install date and its confidence grade, depth with its
 * unit, failure consequence and criticality, life expectancy and replacement year, and external
 * and facility IDs. The condition, criticality-assessment and structure-feature texts and the
 * latest condition grade and failure probability are read-only. Two methods let callers trigger
 * the criticality work.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    public interface IWaterAsset
    {
        string ConditionInformation { get; }
        ConfidenceGradeLookupValue ConfidenceGradeInstallDate { get; set; }
        ConsequenceOfFailureLookupValue ConsequenceOfFailure { get; set; }
        int Criticality { get; set; }
        string CriticalityAssessment { get; }
        double Depth { get; set; }
        LengthUnitLookupValue DepthUnit { get; set; }
        string ExternalUniqueID { get; set; }
        string FacilityID { get; set; }
        DateTime InstallDate { get; set; }
        InspectionConditionGradeLookupValue LatestConditionGrade { get; }
        ProbabilityOfFailureLookupValue LatestProbabilityOfFailure { get; }
        int LifeExpectancyYears { get; set; }
        int ReplacementYear { get; set; }
        string StructureFeatures { get; }
        void RunCriticalityUpdate();
        void SetCriticality();
    }
}
