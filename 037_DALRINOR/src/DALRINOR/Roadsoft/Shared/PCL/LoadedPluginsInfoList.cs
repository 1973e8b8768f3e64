/*
 * A bindable list of per-module plugin flags that answers, by module or by layer, whether a plugin
 * is loaded. A module with no entry reads as not loaded.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using JetBrains.Annotations;

#endregion

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [PublicAPI]
    public class LoadedPluginsInfoList : BindingList<LoadedPluginInfo>
    {
        public LoadedPluginsInfoList()
        {
            Initialize();
        }

        public LoadedPluginsInfoList(IList<LoadedPluginInfo> items)
            : base(items)
        {
            Initialize();
        }

        public bool this[RoadsoftModuleType module]
        {
            get
            {
                // The first entry with an equal module wins, so a duplicate later in the list is
                // never read.
                var info = this.FirstOrDefault(item => item.Module.Equals(module));
                return info != null && (info.HasPlugin);
            }
        }

        public bool this[RoadsoftLayerType layer]
        {
            get
            {
                // Needs SharedRoadsoftUtils.SharedUtils to be set first. A layer with no module
                // gives false.
                var module = SharedRoadsoftUtils.SharedUtils.GetModuleForLayer(layer);
                if (module == null)
                    return false;
                return this[module];
            }
        }

        public bool Exists(RoadsoftModuleType module)
        {
            return this[module];
        }

        public bool Exists(RoadsoftLayerType layer)
        {
            return this[layer];
        }

        private void Initialize()
        {
            // Tells binding consumers that the list cannot be edited, added to or removed from,
            // while list-change events stay on.
            AllowEdit = false;
            AllowNew = false;
            AllowRemove = false;
            RaiseListChangedEvents = true;
        }
    }
}
