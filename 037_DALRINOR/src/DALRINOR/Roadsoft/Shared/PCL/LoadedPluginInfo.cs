/*
 * An immutable pair of a module and whether any plugin for it is loaded. It is compared by value,
 * so lists of these can be searched and checked with == and Equals.
 */
#region Using Directives

using DALRINOR.Common.DB.PCL;
using JetBrains.Annotations;

#endregion

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [PublicAPI]
    public class LoadedPluginInfo
    {
        /// <summary>
        /// Copies the fields of Empty, which gives Unspecified and false.
        /// </summary>
        public LoadedPluginInfo() : this(Empty._Module, Empty._HasPlugin)
        {
        }

        public LoadedPluginInfo(RoadsoftModuleType module, bool hasPlugin)
        {
            _Module = module;
            _HasPlugin = hasPlugin;
        }
        private RoadsoftModuleType _Module;
        private bool _HasPlugin;
        /// <summary>
        /// A shared default instance. It is built through the two-argument constructor, so it does
        /// not depend on itself.
        /// </summary>
        public static readonly LoadedPluginInfo Empty = new LoadedPluginInfo(RoadsoftModuleType.Unspecified, false);

        #region Instance Properties

        public bool HasPlugin { get { return _HasPlugin; } }
        public RoadsoftModuleType Module { get { return _Module; } }

        #endregion


        #region Equality Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as LoadedPluginInfo);
        }

        public bool Equals(LoadedPluginInfo other)
        {
            // Both fields must match. A null argument, or an object the object overload's as cast
            // turns into null, gives false.
            return ((object)other != null) &&
                   (_Module.Equals(other._Module) &&
                    _HasPlugin.Equals(other._HasPlugin));
        }

        public static bool operator ==(LoadedPluginInfo lhs, LoadedPluginInfo rhs)
        {
            // Two nulls are equal, and a null left side is unequal to any instance; otherwise
            // Equals decides.
            if ((object)lhs == null)
            {
                return ((object)rhs == null);
            }
            return lhs.Equals(rhs);
        }

        public static bool operator !=(LoadedPluginInfo lhs, LoadedPluginInfo rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        public override string ToString()
        {
            // Example: a module with HasPlugin false gives "<module text> : No plugin loaded."
            return string.Format("{0} : {1} plugin loaded.",
                                 _Module.ToString(),
                                 _HasPlugin ? "At least one" : "No");
        }
    }
}
