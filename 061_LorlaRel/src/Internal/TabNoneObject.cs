/*
 * Record type whose Write emits no bytes at all. Its nested MetaClass keeps one shared Instance,
 * built in the static constructor; GetMetaClass returns it, and it reports TabNoneObject as the
 * actual type and makes new records through @new().
 */
using System;

namespace Internal
{
    internal class TabNoneObject : MapObjectRecord
    {
        /// <summary>
        /// Not even the header that TabMultiPointObject writes first is written here.
        /// </summary>
        public override void Write(Tb5 writer)
        {
        }

        public override MapObjectRecord.MetaClass GetMetaClass()
        {
            return TabNoneObject.MetaClass.Instance;
        }

        public TabNoneObject()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }

        public new class MetaClass : MapObjectRecord.MetaClass
        {
            public static readonly TabNoneObject.MetaClass Instance;

            protected internal MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                cc6.VTki();
            }

            static MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                cc6.VTki();
                // Set only once, so every GetMetaClass call returns this same object.
                Instance = new TabNoneObject.MetaClass();
            }

            public override Type ActualType()
            {
                return typeof(TabNoneObject);
            }

            /// <summary>
            /// Each call gives a fresh record, while the MetaClass itself stays shared.
            /// </summary>
            public override object @new()
            {
                return new TabNoneObject();
            }
        }
    }
}
