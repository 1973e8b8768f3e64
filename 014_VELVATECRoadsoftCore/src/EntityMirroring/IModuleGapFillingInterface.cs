/*
 * Gives a module's current selection and its UID, and features looked up by PR number.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using System.Data;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public interface IModuleGapFillingInterface<T>
    {
        DataTable GetFeaturesForPRNo( int prno );

        T CurrentModuleSelection { get; }

        int CurrentModuleSelectionUID { get; }
    }
}
