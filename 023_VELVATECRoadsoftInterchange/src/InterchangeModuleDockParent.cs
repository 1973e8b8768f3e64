/*
 * Hosts the interchange module's list, element details, interchange details and docs windows
 * inside a DockPanel, and ties them to a shared InterchangeDataManager and the map's ViewManager.
 * The constructor wires the managers and subscribes to lookup refreshes and to selection changes
 * on the active map layer. The child forms are created lazily through properties whose setters
 * move event subscriptions from the old instance to the new one. On Shown, the saved form state is
 * applied and the dock layout is restored from settings XML, or the default layout is built. On
 * FormClosing, the layout is written back to settings and the subscriptions are removed, and
 * Dispose tears down the data manager and the child forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Interchange.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Lookups;
using WeifenLuo.WinFormsUI.Docking;
using static System.String;

namespace VELVATEC.Roadsoft.Interchange
{
    /// <summary>
    /// This class is a WinForms form which "hosts" the Interchange Module's UI bits (lists, details, etc.) as "mini-windows"
    /// which interchange
    /// within the DockPanel and are hosted by the DockPanel itself.
    /// </summary>
    public partial class InterchangeModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent
    {
        //NOTE: Issues with the layout/functioning of the forms in the new docking panel interface specified that they 
        //be either adjustable to deal with this or have new forms created for docking, since this new design is totally 
        //different than layouts that were used in pre-2013. This new InterchangeModuleDockParent holds the new forms that 
        //get docked into the panel.

        private InterchangeModuleSettings _Settings;
        private ModuleInfo _ModuleInfo;
        private ViewManager _ViewManager;
        private InterchangeDataManager _InterchangeDataManager;
        private InterchangeModuleManager _ModuleManager;
        private InterchangeListForm _InterchangeListForm;
        private ElementsDetailsForm _ElementDetailsForm;
        private InterchangeDetailsForm _InterchangeDetailsForm;
        private DocsForm _DocsForm;
        /// <summary>
        /// Removes the selection handler from the layer captured in the constructor, so FormClosing
        /// unsubscribes from that layer even if the view's active layer has changed since.
        /// </summary>
        private Action _DetachLayerSelectionChanged;
        /// <summary>
        /// These hold the same values as the MinimumSize set in InitializeComponent.
        /// </summary>
        private const int MINWIDTH = 650;
        private const int MINHEIGHT = 650;

        /// <summary>
        /// Relays the interchange details form's print request, carrying the ICN string unchanged,
        /// to whoever hosts this module.
        /// </summary>
        public event PrintInterchangeRequestedEventHandler PrintInterchangeRequested;

        internal InterchangeModuleDockParent(InterchangeModuleManager moduleManager, ViewManager viewManager, InterchangeModuleSettings settings, ModuleInfo moduleInfo)
        {
            // InitializeComponent must run first so _DockPanel exists before the global theme is
            // applied to this form.
            this.InitializeComponent();
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

            this._Settings = settings;
            this._ModuleInfo = moduleInfo;

            // Assigned through the property rather than the field so the Disposed handler gets
            // attached.
            this.ViewManager = viewManager;
            // The data manager is created and owned here; it is shared by every child form and
            // disposed in Dispose.
            this._InterchangeDataManager = new InterchangeDataManager(viewManager, moduleManager);
            this._ModuleManager = moduleManager;


            // Users with only read permission for the interchange module get a "(Read Only)"
            // suffix on the window title.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Interchange] == ModulePermissions.Read)
            {
                this.Text = this.Text + " (Read Only)";
            }

            // RefreshLookups is a static event, so this handler is removed in the finally block of
            // FormClosing to stop the static event holding on to this form.
            LookupTriggers.RefreshLookups += this.LookupTriggers_RefreshLookups;
            // This subscribes to the layer that is active at construction time. FormClosing
            // unsubscribes from that same layer.
            var subscribedLayer = this._ViewManager.CurrentView.ActiveLayer;
            subscribedLayer.SelectionChanged += UpdateSelectedGrid_OnMapLayerSelectionChanged;
            this._DetachLayerSelectionChanged = () => subscribedLayer.SelectionChanged -= UpdateSelectedGrid_OnMapLayerSelectionChanged;

        }

        /// <summary>
        /// Built on first read; the getter assigns through the setter, and the setter ignores
        /// assigning the instance it already holds.
        /// </summary>
        private ElementsDetailsForm ElementDetailsForm
        {
            get
            {
                if (this._ElementDetailsForm == null)
                {
                    this.ElementDetailsForm = new ElementsDetailsForm(this._InterchangeDataManager);
                }
                return this._ElementDetailsForm;
            }
            set
            {
                if (this._ElementDetailsForm != value)
                {
                    this._ElementDetailsForm = value;
                }
            }
        }
        /// <summary>
        /// The setter moves the PrintInterchangeRequested subscription from the old instance to the
        /// new one; assigning null only detaches, which is what Dispose and the layout reset rely
        /// on.
        /// </summary>
        private InterchangeDetailsForm InterchangeDetailsForm
        {
            get
            {
                if (this._InterchangeDetailsForm == null)
                {
                    this.InterchangeDetailsForm = new InterchangeDetailsForm(this._InterchangeDataManager);
                }
                return this._InterchangeDetailsForm;
            }
            set
            {
                if (this._InterchangeDetailsForm != value)
                {
                    if (this._InterchangeDetailsForm != null)
                    {
                        this._InterchangeDetailsForm.PrintInterchangeRequested -= this._InterchangeDetailsForm_PrintInterchangeRequested;
                    }

                    this._InterchangeDetailsForm = value;

                    if (this._InterchangeDetailsForm != null)
                    {
                        this._InterchangeDetailsForm.PrintInterchangeRequested += this._InterchangeDetailsForm_PrintInterchangeRequested;
                    }
                }
            }
        }
        /// <summary>
        /// As with the details form, the setter moves the SummaryRequest subscription from the old
        /// list form to the new one, and null just detaches it.
        /// </summary>
        private InterchangeListForm InterchangeListForm
        {
            get
            {
                if (this._InterchangeListForm == null)
                {
                    this.InterchangeListForm = new InterchangeListForm(this._InterchangeDataManager);
                }
                return this._InterchangeListForm;
            }
            set
            {
                if (this._InterchangeListForm != value)
                {
                    if (this._InterchangeListForm != null)
                    {
                        this._InterchangeListForm.SummaryRequest -= this._InterchangeListForm_SummaryRequest;
                    }

                    this._InterchangeListForm = value;

                    if (this._InterchangeListForm != null)
                    {
                        this._InterchangeListForm.SummaryRequest += this._InterchangeListForm_SummaryRequest;
                    }
                }
            }
        }
        /// <summary>
        /// Lazily built from the data manager, module manager and view manager, so all three must
        /// be set before the first read.
        /// </summary>
        private DocsForm DocForm
        {
            get
            {
                if (this._DocsForm == null)
                {
                    this.DocForm = new DocsForm(this._InterchangeDataManager, this._ModuleManager, this.ViewManager);
                }
                return this._DocsForm;
            }
            set
            {
                if (this._DocsForm != value)
                {
                    this._DocsForm = value;
                }
            }
        }

        /// <summary>
        /// The setter moves the Disposed subscription to the new manager; Dispose sets null here to
        /// detach from the old one.
        /// </summary>
        private ViewManager ViewManager
        {
            get
            {
                return this._ViewManager;
            }
            set
            {
                if (this._ViewManager != value)
                {
                    if (this._ViewManager != null)
                    {
                        this._ViewManager.Disposed -= this._ViewManager_Disposed;
                    }

                    this._ViewManager = value;

                    if (this._ViewManager != null)
                    {
                        this._ViewManager.Disposed += this._ViewManager_Disposed;
                    }
                }
            }
        }

        private void OnPrintInterchangeRequested(string ICN)
        {
            // The handler is copied to a local before the null check so a concurrent unsubscribe
            // cannot null it between check and call.
            PrintInterchangeRequestedEventHandler handler = this.PrintInterchangeRequested;
            handler?.Invoke(ICN);
        }

        private void LookupTriggers_RefreshLookups(object sender, EventArgs e)
        {
            try
            {
                Lookups.RefreshLookups();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// When the view manager goes away this form closes itself, which runs the FormClosing
        /// handler (layout save, unsubscribes), and then disposes itself; errors are traced, not
        /// shown.
        /// </summary>
        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            try
            {
                this.Close();
                this.Dispose();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of the ViewManager: " + ex.ToHumanReadableString(), this.GetType().Name);
            }
        }

        private void _InterchangeListForm_SummaryRequest(object sender, SummaryRequestEventArgs e)
        {
        }

        private void InterchangeModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Once this module window has closed, the view manager is asked to show its map forms.
            this._ViewManager.RequestShowMapForms();
        }

        private void InterchangeModuleDockParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing is cancelled whenever the data manager says the current interchange
                // cannot be changed; returning here skips both the layout save and the
                // unsubscribes.
                e.Cancel = !this._InterchangeDataManager.CanChangeCurrentInterchange();

                if (e.Cancel)
                {
                    return;
                }

                // GetTempFileName is used only for a unique file name; that name is placed under
                // the local app data path, where the dock layout XML is written.
                string temp = Path.Combine(CoreUtils.LocalAppDataPath, Path.GetFileName(Path.GetTempFileName()));
                try
                {
                    //Persistence of the formstate will be saving the location, but not any docking state, since we can't effectively
                    //bind that to the form via standard Form state bindings, we have to serialize it manually.
                    this._DockPanel.SaveAsXml(temp);

                    //write to settings and continue on
                    string xml = File.ReadAllText(temp);
                    // The XML string goes into settings, where ApplyDockPanelState reads it back
                    // on the next Shown.
                    this._Settings.DockPanelStateXML = xml;
                }
                finally
                {
                    // Running in finally means the static lookup event and layer selection
                    // handlers are removed even when saving the layout throws.
                    LookupTriggers.RefreshLookups -= this.LookupTriggers_RefreshLookups;
                    this._DetachLayerSelectionChanged?.Invoke();

                    try
                    {
                        // A failed delete of the temp file is only traced, so it never blocks
                        // closing.
                        File.Delete(temp);
                    }
                    catch (Exception ex)
                    {

                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + temp + " : " + ex.ToHumanReadableString(), this.GetType().Name);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is shown to the user; e.Cancel keeps whatever value was set
                // above.
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // The form state is bound and applied first, and the dock layout is restored after
                // it.
                this._Settings.ModuleFormState.BindTo(this);
                this._Settings.ModuleFormState.Apply();

                //Apply the saved DockPanel state
                this.ApplyDockPanelState();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _InterchangeDetailsForm_PrintInterchangeRequested(string ICN)
        {
            this.OnPrintInterchangeRequested(ICN);
        }

        /// <summary>
        /// Builds the default layout: the list window, the docs window auto-hidden on the right
        /// edge, and element details, with interchange details then docked to the right side of the
        /// element details pane.
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            this.InterchangeListForm.Show(this._DockPanel);
            DockPane listPane;
            listPane = this.InterchangeListForm.Pane;

            this.DocForm.Show(this._DockPanel, DockState.DockRightAutoHide);

            this.ElementDetailsForm.Show(this._DockPanel);
            DockPane elementPane = this.ElementDetailsForm.Pane;

            this.InterchangeDetailsForm.Show(this._DockPanel);
            this.InterchangeDetailsForm.DockTo(elementPane, DockStyle.Right, 1);
        }

        private void ApplyDockPanelState()
        {
            // An empty or null string means no saved layout, so the default is built instead.
            string xml = this._Settings.DockPanelStateXML;

            //If it's blank, we're using the default
            if (IsNullOrEmpty(xml))
            {
                ApplyDefaultDockPanelState();
                return;
            }


            //Keep track of what forms we load, so we can validate if the state file was read correctly
            List<Type> loadedForms = new List<Type>();


            // LoadFromXml calls this once per persisted window; each known type string maps to its
            // lazy property and is recorded, while an unrecognised string returns null.
            DeserializeDockContent getForm = persistString =>
            {
                if (persistString == typeof(InterchangeListForm).ToString())
                {
                    loadedForms.Add(typeof(InterchangeListForm));
                    return this.InterchangeListForm;
                }
                if (persistString == typeof(DocsForm).ToSafeString())
                {
                    loadedForms.Add(typeof(DocsForm));
                    return this.DocForm;
                }
                if (persistString == typeof(ElementsDetailsForm).ToString())
                {
                    loadedForms.Add(typeof(ElementsDetailsForm));
                    return this.ElementDetailsForm;
                }
                if (persistString == typeof(InterchangeDetailsForm).ToString())
                {
                    loadedForms.Add(typeof(InterchangeDetailsForm));
                    return this.InterchangeDetailsForm;
                }
                return null;
            }
               ;

            // The full layout XML is written to the trace to help diagnose a bad restore.
            Trace.WriteLine("Using the following dock panel state: " + Environment.NewLine + xml, this.GetType().Name);
            //Load the panel's docking
            using (MemoryStream ms = new MemoryStream())
            using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
            {
                // The text is written as UTF-16 and flushed, and the stream is rewound, because
                // LoadFromXml reads from the current position, which is at the end after writing.
                sw.Write(xml);
                sw.Flush();
                ms.Seek(0, SeekOrigin.Begin);
                this._DockPanel.LoadFromXml(ms, getForm);
            }
            //Now validate the load state was fine
            Type[] expectedLoadedForms =
            {
            typeof(InterchangeListForm),
            typeof(ElementsDetailsForm),
            typeof(InterchangeDetailsForm),
            typeof(DocsForm)
        };

            // Every one of the four windows must have come back from the XML. For example, XML
            // naming only the list and docs windows leaves ElementsDetailsForm missing, which
            // triggers the reset below.
            foreach (Type t in expectedLoadedForms)
            {
                if (!loadedForms.Contains(t))
                {
                    // If the state is bad, revert back to default docking with a message
                    string msg = @"It appears that the docked/floating state of the interchange module's windows has become corrupted. " + Environment.NewLine + Environment.NewLine
                                 + @"Reverting to default layout now." + Environment.NewLine + Environment.NewLine +
                                 "If you continue to receive this message, please contact technical support.";

                    // The user is warned before the saved layout is discarded.
                    MessageBox.Show(this, msg, "Reverting DockPanel State", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Disposing through the field avoids creating a form only to dispose it, and
                    // setting the property to null detaches handlers so ApplyDefaultDockPanelState
                    // builds fresh instances.
                    this._InterchangeListForm?.Dispose();
                    this.InterchangeListForm = null;


                    this._ElementDetailsForm?.Dispose();
                    this.ElementDetailsForm = null;


                    this._InterchangeDetailsForm?.Dispose();
                    this.InterchangeDetailsForm = null;


                    this._DocsForm?.Dispose();
                    this.DocForm = null;

                    // Clearing the saved XML means a later restore starts from the default unless
                    // a new layout is saved on closing.
                    this._Settings.DockPanelStateXML = Empty;

                    this.ApplyDefaultDockPanelState();
                    return;
                }
            }
        }

       

        /// <summary>
        /// Tells the shared module code that this host belongs to the interchange module.
        /// </summary>
        public RoadsoftModuleType Module => RoadsoftModuleType.Interchange;
        private void Form_DockStateChanged(object sender, EventArgs e)
        {
            // This handler is attached to this form's own DockStateChanged, and the explicit
            // interface member returns this form's DockState, so the cast reads that state.
            IModuleDockParent ss = (IModuleDockParent)sender;
            switch (ss.DockState)
            {
                case DockState.Unknown:
                    break;
                case DockState.Float:
                    break;
                case DockState.DockLeft:
                    break;
                case DockState.DockRight:
                    break;
                case DockState.DockTop:
                    break;
                case DockState.DockBottom:
                    break;
                case DockState.Document:
                    break;
                case DockState.Hidden:
                    return;
                case DockState.DockTopAutoHide:
                    break;
                case DockState.DockLeftAutoHide:
                    break;
                case DockState.DockBottomAutoHide:
                    break;
                case DockState.DockRightAutoHide:
                    break;
            }

            
        }

        /// <summary>
        /// Reads the view's current active layer rather than the sender. When anything is selected,
        /// the last selected UID becomes the current interchange's ICN; for UIDs [12, 47] that is
        /// "47". An empty selection changes nothing.
        /// </summary>
        public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
        {
             if (this._ViewManager.CurrentView.ActiveLayer.SelectedUIDs.Any())
             {
                 this._InterchangeDataManager.SetCurrentInterchangeByICN(this._ViewManager.CurrentView.ActiveLayer.SelectedUIDs.Last().ToString());
             }
        }
        /// <summary>
        /// Teardown order is components, data manager, view manager subscription, then each child
        /// form. Each step has its own try, so one failure is traced and the rest still run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.components?.Dispose();

                try
                {
                    this._InterchangeDataManager.Dispose();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of the InterchangeDataManager: " + ex.ToHumanReadableString(), this.GetType().Name);
                }

                try
                {
                    // Setting null through the property detaches the Disposed handler, so
                    // disposing the view manager later does not call back into this disposed form.
                    this.ViewManager = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") setting this.ViewManager = null: " + ex.ToHumanReadableString(), this.GetType().Name);
                }

                try
                {
                    // The field is disposed directly, then the property is set to null to drop its
                    // event subscription; the other child forms follow the same pattern.
                    this._InterchangeListForm?.Dispose();
                    this.InterchangeListForm = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the InterchangeList form: " + ex.ToHumanReadableString(), this.GetType().Name);
                }

                try
                {
                    this._ElementDetailsForm?.Dispose();
                    this.ElementDetailsForm = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the Element-Details form: " + ex.ToHumanReadableString(), this.GetType().Name);
                }

                try
                {
                    this._InterchangeDetailsForm?.Dispose();
                    this.InterchangeDetailsForm = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the Interchange Details form: " + ex.ToHumanReadableString(), this.GetType().Name);
                }

            }

            // The base dispose runs last, whether or not disposing is true.
            base.Dispose(disposing);
        }
    }
}
