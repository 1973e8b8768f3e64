/*
 * Carries the hierarchy group that an expand-group event concerns, stored at construction and
 * exposed read-only through Group.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// EventArgs for OnExpandGroup event.
    /// </summary>
    public class DRAROVEL_HierarchyGroupEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor; Group has no setter.
        /// </summary>
        internal IGIS_HierarchyGroup group;
        #pragma warning disable 1591

        public DRAROVEL_HierarchyGroupEventArgs( IGIS_HierarchyGroup _group )
        {
            group = _group;
        }

        public IGIS_HierarchyGroup Group
        {
            get{
                return group;
            }
        }

        #pragma warning restore 1591
    }
}
