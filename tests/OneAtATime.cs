// WinForms and GDI+ under Mono are not safe to use from several test threads at once: the tests of an area run one
// after another (Grids and SharedModels say so in their own files).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
