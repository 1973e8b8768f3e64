// WinForms and GDI+ under Mono are not safe to use from several test threads at once, and the models' data access is
// reached through statics (SharedDAL.OM, the modules' App) that each test sets: the tests of an area run one after
// another (Grids says so in its own file).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
