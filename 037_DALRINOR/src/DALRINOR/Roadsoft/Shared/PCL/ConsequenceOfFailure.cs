/*
 * Integer disruption scale: 0 undefined, then 1 insignificant through 5 catastrophic.
 */
namespace DALRINOR.Roadsoft.Shared.PCL {
	enum ConsequenceOfFailure : int {
		Undefined = 0,
		InsignificantDisruption = 1,
		MinorDisruption = 2,
		ModerateDisruption = 3,
		MajorDisruption = 4,
		CatastrophicDisruption = 5
	}
}
