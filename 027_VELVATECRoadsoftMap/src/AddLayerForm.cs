/*
 * Lets the user add map layers to the current view: built-in layers listed from the database, an
 * external file chosen on disk, or a photolog slave module supplied by a plugin. Static helpers
 * also let other code add external files without showing the form. That path runs
 * AddExternalLayers into the AddExternalLayer overloads, which load the file, give it a unique
 * display name, check CanOpen and then run LoadLayer inside a database transaction, where
 * IsBuiltInLayer may steer the user to the matching built-in layer instead. On the form, Form_Load
 * fills the list boxes and _OKButton_Click dispatches on the selected tab. ToggleFormControls and
 * _IsBizzy together block closing while an OK action runs, and the viewer is locked around batch
 * additions and unlocked and updated afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL.BindingLists;

using Microsoft.SqlServer.MessageBox;

using DALRINOR.Roadsoft.Shared.PCL;

using LorlaRel.RENNORIX;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map.Forms;
using VELVATEC.Roadsoft.Map.Properties;
using VELVATEC.Roadsoft.Map.Translation;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Map
{
    public class AddLayerForm : RSLDCBaseForm
    {
        /// <summary>
        /// Process-wide flag shared by every call to AddExternalLayers. Once the user ticks the
        /// check box in a failure message, later VELVATECTatukException failures are skipped
        /// silently for the rest of the process.
        /// </summary>
        private static bool _StopShowingBadLayerMessages;

        /// <summary>
        /// Adds each path as an external layer in the current view. A file that fails with
        /// VELVATECTatukException is reported (unless suppressed) and skipped, so one bad file
        /// never stops the rest of the batch.
        /// </summary>
        internal static void AddExternalLayers(IEnumerable<string> layersToAdd, ViewManager viewManager)
        {
            // True only when this call took the lock itself, so the finally block unlocks only a
            // lock it owns. A viewer the caller had already locked stays locked and is not updated
            // here.
            bool alreadyLocked = false;

            try
            {
                if (!viewManager.Viewer.IsLocked)
                {
                    viewManager.Viewer.Lock();
                    alreadyLocked = true;
                }

                foreach (string exLayerPath in layersToAdd)
                {
                    try
                    {
                        AddExternalLayer(exLayerPath, viewManager);
                    }
                    catch (VELVATECTatukException exception)
                    {
                        if (!_StopShowingBadLayerMessages)
                        {
                            ExceptionMessageBox box = new ExceptionMessageBox(exception);
                            box.Caption = VELVATEC.Roadsoft.Map.Translation.Localization.FailedToLoadExternal;
                            box.ShowToolBar = true;
                            box.ShowCheckBox = true;
                            box.CheckBoxText = VELVATEC.Roadsoft.Map.Translation.Localization.DontShowMessageAgain;
                            box.Show(viewManager.HostingForm);

                            // The check box state is read back after Show returns, so ticking it
                            // suppresses the messages for the rest of this batch and for any later
                            // batch.
                            _StopShowingBadLayerMessages = box.IsCheckBoxChecked;
                        }

                        continue;
                    }
                }
            }
            finally
            {
                if (alreadyLocked)
                {
                    viewManager.Viewer.Unlock();
                    // Refreshing the active layer after unlocking makes the new layers appear.
                    // This also runs when an exception other than VELVATECTatukException escapes
                    // the loop.
                    viewManager.CurrentView.ActiveLayer.Update();
                }
            }
        }

        /// <summary>
        /// Passing an empty display name keeps whatever DisplayName ExternalFileMapLayer.Load gave
        /// the layer. The created layer (or null) is discarded by this overload.
        /// </summary>
        internal static void AddExternalLayer(string path, ViewManager viewManager)
        {
            AddExternalLayer(path, string.Empty, viewManager);
        }

        internal static ExternalFileMapLayer AddExternalLayer(string path, string displayName, ViewManager viewManager, DbTransaction outerTransaction = null)
        {
            // Unlike the View overload below, this one rejects an empty path by throwing
            // ArgumentNullException instead of showing a warning. So the form's AddExternalLayer
            // gets an exception when no file was browsed.
            if (viewManager == null)
                throw new ArgumentNullException("viewManager");

            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");

            return AddExternalLayer(path, displayName, viewManager.CurrentView, viewManager.HostingForm, outerTransaction);
        }
        /// <summary>
        /// Returns null in each case where no external layer was created: an empty path, a file
        /// already used as an external layer, a file CanOpen rejects, or a choice in LoadLayer to
        /// use the built-in layer instead.
        /// </summary>
        internal static ExternalFileMapLayer AddExternalLayer(string path, string displayName, View view, Form hostingForm, DbTransaction outerTransaction = null)
        {
            if (string.IsNullOrEmpty(path))
            {
                MessageBox.Show(Localization.ExternalPathRequired, Localization.ExternalLayer, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            // Check to see if this view has this external layer loaded
            foreach (RSMapLayer exlayer in view.MapLayers.GetExternalLayers())
            {
                // Duplicates are found by comparing each external layer's Name to the path,
                // ignoring case, so 'C:\Data\Roads.shp' and 'c:\data\roads.shp' count as one file.
                // This check runs before the wait cursor is set and before the file is loaded.
                if (exlayer.Name.Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("File '" + path + "' is already used as external layer '" + exlayer.DisplayName + "'\n\nExternal layer not created.", Localization.ExternalLayer, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
            }

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                ExternalFileMapLayer layer = ExternalFileMapLayer.Load(path);

                if (!string.IsNullOrEmpty(displayName))
                    layer.DisplayName = displayName;

                // A clashing name is made unique by replacing any trailing digits with the next
                // free number. 'Roads' becomes 'Roads1' (or 'Roads2' if that is taken), and
                // 'Roads7' becomes 'Roads8'.
                if (!view.IsUniqueLayerDescription(layer.DisplayName))
                {
                    int suffix = 0;
                    Stack<Char> suffixChars = new Stack<char>();

                    // Walk the layer description backwards until we hit a non-numeric character
                    for (int i = layer.DisplayName.Length - 1 ; i >= 0 ; i--)
                    {
                        if (!char.IsNumber(layer.DisplayName[i]))
                            break;

                        // Digits are pushed from right to left, and Stack.ToArray returns items in
                        // pop order, so the digits come back in their original order: 'Layer12'
                        // pushes '2' then '1' and yields "12".
                        suffixChars.Push(layer.DisplayName[i]);
                    }

                    // If we found numeric chars at the end, build a suffixNumbers integer to use
                    if (suffixChars.Count > 0)
                        suffix = System.Convert.ToInt32(new string(suffixChars.ToArray()));

                    // Truncate the layer name to remove any numeric suffix
                    layer.DisplayName = layer.DisplayName.Substring(0, layer.DisplayName.Length - suffixChars.Count);

                    // Loop through incrementing the suffix number until we find an unused name
                    while (!view.IsUniqueLayerDescription(layer.DisplayName + (++suffix).ToString())) ;

                    // Add the original name and the valid numeric suffix together to get our new unique layer name
                    layer.DisplayName = layer.DisplayName + suffix.ToString();
                }

                // This check comes after the naming step. Returning here still passes through the
                // finally block, so the wait cursor is reset.
                if (!layer.CanOpen())
                {
                    MessageBox.Show(hostingForm, "Unable to open '" + path + "'.  It may not be a valid type.", "Invalid Layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                                
                ExternalFileMapLayer importLayer = null;

                // LoadLayer is run through DALBase.ExecuteDbTransaction, whose generic arguments
                // match LoadLayer's parameters after the DbTransaction. The connection comes from
                // the global user info, and outerTransaction is handed to the helper along with
                // it.
                importLayer = DALBase.ExecuteDbTransaction<ExternalFileMapLayer, View, string, Form, ExternalFileMapLayer>(LoadLayer, layer, view, path, hostingForm, CoreUtils.GlobalUserInfo.ConnectionInfo, outerTransaction);

                return importLayer;
            }
            finally
            {
                // Restores the cursor on every exit from the try block, including the null return
                // for an unopenable file and any exception from Load or LoadLayer.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Loads the layer
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="view"></param>
        /// <param name="hostingForm"></param>
        /// <returns></returns>
        private static ExternalFileMapLayer LoadLayer(DbTransaction transaction, ExternalFileMapLayer layer, View view, string path, Form hostingForm)
        {
            // IsBuiltInLayer matches by file name only and can itself throw MapException when
            // several distribution files share the name. A match leads to one of two prompts
            // below, and either prompt can end LoadLayer with null so that no external layer is
            // created.
            RoadsoftLayerType builtinLayer = IsBuiltInLayer(layer);

            // *****
            // Check to make sure the layer to import is NOT a built-in FW layer.
            // if it is, prompt the user that they should be loading the built in layer instead,
            // replacing what's currently in the view with the built in layer if there's already
            // a built in layer loaded.
            // *****
            if (builtinLayer != RoadsoftLayerType.Unknown)
            {
                string lname = builtinLayer.Description;

                var locView = view;
                // If the built-in layer is already in the view, the user must confirm loading the
                // file anyway. Otherwise the user is offered the built-in layer in its place.
                if (locView.MapLayers.Contains(builtinLayer))
                {
                    string message =
                        "The file, '" + path + "' appears to be the built-in '" + lname + "' included with your Framework distribution."
                        + Environment.NewLine
                        + Environment.NewLine
                        + "This layer is already loaded into your view."
                        + Environment.NewLine
                        + Environment.NewLine
                        + "Do you still want to add '" + path + "' as an external file layer?";

                    DialogResult result = MessageBox.Show(hostingForm, message, "Continue Loading As External File Layer?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    // Answering No only makes the existing built-in layer visible. The null result
                    // makes the form's AddExternalLayer keep the dialog open.
                    if (result == DialogResult.No)
                    {
                        // show the existing (Built in layer) anyway
                        view.MapLayers[builtinLayer].Visible = true;
                        return null;
                    }
                }
                else
                {
                    string message =
                            "The file, '" + path + "' appears to be the built-in '" + lname + "' included with your Framework distribution."
                            + Environment.NewLine
                            + Environment.NewLine
                            + "It's recommended that you load the built-in layer instead of manually loading it as an external file layer."
                            + Environment.NewLine
                            + Environment.NewLine
                            + "Would you like Roadsoft to load the built-in layer instead?";

                    DialogResult result = MessageBox.Show(hostingForm, message, "Load Matching Built-In Layer Instead?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        // LoadBuiltInLayer takes the view by ref, which is why the local locView
                        // is passed. Returning null means no external layer was created, so the
                        // form stays open after the built-in layer loads.
                        View.LoadBuiltInLayer(ref locView, builtinLayer);
                        return null;
                    }
                }
            }

            try
            {
                // Reading DRAROVELLayer forces the file to be opened, so open failures show up here
                // before the layer is added to the view.
                DRAROVEL_LayerAbstract test = layer.DRAROVELLayer;
            }
            catch (MapLayerException e)
            {
                // The failure is traced with the file path, and the layer is disposed before being
                // rethrown as MapException. MapException is the type the form's AddExternalLayer
                // catches to show its failure box.
                System.Diagnostics.Trace.WriteLine(
                    string.Format(
                        "Caught exception ({0}) trying to open layer file '{1}':{2}",
                        e.GetType().Name,
                        path,
                        e.ToHumanReadableString()
                    ),
                    typeof(AddLayerForm).Name
                );
                layer.Dispose();
                throw new MapException("Failed to load '" + path + "' external layer.", e);
            }

            // Membership is decided by MapLayers.Contains on the new instance. When it matches,
            // the new instance is disposed rather than added.
            if (view.MapLayers.Contains(layer))
            {
                System.Diagnostics.Trace.WriteLine(layer + " is already loaded in view " + view, typeof(AddLayerForm).Name);
                layer.Dispose();
            }
            else
            {
                // The transaction from ExecuteDbTransaction is passed on, so adding the layer to
                // the view takes part in the same database work. Update runs only for a layer that
                // was actually added.
                view.AddMapLayer(layer, transaction);
                layer.Update();
            }

            return layer;
        }

        /// <summary>
        /// Maps an external file to a built-in layer type by file name alone: the name without
        /// extension is lower-cased and compared with each distribution shape file's name. For
        /// example 'D:\gis\Roads.shp' and a distribution file 'ROADS.shp' both reduce to 'roads'.
        /// No match returns Unknown, one match returns that file's RelatedLayerID cast to
        /// RoadsoftLayerType, and more than one throws MapException.
        /// </summary>
        public static RoadsoftLayerType IsBuiltInLayer(ExternalFileMapLayer layer)
        {
            if (layer == null)
                throw new ArgumentNullException("layer");

            //get name of this potential external shapefile
            string layerFileNameOnly = System.IO.Path.GetFileNameWithoutExtension(layer.Filename).ToLower();

            //get our list of distribution shapefiles
            DistributionInfo distro = new DistributionInfo();

            //see if our new layer has a matching distribution shapefile
            var matchingDistroShapefiles = distro.FrameworkShapeFilesList.Where(distroShapefile =>
                Path.GetFileNameWithoutExtension(distroShapefile.FileName).ToLower().Equals(layerFileNameOnly));

            if (matchingDistroShapefiles != null && matchingDistroShapefiles.Count() > 0)
            {
                if (matchingDistroShapefiles.Count() > 1)
                    throw new MapException("More than on matching FW file found for '" + layer.Filename + "'");

                return (RoadsoftLayerType)matchingDistroShapefiles.First().RelatedLayerID;
            }
            else
                return RoadsoftLayerType.Unknown;
        }
        

        //this is the form constructor - it hides the default because we want to force what's being made here
        private AddLayerForm()
        {
            // The parameterless constructor only builds the controls and assigns button images.
            // Because it is private, every instance is made through the overload that requires a
            // ViewManager.
            this.InitializeComponent();

            this._LoadExternalLayerButton.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.folder_image;

            this._CancelButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            this._OKButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
        }

        /// <summary>
        /// Chains to the private constructor first, so the controls exist before _ViewManager is
        /// set. A null ViewManager is rejected because every add path reads the current view and
        /// viewer from it.
        /// </summary>
        public AddLayerForm(ViewManager viewManager) : this()
        {
            if (viewManager == null)
                throw new ArgumentNullException("viewManager");

            _ViewManager = viewManager;
        }

        private ViewManager _ViewManager;

        /// <summary>
        /// Binding source for the built-in list box: Key is the layer's Description shown to the
        /// user, and Value is the RoadsoftLayerType itself.
        /// </summary>
        private BindingList<KeyValuePair<string, RoadsoftLayerType>> _BuiltInLayersDescriptionList;

        /// <summary>
        /// Placeholder shown when no photolog master plugin exists. AddPhotologLayer recognises
        /// that state because the list box is then not bound to _PhotologLayersList.
        /// </summary>
        private const string NO_PL_LAYERS = "[No Photolog Layers Defined]";

        private BindingList<ISlaveModuleInfo> _PhotologLayersList;

        /// <summary>
        /// Set while an OK action runs. Form_FormClosing cancels every close attempt while it is
        /// true, including the Cancel button and the window's close box.
        /// </summary>
        private bool _IsBizzy;

        #region Event Handlers
        private void _AvailableLayersListBox_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Check to see if they doubled clicked on an item in the list
                Point mousePos = Cursor.Position;
                Point controlPos = _BuiltinLayersListBox.PointToClient(mousePos);
                int idx = _BuiltinLayersListBox.IndexFromPoint(controlPos);
                if (idx == System.Windows.Forms.ListBox.NoMatches)
                    return;

                // select the color they doubled clicked
                _BuiltinLayersListBox.SelectedIndex = idx;

                // Add the layer
                AddBuiltInLayer();

                // This handler never calls ToggleFormControls(false), so _IsBizzy is still false
                // here and Form_FormClosing lets the close through.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_IsBizzy)
                e.Cancel = true;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Localised captions replace the designer's default texts at load time. Any
                // failure while filling the lists is reported through DisplayException rather than
                // escaping the Load event.
                _BuiltInTabPage.Text = Localization.BuiltInLayers;
                _ExternalTabPage.Text = Localization.ExternalLayer;
                _LabelAvailableLayers.Text = Localization.SelectLayersToAdd;
                _CancelButton.Text = Localization.Cancel;
                _LabelPath.Text = Localization.Path + ":";
                _LabelDisplayName.Text = Localization.DisplayName + ":";
                _ExternalLayersInfoLabel.Text = string.Format("{0}{1}{1}{2}", Localization.ExternalLayerTip1, Environment.NewLine, Localization.ExternalLayerTip2);
                _toolTip.SetToolTip(_LoadExternalLayerButton, Localization.BrowseToLoadFileLayer);
                _toolTip.SetToolTip(_DisplayNameTextBox, Localization.DisplayNameTooltip);

                this.LoadBuiltInLayersList();
                this.LoadPhotologLayersList();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles the Click event of the _LoadExternalLayerButton control.
        /// Opens the file dialog to the last directory the user accessed and lets the user select an external file layer to open.
        /// </summary>
        private void _LoadExternalLayerButton_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName;
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = FileLayerFormat.GetFormatsFilter();
                    dlg.Title = "Select external file to add to the map:";
                    dlg.Multiselect = false;
                    // The last folder used is kept in user settings and is updated from the chosen
                    // file before the dialog is disposed.
                    dlg.InitialDirectory = Settings.Default.LastExternalFilePath;

                    DialogResult result = dlg.ShowDialog(this);
                    if (result == DialogResult.Cancel)
                        return;

                    fileName = dlg.FileName;

                    Properties.Settings.Default.LastExternalFilePath = Path.GetDirectoryName(fileName);
                }

                // Picking a file fills the display name with the file name without its extension
                // and enables that box, which the designer starts disabled. The path box is
                // read-only, so browsing is the only way to set it.
                _PathTextBox.Text = fileName;
                _DisplayNameTextBox.Text = Path.GetFileNameWithoutExtension(fileName);
                _DisplayNameTextBox.Enabled = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles the Click event of the _OKButton control.
        /// </summary>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            // Disabling the controls also sets _IsBizzy, so the dialog cannot be closed while the
            // chosen action runs.
            ToggleFormControls(false);

            try
            {
                if (_TabControl.SelectedTab == _BuiltInTabPage)
                {
                    this.AddBuiltInLayer();
                    // Controls must be re-enabled before Close, because while _IsBizzy is true
                    // Form_FormClosing would cancel this close.
                    ToggleFormControls(true);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else if (_TabControl.SelectedTab == _ExternalTabPage)
                {
                    // The external tab closes only when a layer is added, so the dialog stays open
                    // after a name conflict or load failure and the user can correct the input.
                    this.AddExternalLayer();

                    return;
                }
                else if (_TabControl.SelectedTab == _PhotologLayersTabPage)
                {
                    this.AddPhotologLayer();
                    ToggleFormControls(true);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    // An unexpected tab is reported through the catch below, like any other
                    // failure.
                    throw new MapException("Unknown tab page (" + _TabControl.SelectedTab.Name + ") encountered.");
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                // Runs on every path, including the external tab's early return and after Close,
                // so the form is never left disabled after an error.
                ToggleFormControls(true);
            }
        }
        #endregion

        private void AddBuiltInLayer()
        {
            // Returning early here does not stop _OKButton_Click, which still sets DialogResult.OK
            // and closes the dialog.
            if (_BuiltinLayersListBox.SelectedItems.Count == 0)
            {
                MessageBox.Show(this,
                    Localization.YouMustSelectLayerToAdd,
                    Localization.BuiltInLayers,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning
                );

                return;
            }

            // Check to see if the viewer is locked and preserve its locked-ness
            bool alreadyLocked = _ViewManager.Viewer.IsLocked;

            try
            {
                // Lock the viewer while we're re-ordering layers
                _ViewManager.Viewer.Lock();

                foreach (var layer in _BuiltinLayersListBox.SelectedItems)
                {
                    var item = (KeyValuePair<string, RoadsoftLayerType>)layer;

                    // Default layers pre-date our plugin architecture. This code
                    // simply handles the logic of loading a built-in layer file.
                    RoadsoftLayerType layerType = item.Value;
                    // IDs below 1000 load directly. Higher IDs are looked up in VIEW_Layers, and
                    // an ID with no row there opens AddCustomLayerForm instead of loading.
                    if (layerType.ID < 1000)
                    {
                        View currentView = _ViewManager.CurrentView;
                        View.LoadBuiltInLayer(ref currentView, layerType);
                        continue;
                    }

                    // determine if its an old logging layer or a new maintenance layer
                    DataTable dt = Inline.GetDataTable(
                        CoreUtils.GlobalUserInfo.ConnectionInfo,
                        String.Format("SELECT * FROM [dbo].[VIEW_Layers] WHERE [LayerType] = {0}", layerType.ID)
                    );

                    // For maintenance layers, check to see if its a default maintenance layer in our db
                    if (dt.Rows.Count == 0 )
                    {
                        // This is a logging layer DNE in the db. Show the custom layer form
                        using ( AddCustomLayerForm form = new AddCustomLayerForm(_ViewManager, layerType, true) )
                        {
                            // The custom form opens with this dialog's StartPosition, and the
                            // using block disposes it before the loop moves on to the next
                            // selected item.
                            form.StartPosition = StartPosition;
                            form.ShowDialog(this);
                            continue;
                        }
                    }

                    // maintenance custom panel are not in RFW so we just load it
                    View view = _ViewManager.CurrentView;
                    View.LoadBuiltInLayer(ref view, layerType);
                }
            }
            finally
            {
                if (!alreadyLocked)
                {
                    _ViewManager.Viewer.Unlock();
                    _ViewManager.Viewer.Update();
                }
            }
        }

        private void AddExternalLayer()
        {
            // The path text is used as is. An empty path makes the ViewManager overload throw
            // ArgumentNullException, which is not a MapException and so reaches _OKButton_Click's
            // general handler.
            string path = _PathTextBox.Text;
            string displayName = _DisplayNameTextBox.Text.Trim();

            // The trimmed name is checked before any file is loaded. A conflict keeps the dialog
            // open so the user can edit the name.
            if (!_ViewManager.CurrentView.IsUniqueLayerDescription(displayName))
            {
                MessageBox.Show(this,
                    "'" + displayName + "' is already used as a Layer Display Name or is the name of a Built-In Layer.\n\nChoose a different Display Name.",
                    "Display Name Conflict",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning
                );

                return;
            }

            try
            {
                // The dialog closes only when a layer comes back. A null result (file already
                // used, unopenable, or built-in chosen instead) keeps it open.
                if (AddExternalLayer(path, displayName, _ViewManager) != null)
                {
                    ToggleFormControls(true);
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (MapException ex)
            {
                string msg = Localization.FailedToLoadExternal + " '" + path + "'." + Environment.NewLine + Environment.NewLine + Localization.SeeFailureDetails;
                // The box defaults to No (Button2). Answering Yes passes the whole MapException to
                // DisplayException.
                ExceptionMessageBox box = new ExceptionMessageBox(
                    msg,
                    Localization.FailedToLoadExternal,
                    ExceptionMessageBoxButtons.YesNo,
                    ExceptionMessageBoxSymbol.Asterisk,
                    ExceptionMessageBoxDefaultButton.Button2
                );
                box.ShowToolBar = false;
                DialogResult dr = box.Show(this);
                if (dr == DialogResult.Yes)
                {
                    CommonUtils.DisplayException(ex);
                }
            }
        }

        private void AddPhotologLayer()
        {
            // With no photolog master plugin the list box is bound to the placeholder string
            // array, and this reference check returns before the placeholder text could be cast.
            if (_PhotologLayersListBox.DataSource != _PhotologLayersList)
                return;

            // Only SelectedItem is used, so even with several rows selected just one slave module
            // is added per OK.
            ISlaveModuleInfo info = _PhotologLayersListBox.SelectedItem as ISlaveModuleInfo;
            if (info == null)
                return;

            // This point is reached only when LoadPhotologLayersList bound _PhotologLayersList,
            // which it does only after this same lookup found a manager.
            IMasterModuleManager masterModuleMgr = Utils.Plugins.GetMasterModuleManagers().FirstOrDefault(m => m.ImplementsModule() == RoadsoftModuleType.PhotologMaster);
            View currentView = _ViewManager.CurrentView;
            masterModuleMgr.AddSlaveToView(info, ref currentView);
        }

        private void LoadBuiltInLayersList()
        {
            // The query runs through DALBase.ExecuteDbTransaction with
            // LoadBuiltInlayersListTransaction. The resulting types are then wrapped as
            // Description/Self pairs for binding.
            var layersArray = DALBase.ExecuteDbTransaction<RoadsoftLayerType[]>
            (
                LoadBuiltInlayersListTransaction, 
                CoreUtils.GlobalUserInfo.ConnectionInfo
            );

            List<RoadsoftLayerType> layersList = layersArray.ToList();

            //// create the bindable builtin layers list that we use (converting key to Description and keeping the RoadsoftLayerType object as the value)
            _BuiltInLayersDescriptionList = BindingListHelper.GenerateBindableList<RoadsoftLayerType, string, RoadsoftLayerType>(layersList, "Description", "Self");
            _BuiltinLayersListBox.DisplayMember = "Key";
            _BuiltinLayersListBox.ValueMember = "Value";
            _BuiltinLayersListBox.DataSource = _BuiltInLayersDescriptionList;
        }

        /// <summary>
        /// Starts from the layers VIEW_LayersGetAvailableLayers returns for the current view. It
        /// removes each type that is in excludeLayers or not provided by a loaded plugin, then
        /// drops Logging and Maintenance when the user's permission for them is None.
        /// </summary>
        private RoadsoftLayerType[] LoadBuiltInlayersListTransaction(DbTransaction transaction)
        {
            List<RoadsoftLayerType> excludeLayers;
            List<RoadsoftLayerType> layerIDsList;

            using (DataTable dt = Procs.GetDataTable(transaction, "VIEW_LayersGetAvailableLayers", "@ViewID", _ViewManager.CurrentView.ID))
            {
                excludeLayers = new List<RoadsoftLayerType>();

                // Statewide region and planning layers are only offered for JALLETEC jurisdiction
                // frameworks.
                if ((int)_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != (int)FWJurisdictionType.JALLETEC)
                {
                    excludeLayers.AddRange(new List<RoadsoftLayerType>() {
                        RoadsoftLayerType.JALLETECRegion,
                        RoadsoftLayerType.MPO,
                        RoadsoftLayerType.PlanningRegion,
                        RoadsoftLayerType.ProsperityRegion,
                        RoadsoftLayerType.TSC,
                        RoadsoftLayerType.JALLETECCurve                    
                    });
                }
                
                // Any IsRegion value other than true hides County.
                if (_ViewManager.CurrentFrameworkVersionInfo.IsRegion != true)
                    excludeLayers.Add(RoadsoftLayerType.County);

                if ((int)_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == (int)FWJurisdictionType.City)
                    excludeLayers.Add(RoadsoftLayerType.Township);

                // These two layers are hidden in every framework. FW_MigrationIssues may be added
                // again below, which does no harm because the list is only queried with Contains.
                excludeLayers.Add(RoadsoftLayerType.URCISample);
                excludeLayers.Add(RoadsoftLayerType.FW_MigrationIssues);

                // Outside Renteno, bridge and crash layers depend on their modules being enabled,
                // and the listed statewide layers are never offered.
                if (!_ViewManager.CurrentFrameworkIsRenteno)
                {
                    if (!_ViewManager.CurrentFrameworkVersionInfo.BridgeModuleEnabled)
                        excludeLayers.Add(RoadsoftLayerType.Bridge);

                    if (!_ViewManager.CurrentFrameworkVersionInfo.CrashModuleEnabled)
                        excludeLayers.Add(RoadsoftLayerType.Crash);

                    excludeLayers.Add(RoadsoftLayerType.FW_MigrationIssues);
                    excludeLayers.Add(RoadsoftLayerType.Hydrography);
                    excludeLayers.Add(RoadsoftLayerType.HydrographyPolygon);
                    excludeLayers.Add(RoadsoftLayerType.Miscellaneous);
                    excludeLayers.Add(RoadsoftLayerType.NonFrameworkRoads);
                    excludeLayers.Add(RoadsoftLayerType.Railroad);
                    excludeLayers.Add(RoadsoftLayerType.River);
                    excludeLayers.Add(RoadsoftLayerType.SchoolDistrict);
                }

                // Each row's ID is read with Field<short>, so that column has to hold 16-bit
                // values for the cast to RoadsoftLayerType to succeed.
                layerIDsList = dt.AsEnumerable().Select
                (
                    row => (RoadsoftLayerType)row.Field<short>("ID")
                ).Where
                (
                    layer => !excludeLayers.Contains(layer) && _ViewManager.LoadedPluginsInfo.Exists(layer)
                ).ToList();
            }

            // A user with no permission entry for Logging keeps the layer, and only an explicit
            // ModulePermissions.None removes it. Maintenance follows the same rule below.
            if (layerIDsList.Contains(RoadsoftLayerType.Logging) )
            {
                if (CoreUtils.GlobalUserInfo.ModulePermissionsList.Any(module => module.Key.LayerID == RoadsoftLayerType.Logging.ID))
                {
                    if (CoreUtils.GlobalUserInfo.ModulePermissionsList.First(module => module.Key.LayerID == RoadsoftLayerType.Logging.ID).Value == ModulePermissions.None)
                    {
                        layerIDsList.Remove(RoadsoftLayerType.Logging);
                    }
                }
            }

            if (layerIDsList.Contains(RoadsoftLayerType.Maintenance))
            {
                if (CoreUtils.GlobalUserInfo.ModulePermissionsList.Any(module => module.Key.LayerID == RoadsoftLayerType.Maintenance.ID))
                {
                    if (CoreUtils.GlobalUserInfo.ModulePermissionsList.First(module => module.Key.LayerID == RoadsoftLayerType.Maintenance.ID).Value == ModulePermissions.None)
                    {
                        layerIDsList.Remove(RoadsoftLayerType.Maintenance);
                    }
                }
            }

            return layerIDsList.ToArray();
        }

        private void LoadPhotologLayersList()
        {
            //// get all of the available Photolog file groups in a bindable list
            IMasterModuleManager masterModuleMgr = Utils.Plugins.GetMasterModuleManagers().FirstOrDefault(m => m.ImplementsModule() == RoadsoftModuleType.PhotologMaster);

            //// if there is no master photolog plugin, then we're done here
            if (masterModuleMgr == null)
            {
                _PhotologLayersListBox.DataSource = new string[] { NO_PL_LAYERS };
                return;
            }

            _PhotologLayersList = new BindingList<ISlaveModuleInfo>(masterModuleMgr.GetSlaveModuleInfos().ToList());

            _PhotologLayersListBox.DisplayMember = "Name"; // ISlaveModuleInfo Name

            _PhotologLayersListBox.DataSource = _PhotologLayersList;
        }

        private void ToggleFormControls(bool enabled)
        {
            // _IsBizzy always holds the inverse of enabled, which is what Form_FormClosing tests.
            // Re-enabling also enables the display-name box even if no file has been browsed yet.
            Cursor = enabled ? Cursors.Default : Cursors.WaitCursor;
            _TabControl.Enabled = enabled;
            _BuiltinLayersListBox.Enabled = enabled;
            _PhotologLayersListBox.Enabled = enabled;
            _LoadExternalLayerButton.Enabled = enabled;
            _DisplayNameTextBox.Enabled = enabled;
            _CancelButton.Enabled = enabled;
            _OKButton.Enabled = enabled;
            _IsBizzy = !enabled;
        }
 
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container, which holds the tooltip, before the
            // base form disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip _toolTip;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVATEC.Roadsoft.Map.AddLayerForm));
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._LoadExternalLayerButton = new System.Windows.Forms.Button();
            this._DisplayNameTextBox = new System.Windows.Forms.TextBox();
            this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._TabControl = new System.Windows.Forms.TabControl();
            this._BuiltInTabPage = new System.Windows.Forms.TabPage();
            this._TableLayoutPanelBuiltIn = new System.Windows.Forms.TableLayoutPanel();
            this._LabelAvailableLayers = new System.Windows.Forms.Label();
            this._BuiltinLayersListBox = new System.Windows.Forms.ListBox();
            this._ExternalTabPage = new System.Windows.Forms.TabPage();
            this._TableLayoutPanelExternal = new System.Windows.Forms.TableLayoutPanel();
            this._LabelPath = new System.Windows.Forms.Label();
            this._PathTextBox = new System.Windows.Forms.TextBox();
            this._LabelDisplayName = new System.Windows.Forms.Label();
            this._ExternalLayersInfoLabel = new System.Windows.Forms.Label();
            this._PhotologLayersTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._PhotologLayersListBox = new System.Windows.Forms.ListBox();
            this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._TableLayoutPanelMain.SuspendLayout();
            this._TabControl.SuspendLayout();
            this._BuiltInTabPage.SuspendLayout();
            this._TableLayoutPanelBuiltIn.SuspendLayout();
            this._ExternalTabPage.SuspendLayout();
            this._TableLayoutPanelExternal.SuspendLayout();
            this._PhotologLayersTabPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._TableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LoadExternalLayerButton
            // 
            this._LoadExternalLayerButton.Location = new System.Drawing.Point(415, 23);
            this._LoadExternalLayerButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._LoadExternalLayerButton.Name = "_LoadExternalLayerButton";
            this._LoadExternalLayerButton.Size = new System.Drawing.Size(29, 33);
            this._LoadExternalLayerButton.TabIndex = 0;
            this._LoadExternalLayerButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._LoadExternalLayerButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._toolTip.SetToolTip(this._LoadExternalLayerButton, "Browse to load a file to add as a map layer.");
            this._LoadExternalLayerButton.UseVisualStyleBackColor = true;
            this._LoadExternalLayerButton.Click += new System.EventHandler(this._LoadExternalLayerButton_Click);
            // 
            // _DisplayNameTextBox
            // 
            this._DisplayNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanelExternal.SetColumnSpan(this._DisplayNameTextBox, 3);
            this._DisplayNameTextBox.Enabled = false;
            this._DisplayNameTextBox.Location = new System.Drawing.Point(3, 127);
            this._DisplayNameTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DisplayNameTextBox.Name = "_DisplayNameTextBox";
            this._DisplayNameTextBox.Size = new System.Drawing.Size(441, 25);
            this._DisplayNameTextBox.TabIndex = 4;
            this._toolTip.SetToolTip(this._DisplayNameTextBox, "The text displayed in the Map Layers List.");
            // 
            // _TableLayoutPanelMain
            // 
            this._TableLayoutPanelMain.AutoSize = true;
            this._TableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelMain.ColumnCount = 1;
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelMain.Controls.Add(this._TabControl, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelButtons, 0, 1);
            this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 2;
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.Size = new System.Drawing.Size(467, 436);
            this._TableLayoutPanelMain.TabIndex = 1;
            // 
            // _TabControl
            // 
            this._TabControl.Controls.Add(this._BuiltInTabPage);
            this._TabControl.Controls.Add(this._ExternalTabPage);
            this._TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TabControl.Location = new System.Drawing.Point(3, 4);
            this._TabControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TabControl.Name = "_TabControl";
            this._TabControl.SelectedIndex = 0;
            this._TabControl.Size = new System.Drawing.Size(461, 385);
            this._TabControl.TabIndex = 9;
            // 
            // _BuiltInTabPage
            // 
            this._BuiltInTabPage.BackColor = System.Drawing.SystemColors.Control;
            this._BuiltInTabPage.Controls.Add(this._TableLayoutPanelBuiltIn);
            this._BuiltInTabPage.Location = new System.Drawing.Point(4, 26);
            this._BuiltInTabPage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._BuiltInTabPage.Name = "_BuiltInTabPage";
            this._BuiltInTabPage.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._BuiltInTabPage.Size = new System.Drawing.Size(453, 355);
            this._BuiltInTabPage.TabIndex = 0;
            this._BuiltInTabPage.Text = "Built-In Layers";
            // 
            // _TableLayoutPanelBuiltIn
            // 
            this._TableLayoutPanelBuiltIn.ColumnCount = 2;
            this._TableLayoutPanelBuiltIn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelBuiltIn.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelBuiltIn.Controls.Add(this._LabelAvailableLayers, 0, 0);
            this._TableLayoutPanelBuiltIn.Controls.Add(this._BuiltinLayersListBox, 0, 1);
            this._TableLayoutPanelBuiltIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelBuiltIn.Location = new System.Drawing.Point(3, 4);
            this._TableLayoutPanelBuiltIn.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanelBuiltIn.Name = "_TableLayoutPanelBuiltIn";
            this._TableLayoutPanelBuiltIn.RowCount = 2;
            this._TableLayoutPanelBuiltIn.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelBuiltIn.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelBuiltIn.Size = new System.Drawing.Size(447, 347);
            this._TableLayoutPanelBuiltIn.TabIndex = 0;
            // 
            // _LabelAvailableLayers
            // 
            this._LabelAvailableLayers.AutoSize = true;
            this._LabelAvailableLayers.Location = new System.Drawing.Point(3, 0);
            this._LabelAvailableLayers.Name = "_LabelAvailableLayers";
            this._LabelAvailableLayers.Size = new System.Drawing.Size(214, 19);
            this._LabelAvailableLayers.TabIndex = 0;
            this._LabelAvailableLayers.Text = "Select Layer(s) to add to the map:";
            // 
            // _BuiltinLayersListBox
            // 
            this._BuiltinLayersListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._BuiltinLayersListBox.FormattingEnabled = true;
            this._BuiltinLayersListBox.ItemHeight = 17;
            this._BuiltinLayersListBox.Location = new System.Drawing.Point(3, 23);
            this._BuiltinLayersListBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._BuiltinLayersListBox.Name = "_BuiltinLayersListBox";
            this._BuiltinLayersListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this._BuiltinLayersListBox.Size = new System.Drawing.Size(441, 320);
            this._BuiltinLayersListBox.Sorted = true;
            this._BuiltinLayersListBox.TabIndex = 2;
            this._BuiltinLayersListBox.DoubleClick += new System.EventHandler(this._AvailableLayersListBox_DoubleClick);
            // 
            // _ExternalTabPage
            // 
            this._ExternalTabPage.BackColor = System.Drawing.SystemColors.Control;
            this._ExternalTabPage.Controls.Add(this._TableLayoutPanelExternal);
            this._ExternalTabPage.Location = new System.Drawing.Point(4, 26);
            this._ExternalTabPage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ExternalTabPage.Name = "_ExternalTabPage";
            this._ExternalTabPage.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ExternalTabPage.Size = new System.Drawing.Size(453, 355);
            this._ExternalTabPage.TabIndex = 1;
            this._ExternalTabPage.Text = "External Layer";
            // 
            // _TableLayoutPanelExternal
            // 
            this._TableLayoutPanelExternal.AutoSize = true;
            this._TableLayoutPanelExternal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelExternal.ColumnCount = 3;
            this._TableLayoutPanelExternal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelExternal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelExternal.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelExternal.Controls.Add(this._LabelPath, 0, 1);
            this._TableLayoutPanelExternal.Controls.Add(this._PathTextBox, 0, 2);
            this._TableLayoutPanelExternal.Controls.Add(this._LabelDisplayName, 0, 3);
            this._TableLayoutPanelExternal.Controls.Add(this._DisplayNameTextBox, 0, 4);
            this._TableLayoutPanelExternal.Controls.Add(this._LoadExternalLayerButton, 2, 2);
            this._TableLayoutPanelExternal.Controls.Add(this._ExternalLayersInfoLabel, 0, 5);
            this._TableLayoutPanelExternal.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelExternal.Location = new System.Drawing.Point(3, 4);
            this._TableLayoutPanelExternal.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanelExternal.Name = "_TableLayoutPanelExternal";
            this._TableLayoutPanelExternal.RowCount = 6;
            this._TableLayoutPanelExternal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExternal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExternal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExternal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExternal.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExternal.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.33129F));
            this._TableLayoutPanelExternal.Size = new System.Drawing.Size(447, 347);
            this._TableLayoutPanelExternal.TabIndex = 0;
            // 
            // _LabelPath
            // 
            this._LabelPath.AutoSize = true;
            this._LabelPath.Location = new System.Drawing.Point(3, 0);
            this._LabelPath.Name = "_LabelPath";
            this._LabelPath.Size = new System.Drawing.Size(40, 19);
            this._LabelPath.TabIndex = 1;
            this._LabelPath.Text = "Path:";
            // 
            // _PathTextBox
            // 
            this._PathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanelExternal.SetColumnSpan(this._PathTextBox, 2);
            this._PathTextBox.Location = new System.Drawing.Point(3, 23);
            this._PathTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PathTextBox.Multiline = true;
            this._PathTextBox.Name = "_PathTextBox";
            this._PathTextBox.ReadOnly = true;
            this._PathTextBox.Size = new System.Drawing.Size(406, 77);
            this._PathTextBox.TabIndex = 2;
            // 
            // _LabelDisplayName
            // 
            this._LabelDisplayName.AutoSize = true;
            this._LabelDisplayName.Location = new System.Drawing.Point(3, 104);
            this._LabelDisplayName.Name = "_LabelDisplayName";
            this._LabelDisplayName.Size = new System.Drawing.Size(96, 19);
            this._LabelDisplayName.TabIndex = 3;
            this._LabelDisplayName.Text = "Display Name:";
            // 
            // _ExternalLayersInfoLabel
            // 
            this._ExternalLayersInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ExternalLayersInfoLabel.AutoSize = true;
            this._TableLayoutPanelExternal.SetColumnSpan(this._ExternalLayersInfoLabel, 3);
            this._ExternalLayersInfoLabel.Location = new System.Drawing.Point(0, 252);
            this._ExternalLayersInfoLabel.Margin = new System.Windows.Forms.Padding(0);
            this._ExternalLayersInfoLabel.Name = "_ExternalLayersInfoLabel";
            this._ExternalLayersInfoLabel.Size = new System.Drawing.Size(447, 95);
            this._ExternalLayersInfoLabel.TabIndex = 5;
            this._ExternalLayersInfoLabel.Text = resources.GetString("_ExternalLayersInfoLabel.Text");
            // 
            // _PhotologLayersTabPage
            // 
            this._PhotologLayersTabPage.Controls.Add(this.tableLayoutPanel1);
            this._PhotologLayersTabPage.Location = new System.Drawing.Point(4, 26);
            this._PhotologLayersTabPage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PhotologLayersTabPage.Name = "_PhotologLayersTabPage";
            this._PhotologLayersTabPage.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PhotologLayersTabPage.Size = new System.Drawing.Size(453, 355);
            this._PhotologLayersTabPage.TabIndex = 2;
            this._PhotologLayersTabPage.Text = "Photolog Layers";
            this._PhotologLayersTabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._PhotologLayersListBox, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 4);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(447, 347);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(274, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Photolog Layer(s) to add to the map:";
            // 
            // _PhotologLayersListBox
            // 
            this._PhotologLayersListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PhotologLayersListBox.FormattingEnabled = true;
            this._PhotologLayersListBox.ItemHeight = 17;
            this._PhotologLayersListBox.Location = new System.Drawing.Point(3, 23);
            this._PhotologLayersListBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PhotologLayersListBox.Name = "_PhotologLayersListBox";
            this._PhotologLayersListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this._PhotologLayersListBox.Size = new System.Drawing.Size(441, 320);
            this._PhotologLayersListBox.Sorted = true;
            this._PhotologLayersListBox.TabIndex = 2;
            // 
            // _TableLayoutPanelButtons
            // 
            this._TableLayoutPanelButtons.AutoSize = true;
            this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelButtons.ColumnCount = 2;
            this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelButtons, 3);
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this._TableLayoutPanelButtons.Controls.Add(this._CancelButton, 1, 0);
            this._TableLayoutPanelButtons.Controls.Add(this._OKButton, 0, 0);
            this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelButtons.Location = new System.Drawing.Point(0, 393);
            this._TableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
            this._TableLayoutPanelButtons.RowCount = 1;
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelButtons.Size = new System.Drawing.Size(467, 43);
            this._TableLayoutPanelButtons.TabIndex = 8;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSize = true;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(377, 4);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._CancelButton.Size = new System.Drawing.Size(87, 35);
            this._CancelButton.TabIndex = 1;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._OKButton.AutoSize = true;
            this._OKButton.Location = new System.Drawing.Point(284, 4);
            this._OKButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._OKButton.Size = new System.Drawing.Size(87, 35);
            this._OKButton.TabIndex = 2;
            this._OKButton.Text = "&OK";
            this._OKButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // AddLayerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(467, 436);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::VELVATEC.Roadsoft.Map.Properties.Resources.layerAdd_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLayerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Map Layer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            this._TabControl.ResumeLayout(false);
            this._BuiltInTabPage.ResumeLayout(false);
            this._TableLayoutPanelBuiltIn.ResumeLayout(false);
            this._TableLayoutPanelBuiltIn.PerformLayout();
            this._ExternalTabPage.ResumeLayout(false);
            this._ExternalTabPage.PerformLayout();
            this._TableLayoutPanelExternal.ResumeLayout(false);
            this._TableLayoutPanelExternal.PerformLayout();
            this._PhotologLayersTabPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._TableLayoutPanelButtons.ResumeLayout(false);
            this._TableLayoutPanelButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private TableLayoutPanel _TableLayoutPanelMain;
        private TabControl _TabControl;
        private TabPage _BuiltInTabPage;
        private TabPage _ExternalTabPage;
        private TableLayoutPanel _TableLayoutPanelExternal;
        private Label _LabelPath;
        private TextBox _PathTextBox;
        private Label _LabelDisplayName;
        private TextBox _DisplayNameTextBox;
        private Button _LoadExternalLayerButton;
        private TableLayoutPanel _TableLayoutPanelButtons;
        private Button _CancelButton;
        private Button _OKButton;
        private TableLayoutPanel _TableLayoutPanelBuiltIn;
        private Label _LabelAvailableLayers;
        /// <summary>
        /// Sorted, with MultiExtended selection, so one OK can add several built-in layers in the
        /// order SelectedItems returns them.
        /// </summary>
        private ListBox _BuiltinLayersListBox;
        private Label _ExternalLayersInfoLabel;
        private TabPage _PhotologLayersTabPage;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private ListBox _PhotologLayersListBox;
   }
}
