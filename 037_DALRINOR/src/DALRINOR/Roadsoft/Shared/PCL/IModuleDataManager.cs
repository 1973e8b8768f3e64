/*
 * A module's selection state: whether several selections are allowed and whether any exists, the
 * current feature id with its change event, and feature ids for UIDs.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IModuleDataManager
    {
        event EventHandler CurrentFeatureIDChanged;

        RoadsoftModuleType ModuleType { get; }
        bool AllowManySelections { get; }
        bool HasSelection();
        int CurrentFeatureID { get; }
        DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs);
    }
}
