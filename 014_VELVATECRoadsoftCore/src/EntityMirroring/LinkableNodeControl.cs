/*
 * Builds the node side of an association view. The view has a header with the node module's 48x48
 * image and an Add button, one bordered row per node link of the node model with Link and Edit
 * buttons, and an editable property grid of the node model. Link sets the link's EdgeID to the
 * edge's ID, adds the link to the edge and raises NodeLinked. Add creates a new node and opens it
 * for editing; if the user answers Yes, it adds the node, saves the model and rebuilds the list.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared.Properties;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public class LinkableNodeControl : Control
    {
        /// <summary>
        /// Assigned after the list is built in the constructor. Only the Add button's handler reads
        /// it, and that handler cannot run before construction ends.
        /// </summary>
        private LinkableNodeViewModel _NodeViewModel;
        private AssociationViewModel _AssociationViewModel;

        public LinkableNodeControl(AssociationViewModel avm, LinkableNodeViewModel nodeViewModel)
        {
            _AssociationViewModel = avm;
            this.Controls.Add(BuildNodeEntityList(avm, nodeViewModel));
            _NodeViewModel = nodeViewModel;
        }

        /// <summary>
        /// EdgeID is set before the link is added to the edge, and the event fires last. This
        /// control is not rebuilt, so the entry and its Link button stay on screen.
        /// </summary>
        private void LinkEntity(ILinkableEdge edgeModel, IDatabaseEntity entity)
        {
            // The cast throws InvalidCastException if the entity is not an INodeEdgeLink, and the
            // button handler shows that error to the user.
            var link = (INodeEdgeLink)entity;
            link.EdgeID = edgeModel.ID;
            edgeModel.AddNodeLink(link);
            OnNodeLinked(link);
        }

        private Control BuildLinkableEntityEntry(ILinkableEdge edgeModel, IDatabaseEntity entity)
        {
            var btnLink = new Button
            {
                Text = "Link",
                Anchor = AnchorStyles.Right,
                AutoSize = true,
                Padding = new Padding(1),
                Margin = new Padding(1)
            };


            btnLink.Click += (sender, args) =>
            {
                try
                {
                    LinkEntity(edgeModel, entity);
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            };

            var btnEdit = new Button
            {
                Text = "Edit",
                Anchor = AnchorStyles.Right,
                AutoSize = true,
                Padding = new Padding(0),
                Margin = new Padding(0),
            };

            // This row is not rebuilt after editing, so a changed display value appears only after
            // the list is rebuilt.
            btnEdit.Click += (sender, args) =>
            {
                try
                {
                    entity.Edit();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            };
            // A RightToLeft flow puts Link at the far right with Edit to its left.
            var tlpEntityLink = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.RightToLeft,
                Controls =
                {
                    btnLink,
                    btnEdit
                },
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Anchor = AnchorStyles.Right,
                AutoSize = true,
                Padding = new Padding(0),
                Margin = new Padding(0)
            };

            var lblEntityDV = new Label
            {
                Text = entity.DisplayValue,
                Font = ModelAssociationForm.LabelFont,
                AutoSize = true,
                Anchor = AnchorStyles.Left,
                Padding = new Padding(1),
                Margin = new Padding(1)
            };

            var tlpEntityHeader = new TableLayoutPanel
            {
                Controls =
                {
                    {lblEntityDV, 0, 0},
                    {tlpEntityLink, 1, 0},
                },
                Dock = DockStyle.Top,
                BorderStyle = BorderStyle.Fixed3D,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                AutoSize = true,
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
            };

            return tlpEntityHeader;
        }

        private Control BuildNodeEntityList(AssociationViewModel avm, LinkableNodeViewModel nodeViewModel)
        {
            // The header image comes from the node module's shape-layer image provider at the
            // 48x48 module size.
            var img = nodeViewModel.NodeModule.DBSet.ShapeLayer.ImageProvider.GetImage(new ImageTagStack(ImageTag.Tags.Size48x48, ImageTag.Tags.Module));
            var pbImage = new Label
            {
                Image = img,
                ImageAlign = ContentAlignment.MiddleLeft
                ,
                MinimumSize = new Size(48, 48)
            };
            // The button text names the type of the foreign initializer in the last step of the
            // configured relationship.
            var btnAddNode = new Button
            {
                Text = "Add " + nodeViewModel.Config.Relationship.Last.Value.ForeignInitializer.Type.DisplayName(),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right,
                Padding = new Padding(0),
                Margin = new Padding(0),
                Font = ModelAssociationForm.LabelFont
            };
            btnAddNode.Click += AddPipeInformation_Click;

            // The image column sizes to its content and the button column is set to 0 percent; the
            // button's top, bottom and right anchors stretch it to the row height.
            var tlpHeader = new TableLayoutPanel
            {
                Controls =
                {
                    { pbImage, 0, 0 },
                    { btnAddNode, 1, 0},
                },
                Padding = new Padding(0),
                Margin = new Padding(0),
                RowStyles =
                {
                    new RowStyle(SizeType.Percent, 100F),
                },
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.AutoSize),
                    new ColumnStyle(SizeType.Percent, 0F),
                },
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                AutoSize = true,
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
            };

            var tlpNodeEntityList = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(0),
                Margin = new Padding(0)
            };

            // Children are added without cell positions, so the panel places the header, the
            // entries and the grid in the next free cells, in that order.
            tlpNodeEntityList.Controls.Add(tlpHeader);

            // Each node link of the node model gets an entry whose Link button targets the
            // association's edge model.
            foreach (var linkedEntity in nodeViewModel.NodeModel.NodeEdgeLinks)
            {
                var linkableEntityEntry = BuildLinkableEntityEntry(avm.EdgeModel, linkedEntity);
                tlpNodeEntityList.Controls.Add(linkableEntityEntry);
            }

            var dg = new VisualHint.SmartPropertyGrid.PropertyGrid();
            dg.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            // The grid layout is derived from the node model's runtime type and bound to the model
            // instance, then fully expanded.
            var prl = nodeViewModel.NodeModel.GetType().BuildModelForView();
            dg.BuildFromModel(prl, nodeViewModel.NodeModel, true);
            dg.ExpandAllProperties(dg.FirstProperty, false);
            tlpNodeEntityList.Controls.Add(dg);

            return tlpNodeEntityList;
        }

        /// <summary>
        /// Declared async void so it can await the edit dialog; the try block catches failures both
        /// before and after the await.
        /// </summary>
        private async void AddPipeInformation_Click(object sender, EventArgs e)
        {
            try
            {
                var model = _NodeViewModel.NodeModel;
                // The new node is added to the model and saved only when the edit dialog returns
                // Yes; otherwise it is not added.
                var newNodeLink = model.CreateNode();

                if ((await newNodeLink.NewEdit()) == DALRINOR.Entity.View.Core.DialogResult.Yes)
                {
                    model.AddNode(newNodeLink);
                    model.Save();
                    // Rebuilding from the stored view models shows the new node link as another
                    // entry.
                    this.Controls.Clear();
                    this.Controls.Add(BuildNodeEntityList(_AssociationViewModel, _NodeViewModel));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Raised by LinkEntity after the link has been attached to the edge, and carries that
        /// link.
        /// </summary>
        public event EventHandler<NodeLinkedEventArgs> NodeLinked;

        protected virtual void OnNodeLinked(INodeEdgeLink nodeEdgeLink)
        {
            NodeLinked?.Invoke(this, new NodeLinkedEventArgs(nodeEdgeLink));
        }
    }
}
