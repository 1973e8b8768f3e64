/*
 * An activity that also records a condition grade and a probability of failure as lookup values.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IInspection : IRoadsoftActivity
    {
        InspectionConditionGradeLookupValue ConditionGrade { get; set; }
        ProbabilityOfFailureLookupValue ProbabilityOfFailure { get; set; }
    }
}
