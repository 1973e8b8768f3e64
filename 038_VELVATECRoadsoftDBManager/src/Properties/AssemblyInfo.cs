using DALRINOR.Common.PCL;

// Utils.ReleaseVersion reads this at start-up (for the exception reports). The repository does not hold the
// number of a release; a release build sets it here.
[assembly: ApplicationReleaseVersion("0.0")]

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests.RoadsoftCore")]
