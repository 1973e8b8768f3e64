/*
 * Stores a project's layer list and layer hierarchy in an XML configuration through FXmlFile.
 * Reads address layers by a one-based index and make the matching layer current before reading its
 * attributes. BuildProject and WriteHierarchyGroups rebuild the stored layers and groups from a
 * viewer, recursing depth-first into sub layers and subgroups. Both set FMustSave to mark the
 * configuration as changed. MetaClass supplies a shared factory that creates instances for a layer
 * and path.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_ConfigProjectXml : DRAROVEL_ConfigXml
    {
        protected internal override int fget_PrjLayersCount()
        {
            int res;

            res = FXmlFile.GetLayersCount();

            return res;
        }

        protected internal override string fget_PrjLayerName(int _index
        )
        {
            string res;

            // Layer indexes passed in are one-based, while FXmlFile positions are zero-based, so index
            // 1 selects the first stored layer.
            FXmlFile.SetLayer(_index - 1);
            res = __Global.ParamString(FXmlFile.ReadAttribute("Name", ""), "");

            return res;
        }

        protected internal override string fget_PrjLayerPath(int _index
        )
        {
            string res;

            FXmlFile.SetLayer(_index - 1);
            res = __Global.ParamString(FXmlFile.ReadAttribute("Path", ""), "");

            return res;
        }

        protected internal override string fget_PrjLayerConfig(int _index
        )
        {
            string res;

            FXmlFile.SetLayer(_index - 1);
            // When the layer has no Config value, the layer's own path is returned in its place.
            res = FXmlFile.ReadString("Config", this.get_PrjLayerPath(_index));

            return res;
        }

        protected internal override bool fget_IsProject
        (
        )
        {
            bool res;

            // Always true for this class.
            res = true;

            return res;
        }

        internal void writeSubLayers(
           DRAROVEL_Layer _layer
        )
        {
            DRAROVEL_Layer l;  // sub layer

            if (_layer.SubLayers != null)
                foreach (DRAROVEL_Layer item in _layer.SubLayers)
                {
                    l = (item as DRAROVEL_Layer);
                    // Sub layers store their plain Path, while top-level layers in BuildProject
                    // store PathWithDriver; both are made relative first.
                    FXmlFile.AddSubLayer(
                       __Global.ConstructParamString(l.Name),
                       __Global.ConstructParamString(
                          RelativePath(l.Path)
                       )
                    );
                    // The new sub layer is made current before the recursive call writes its own
                    // sub layers.
                    FXmlFile.SetSubLayer(l.Name);
                    writeSubLayers(l);
                };
        }

        public override void BuildProject(
           IGIS_Viewer _viewer
        )
        {
            // The section is reset before the Viewer, Layers and Hierarchy sections are added.
            Section = "";
            FXmlFile.AddSection("Viewer");
            FXmlFile.AddSection("Layers");
            FXmlFile.AddSection("Hierarchy");

            // Existing layers are cleared first, so a rebuild replaces the stored list rather than
            // adding to it.
            FXmlFile.ClearLayers();

            DRAROVEL_Layer l;
            for (int i = 0; i <= _viewer.Items.Count - 1; i++)
            {
                // Every viewer item must be a DRAROVEL_Layer, or the as-cast gives null and the
                // next line throws. Non-persistent layers are left out together with their sub
                // layers.
                l = (_viewer.Items[i] as DRAROVEL_Layer);
                if (!l.IsPersistent)
                    continue;

                FXmlFile.AddLayer(
                   __Global.ConstructParamString(l.Name),
                   __Global.ConstructParamString(
                      RelativePath(l.PathWithDriver)
                   )
                );

                writeSubLayers(l);

            }

            FMustSave = true;
        }

        internal void writeHierarchyGroup(
           IXMLNode _parent,
           IGIS_HierarchyGroup _item
        )
        {
            int i;
            IXMLNode n;

            // The group node is created under _parent, or at top level when _parent is null, and
            // is passed on as the parent of its subgroups.
            n = FXmlFile.AddGroup(
               _parent,
               _item
            );

            // A group's layers are written by name right after the group itself, before any of its
            // subgroups.
            if (_item.LayersCount > 0)
                for (i = 0; i <= _item.LayersCount - 1; i++)
                    FXmlFile.AddGroupLayer((_item.get_Layers(i) as DRAROVEL_Layer).Name);

            for (i = 0; i <= _item.GroupsCount - 1; i++)
                writeHierarchyGroup(n, _item[i]);
        }

        public override void WriteHierarchyGroups(
           IGIS_Viewer _viewer
        )
        {
            // Stored groups are cleared first so the rewrite replaces them, and top-level groups
            // get a null parent.
            FXmlFile.ClearGroups();
            for (int i = 0; i <= _viewer.Hierarchy.GroupsCount - 1; i++)
                writeHierarchyGroup(
                   null,
                   _viewer.Hierarchy[i]
                );

            FMustSave = true;
        }

        public override object ReadHierarchyGroups()
        {
            object res;

            // Positions FXmlFile on the hierarchy and returns that node for the caller to walk.
            FXmlFile.SetHierarchy();
            res = FXmlFile.ActiveNode;

            return res;
        }

        public override DRAROVEL_Config.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public class MetaClass : DRAROVEL_ConfigXml.MetaClass
        {
            /// <summary>
            /// A single shared instance; the protected constructor leaves creating others to
            /// derived classes.
            /// </summary>
            public static readonly DRAROVEL_ConfigProjectXml.MetaClass Instance =
                                                  new DRAROVEL_ConfigProjectXml.MetaClass();

            protected internal MetaClass()
            {
            }

            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_ConfigProjectXml);
            }

            /// <summary>
            /// Creates a configuration for the given layer and path, passing both to the
            /// constructor.
            /// </summary>
            public override object @new(
                  object _layer,
                  string _path
            )
            {
                return new DRAROVEL_ConfigProjectXml(
                    _layer,
                    _path
                    );
            }
        }

        public DRAROVEL_ConfigProjectXml(
            object _layer,
            String _path
        )
        : base(_layer, _path)
        {
        }
    }
}
