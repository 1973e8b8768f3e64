/*
 * Builds the edge side of an association view. The view has a header with the edge's display value
 * and a Map Fields button, one bordered row per node linked to the edge with an Unlink button, and
 * a property grid of mapped fields. Type mappings for the edge's schema and table, or its
 * custom-fields table, are loaded in the constructor and passed to merge resolvers that fill the
 * grid. Map Fields opens a mapping dialog and, on OK, swaps in the new mappings and rebuilds every
 * child control. Unlink detaches a node from the edge and from matching node links, then raises
 * NodeUnlinked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared.Properties;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public class LinkableEdgeControl : Control
    {
        /// <summary>
        /// Source of the edge model and the associations; the first association supplies the edge
        /// module's DBSet used to filter mappings.
        /// </summary>
        private AssociationViewModel _AssocationViewModel;
        /// <summary>
        /// Mappings whose receiver is the edge's table or custom-fields table. They are replaced by
        /// the dialog result in PropertyMappingConfiguration_Click and read on every build of the
        /// grid.
        /// </summary>
        private IEnumerable<TypeToTypePropertyMap> _TypeMappings;

        /// <summary>
        /// Reassigned each time the grid is built, so after Rebuild it holds the resolvers behind
        /// the new grid.
        /// </summary>
        public IEnumerable<TypePropertyMergeResolver.PropertyMergeResolver> Resolvers
        {
            get;
            private set;
        }

        public LinkableEdgeControl(AssociationViewModel avm)
        {
            _AssocationViewModel = avm;
            // First() throws if the view model has no associations, and only the first
            // association's edge module is consulted.
            var fNNDBSet = _AssocationViewModel.Associations.First().EdgeModule.DBSet;

            var schema = fNNDBSet.EntityInitializer.Table.Schema;
            var table = fNNDBSet.EntityInitializer.Table.Name;
            var ctable = fNNDBSet.EntityInitializer.CustomFieldsInitializer.Table.Name;

            // Keeps mappings whose receiver schema matches and whose receiver table is either the
            // entity table or its custom-fields table.
            _TypeMappings = NetworkApp.TypeMappingDBContext.TypeMappings
                .Where(map => (map.ReceiverSchema == schema)
                    && (map.ReceiverTable == table || map.ReceiverTable == ctable), null);

            // Building here runs BuildMappedProperties, so Resolvers is already set when
            // construction finishes.
            Controls.Add(BuildEdgeLinkedEntityList(avm));
        }

        private Control BuildEdgeLinkedEntityList(AssociationViewModel avm)
        {
            Label lblNodeModelDv = new Label
            {
                Text = avm.EdgeModel.DisplayValue,
                Font = ModelAssociationForm.LabelFont,
                AutoSize = true,
                Anchor = AnchorStyles.Left,
            };
            Button btnMapFields = new Button
            {
                Text = "Map Fields",
                MinimumSize = new Size(105, 45),
                Anchor = AnchorStyles.Right,
                Font = ModelAssociationForm.LabelFont,
            };


            btnMapFields.Click += PropertyMappingConfiguration_Click;

            var tlPanelEdgeHeader = new FlowLayoutPanel
            {
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                AutoSize = true,
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
                Padding = new Padding(0),
                Margin = new Padding(0),
                Controls =
                {
                    lblNodeModelDv,
                    btnMapFields,
                },
                FlowDirection = FlowDirection.LeftToRight,
            };

            var tlpEdgeEntityList = new TableLayoutPanel
            {
                Dock = DockStyle.Fill
            };

            // Row 0 holds the header and link rows start at 1. With two links, rows 1 and 2 are
            // filled and the grid lands in row 3. With no links, the placeholder takes row 1 and
            // the grid row 2.
            tlpEdgeEntityList.Controls.Add(tlPanelEdgeHeader, 0, 0);
            // Records whether the loop ran at least once, which decides if the No Linked Assets
            // placeholder is shown.
            var linkedNodesExist = false;
            var nodeLinkCount = 1;
            foreach (var nodeLink in avm.EdgeModel.NodeEdgeLinks)
            {
                linkedNodesExist = true;
                var linkedNodeEntry = BuildLinkedEntityEntry(avm.EdgeModel, nodeLink);
                tlpEdgeEntityList.Controls.Add(linkedNodeEntry, 0, nodeLinkCount);
                nodeLinkCount++;
            }

            if (!linkedNodesExist)
            {
                var lblNoLinkedNodes = new Label
                {
                    Text = "No Linked Assets",
                    Font = ModelAssociationForm.LabelFont,
                    AutoSize = true
                };
                tlpEdgeEntityList.Controls.Add(lblNoLinkedNodes, 0, nodeLinkCount);
                nodeLinkCount++;
            }
            var dataGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            dataGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            // The edge's node links are the givers and the edge itself is the receiver, so each
            // mapped field can take its value from one of the linked nodes.
            BuildMappedProperties(dataGrid, avm.EdgeModel.NodeEdgeLinks, avm.EdgeModel, _TypeMappings);
            tlpEdgeEntityList.Controls.Add(dataGrid, 0, nodeLinkCount);

            return tlpEdgeEntityList;
        }

        private void BuildMappedProperties(VisualHint.SmartPropertyGrid.PropertyGrid smp, IEnumerable<IDatabaseEntity> giverEntities, IDatabaseEntity receiverEntity, IEnumerable<TypeToTypePropertyMap> typeMappings)
        {
            Resolvers = TypePropertyMergeResolver.CreateResolvers(giverEntities, receiverEntity, typeMappings);

            var cat = smp.AppendRootCategory(0, "Mapped Fields");

            // Overrides the EditableWithComments style that the caller set on this grid before
            // this call.
            smp.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            foreach (var resolver in Resolvers)
            {
                var lValues = resolver.GiverValues.Select(gv => gv.Value).ToList();

                // Empty is prepended so the drop-down always offers a blank choice, and the
                // selection starts there. With giver values A and B, the list becomes Empty, A, B.
                lValues.Insert(0, LookupValue.Empty);
                resolver.Selection = lValues[0];

                // Binds the grid row to the resolver's Selection property and limits the choices
                // to the values in lValues.
                var parentProp = smp.AppendProperty(cat, -1, resolver.ReceiverDisplayName,
                    resolver, "Selection", "", new PropertyValueDisplayedAsAttribute(false, lValues.ToArray()));

                // An unresolved conflict is painted crimson and left at Empty for the user to
                // choose.
                if (!resolver.IsConflictResolved)
                {
                    parentProp.Property.BackColor = Color.Crimson;
                }
                else
                {
                    // A resolved field with giver values takes the first one. A resolved field
                    // with no giver values has nothing to choose from and is made read-only.
                    if (resolver.GiverValues.Any())
                    {
                        resolver.Selection = resolver.GiverValues.First().Value;
                    }
                    else
                    {
                        parentProp.SetPropertyReadOnly();
                    }
                    parentProp.Property.BackColor = Color.LawnGreen;
                }

                // Recolours the row whenever the resolver reports a change, so resolving a
                // conflict turns a crimson row green.
                resolver.PropertyChanged += (sender, args) =>
                {
                    if (!resolver.IsConflictResolved)
                    {
                        parentProp.Property.BackColor = Color.Crimson;
                    }
                    else
                    {
                        parentProp.Property.BackColor = Color.LawnGreen;
                    }
                };

                // Each giver value is listed beneath its row as a read-only child, labelled with
                // its key and showing the value's description.
                foreach (var giverValue in resolver.GiverValues)
                {
                    var childProp = smp.AppendManagedProperty(parentProp, -1, giverValue.Key, typeof(string), giverValue.Value.Description, "");
                    childProp.SetPropertyReadOnly();
                }
            }
        }

        private void PropertyMappingConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                // Recomputes the constructor's schema and table filter, so the dialog starts from
                // the stored mappings and not from _TypeMappings.
                var fNNDBSet = _AssocationViewModel.Associations.First().EdgeModule.DBSet;
                var giver = _AssocationViewModel.EdgeModel;
                var receiverType = _AssocationViewModel.Associations.First().Config.Association.TypeAssociatedWith;
                var schema = fNNDBSet.EntityInitializer.Table.Schema;
                var table = fNNDBSet.EntityInitializer.Table.Name;
                var ctable = fNNDBSet.EntityInitializer.CustomFieldsInitializer.Table.Name;
                var typeMappings = NetworkApp.TypeMappingDBContext.TypeMappings
                    .Where(map => (map.ReceiverSchema == schema)
                        && (map.ReceiverTable == table || map.ReceiverTable == ctable), null);
                // A temporary instance of the associated type, made with its parameterless
                // constructor, serves as the receiver for the dialog. It is disposed when the
                // dialog closes.
                using (var receiver = (IDatabaseEntity)Activator.CreateInstance(receiverType))
                {
                    using (var mapForm = new TypeToTypePropertyMapForm(receiver, typeMappings, giver))
                    {
                        mapForm.StartPosition = FormStartPosition.CenterParent;
                        if (mapForm.ShowDialog(this) == DialogResult.OK)
                        {
                            // Only an OK result replaces the mappings and rebuilds. Any other
                            // result keeps the current grid and its selections.
                            _TypeMappings = mapForm.TypePropertyMaps;
                            Rebuild();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures such as a missing association or a failed instance creation are shown
                // to the user instead of escaping the click handler.
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// UnlinkEntity does not rebuild this control, so the unlinked row stays visible until
        /// something calls Rebuild.
        /// </summary>
        public event EventHandler<NodeLinkedEventArgs> NodeUnlinked;

        protected virtual void OnNodeUnlinked(INodeEdgeLink nodeEdgeLink)
        {
            NodeUnlinked?.Invoke(this, new NodeLinkedEventArgs(nodeEdgeLink));
        }

        private void UnlinkEntity(ILinkableEdge edgeModel, IDatabaseEntity entity)
        {
            var link = (INodeEdgeLink)entity;
            // -1 is written both to the clicked link and to every node link with the same ID in
            // each association's node model, so all copies agree before the edge drops it.
            link.EdgeID = -1;
            foreach (var avm in _AssocationViewModel.Associations)
            {
                foreach (var nodeLink in avm.NodeModel.NodeEdgeLinks)
                {
                    if (nodeLink.ID == link.ID)
                    {
                        nodeLink.EdgeID = -1;
                    }
                }
            }
            // Removal from the edge follows the resets and the event fires last, so handlers see
            // the updated state.
            edgeModel.RemoveNodeLink(link);
            OnNodeUnlinked(link);
        }

        /// <summary>
        /// Builds one bordered row with the entity's display value on the left and an Unlink button
        /// on the right; the click handler captures edgeModel and entity.
        /// </summary>
        private Control BuildLinkedEntityEntry(ILinkableEdge edgeModel, IDatabaseEntity entity)
        {
            var btnUnlink = new Button
            {
                Text = "Unlink",
                Image = Resources.cancel,
                TextImageRelation = TextImageRelation.TextBeforeImage,
                Anchor = AnchorStyles.Right,
                AutoSize = true,
                Padding = new Padding(1),
                Margin = new Padding(1)
            };

            btnUnlink.Click += (sender, args) =>
            {
                try
                {
                    UnlinkEntity(edgeModel, entity);
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            };

            Label lblEntityDV = new Label
            {
                Text = entity.DisplayValue,
                Font = ModelAssociationForm.LabelFont,
                AutoSize = true,
                Anchor = AnchorStyles.Left
            };

            var tlpEntityLink = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.RightToLeft,
                Controls = { btnUnlink },
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Anchor = AnchorStyles.Right,
                AutoSize = true,
                Padding = new Padding(0),
                Margin = new Padding(0)
            };

            var tlpEntityHeader = new TableLayoutPanel
            {
                Controls =
                {
                    {lblEntityDV, 0, 0},
                    {tlpEntityLink, 1, 0},
                },
                Padding = new Padding(0),
                Margin = new Padding(0),
                Dock = DockStyle.Top,
                BorderStyle = BorderStyle.Fixed3D,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                AutoSize = true,
            };

            return tlpEntityHeader;
        }

        public void Rebuild()
        {
            // Discards all child controls, including the grid, and rebuilds from the stored view
            // model and the current _TypeMappings, which also replaces Resolvers.
            this.Controls.Clear();
            this.Controls.Add(BuildEdgeLinkedEntityList(_AssocationViewModel));
        }
    }
}
