/*
 * Probability-of-failure scale from Improbable (1) to Imminent (5), with 0 for undefined; internal
 * to this assembly.
 */
namespace DALRINOR.Roadsoft.Shared.PCL
{
    enum ProbabilityOfFailure
    {
        Undefined   = 0,
        Improbable  = 1,
        Remote      = 2,
        Occasional  = 3,
        Probable    = 4,
        Imminent    = 5
    }
}
