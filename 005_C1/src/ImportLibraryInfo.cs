/*
 * Holds two constant strings, a services name and a description, hidden from designer browsing.
 */
using System.ComponentModel;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
internal static class ImportLibraryInfo
{
    public const string ImportServicesName = "C1.Win.ImportServices";
    public const string Description = "Import Library for .NET";
}
