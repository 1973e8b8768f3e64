/*
 * What a module hands the mini map: FW segment UIDs, the current UID, features overall and per PR
 * number, actions, a rebuild-all flag, and a selection-flag event.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IModuleMiniMapInfo
    {
        event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;

        List<int> MiniMapFWSegUIDs { get; }
        int MiniMapCurrentUID { get; }
        void UpdateCurrentFeature(int featureID);
        bool MiniMapRebuildAll { get; set; }
        DataTable MiniMapFeatures { get; }

        MiniMapAction[] MiniMapActions { get; }

        DataTable MiniMapGetFeaturesforPRNo(int prno);
    }
}
