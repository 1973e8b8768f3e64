using System.Reflection;

// The map's assembly information is not in the tree. The core reads the copyright (the splash shows it): the
// maker's name.
[assembly: AssemblyCopyright("VELVATEC")]
