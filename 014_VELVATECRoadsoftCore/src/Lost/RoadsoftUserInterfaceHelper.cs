using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using Extent = VELVATEC.Tatuk.Extent;

namespace VELVATEC.Roadsoft.Core.Forms
{
    /// <summary>
    /// The map's user-interface helper for the entity-mirroring models: the WinForms dialogs of
    /// UserInterfaceHelper, plus the Roadsoft requests, which go to the map's view manager: assets are
    /// picked on a copy of the map's current view (RelateAssetsControl), locations are edited by the
    /// loaded module of the asset's layer.
    /// </summary>
    public class RoadsoftUserInterfaceHelper : UserInterfaceHelper, RoadsoftUIHelper.IRoadsoftUIHelper
    {
        private readonly Func<ViewManager> _ViewManager;

        public RoadsoftUserInterfaceHelper(Func<ViewManager> viewManager)
        {
            _ViewManager = viewManager;
        }

        /// <summary>Runs the action on the thread of the map's main form (at once when there is none yet).</summary>
        public void RunOnUIThread(Action action)
        {
            var form = _ViewManager()?.HostingForm;
            if (form == null || form.IsDisposed)
                action();
            else
                form.DoOnUIThread(() => action());
        }

        /// <summary>
        /// Lets the user pick one asset of the module's layers on the map; null when the pick is cancelled.
        /// </summary>
        public Task<MapSelectionData> EditRelatedAsset(RoadsoftModuleType relateToModuleType)
        {
            // The module's layers: those its layer types name, its own layer, and those of its loaded modules.
            var moduleLayerIDs = new HashSet<int>(EntityMirrorRoadsoftModuleManager.LoadedModules
                .Where(loaded => loaded.ImplementsModule()?.ID == relateToModuleType.ID).Select(loaded => loaded.RSLayerType.ID)) { relateToModuleType.LayerID };
            MapSelectionData picked = null;
            PickAssets(layer => layer.RSLayerType.ModuleID == relateToModuleType.ID || moduleLayerIDs.Contains(layer.RSLayerType.ID), 1,
                Enumerable.Empty<MapSelectionData>(), null, selections => picked = selections.FirstOrDefault());
            return Task.FromResult(picked);
        }

        /// <summary>
        /// Lets the user choose on the map the assets of the layer that the entity is associated with; on OK the
        /// associations are made to match the choice and saved.
        /// </summary>
        public Task<DALRINOR.Entity.View.Core.DialogResult> EditRelateableAssets<TAssociation>(IMultipleMapAssociationViewModel<TAssociation> vm, RoadsoftLayerType selectFromLayerType) where TAssociation : AssociatedAsset, new()
        {
            var existing = vm.Associations.Select(association => new MapSelectionData
            {
                LayerType = selectFromLayerType,
                AssetID = association.AssetID,
                DisplayString = vm.Retrieve(association.AssetID)?.ToString()
            }).ToList();
            bool saved = PickAssets(layer => layer.RSLayerType == selectFromLayerType, int.MaxValue, existing, vm, selections =>
            {
                var chosen = selections.Select(selection => selection.AssetID).ToList();
                foreach (TAssociation association in vm.Associations.Where(a => !chosen.Contains(a.AssetID)).ToList())
                    vm.Associations.Remove(association);
                foreach (int assetID in chosen.Where(id => vm.Associations.All(a => a.AssetID != id)))
                    vm.Associations.Add(new TAssociation { AssetID = assetID, AssociationID = vm.Entity.ID });
                vm.Save();
            });
            return Task.FromResult(saved ? DALRINOR.Entity.View.Core.DialogResult.OK : DALRINOR.Entity.View.Core.DialogResult.Cancel);
        }

        /// <summary>
        /// Shows the map's current view in a dialog where up to count assets of the relateable layers are picked,
        /// starting from existing; on OK accept gets the picks. Whether OK was given.
        /// </summary>
        private bool PickAssets(Func<RSMapLayer, bool> relateable, int count, IEnumerable<MapSelectionData> existing, IRelateAssetsViewModel vm,
            Action<IEnumerable<MapSelectionData>> accept)
        {
            ViewManager viewManager = _ViewManager();
            RSMapLayerBindingList visibleLayers = viewManager.CurrentView.MapLayers;
            var relateableLayers = new RSMapLayerBindingList(visibleLayers.Where(relateable));
            if (relateableLayers.Count == 0)
                throw new InvalidOperationException("No layer of the map's current view holds the assets to choose from.");

            bool accepted = false;
            RunOnUIThread(() =>
            {
                using (var form = new Form())
                {
                    var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
                    var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                    var constraints = new RelateAssetsControl.RelateConstraints(RelateAssetsControl.RelatedShapeConstraint.None, count,
                        relateableLayers, visibleLayers, relateableLayers[0], (Extent)viewManager.Viewer.VisibleExtent);
                    var control = new RelateAssetsControl(constraints, okButton, cancelButton, vm) { Dock = DockStyle.Fill };
                    control.InitializeExistingAssociations(existing);
                    form.Text = count == 1 ? "Choose the Related Asset" : "Choose the Associated Assets";
                    form.ClientSize = new System.Drawing.Size(1000, 700);
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.AcceptButton = okButton;
                    form.CancelButton = cancelButton;
                    form.Controls.Add(control);
                    form.Shown += (s, e) => control.FormShown();
                    if (form.ShowDialog(viewManager.HostingForm) == DialogResult.OK)
                    {
                        accept(control.Selections.ToList());
                        accepted = true;
                    }
                }
            });
            return accepted;
        }

