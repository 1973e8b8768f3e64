using System.Runtime.CompilerServices;

// The list controls (C1.Win.CybeLor) print and serialize through this assembly's document model and
// shared helpers instead of holding their own internal copies of them.
[assembly: InternalsVisibleTo("C1.Win.CybeLor")]
[assembly: InternalsVisibleTo("Tests.Grids")]
