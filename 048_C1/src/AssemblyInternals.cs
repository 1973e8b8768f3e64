using System.Runtime.CompilerServices;

// The grid tests reach the list's style table, as they reach the grid's.
[assembly: InternalsVisibleTo("Tests.Grids")]