        /// <summary>
        /// Shows the assets offered for submission (those the view model marks are chosen at first); the chosen
        /// ones are converted and sent to the destination in one call, and its answer is shown.
        /// </summary>
        public void AssetSubmission<TAssetModel, TServiceModel>(RoadsoftLayerType layerType, IAssetSubmissionVM<TAssetModel> submissionVM, IAssetClient<TServiceModel> assetClient, Func<TAssetModel, TServiceModel> assetToServiceModelConversion) where TAssetModel : class, IAssetModel
        {
            RunOnUIThread(() =>
            {
                using (var form = new Form())
                {
                    List<TAssetModel> assets = submissionVM.DataSource.ToList();
                    var grid = new DataGridView
                    {
                        Name = "_AssetsGrid",
                        Dock = DockStyle.Fill,
                        AllowUserToAddRows = false,
                        AllowUserToDeleteRows = false,
                        RowHeadersVisible = false
                    };
                    grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Submit", Width = 60 });
                    List<PropertyInfo> columns = submissionVM.Columns.ToList();
                    foreach (PropertyInfo column in columns)
                        grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = column.Name, ReadOnly = true });
                    foreach (TAssetModel asset in assets)
                        grid.Rows.Add(new object[] { submissionVM.IsRowSelectedByDefault(asset) }.Concat(columns.Select(c => c.GetValue(asset))).ToArray());

                    var note = new Label
                    {
                        Dock = DockStyle.Top,
                        AutoSize = true,
                        Padding = new Padding(6),
                        Text = "Send the checked " + layerType + " assets to " + submissionVM.SubmissionDestinationName + " (" + submissionVM.SubmissionURL + ")."
                            + (string.IsNullOrEmpty(submissionVM.ConfirmNote) ? "" : Environment.NewLine + submissionVM.ConfirmNote)
                    };
                    var submitButton = new Button { Name = "_SubmitButton", Text = "Submit" };
                    var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                    submitButton.Click += (s, e) =>
                    {
                        try
                        {
                            TServiceModel[] chosen = grid.Rows.Cast<DataGridViewRow>().Where(row => (bool)row.Cells[0].Value)
                                .Select(row => assetToServiceModelConversion(assets[row.Index])).ToArray();
                            if (chosen.Length == 0)
                            {
                                MessageBox.Show(form, "Please check the assets to submit.", submissionVM.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            string answer = assetClient.SendServiceModels(chosen);
                            MessageBox.Show(form, answer, submissionVM.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            form.DialogResult = DialogResult.OK;
                        }
                        catch (Exception ex)
                        {
                            DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, form);
                        }
                    };
                    var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                    buttons.Controls.Add(cancelButton);
                    buttons.Controls.Add(submitButton);

                    form.Text = submissionVM.Title;
                    form.ClientSize = new System.Drawing.Size(800, 500);
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.CancelButton = cancelButton;
                    form.Controls.Add(grid);
                    form.Controls.Add(note);
                    form.Controls.Add(buttons);
                    form.ShowDialog(_ViewManager()?.HostingForm);
                }
            });
        }

        public void EditPointLocation(PointReference pointReference)
        {
            EditLocation(pointReference);
        }

        public void EditPolygonLocation(PolygonReference polygonReference)
        {
            EditLocation(polygonReference);
        }

        public void EditLineLocation(LineSingleLinkReference lineReference)
        {
            EditLocation(lineReference);
        }

        /// <summary>The location of the reference's asset is edited on the map by the loaded module of its layer.</summary>
        private void EditLocation(LinearReference reference)
        {
            EntityMirrorRoadsoftModuleManager module = EntityMirrorRoadsoftModuleManager.LoadedModules
                .FirstOrDefault(loaded => loaded.RSLayerType.ID == reference.LayerTypeID);
            if (module == null)
                throw new InvalidOperationException("The module of layer " + reference.LayerTypeID + " is not loaded: the location can't be edited.");
            RunOnUIThread(() => module.EditAssetLocation(reference.AssetID));
        }
    }
}
