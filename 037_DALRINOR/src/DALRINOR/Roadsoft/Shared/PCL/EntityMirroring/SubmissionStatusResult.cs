/*
 * Outcome of a submission; Failure and Cancel take 1 and 2 implicitly.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public enum SubmissionStatusResult
    {
        Success = 0,
        Failure,
        Cancel
    }
}
