/*
 * Submission screen contract: rows of T, columns as reflected properties, the destination name and
 * URL, a confirm note, and a per-row test for default selection.
 */
using System.Collections.Generic;
using System.Reflection;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IAssetSubmissionVM<T> where T : IAssetModel
    {
        string Title { get; }
        IEnumerable<T> DataSource { get; }
        IEnumerable<PropertyInfo> Columns { get; }
        string SubmissionDestinationName { get; }
        string SubmissionURL { get; }
        string ConfirmNote { get; }
        bool IsRowSelectedByDefault(T asset);
    }
}
