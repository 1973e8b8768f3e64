/*
 * Gives the C1FlexViewerDialog component its design-time behaviour: selection changes hide the
 * smart-tag panel, the panel offers Localize and About actions, and the property grid is trimmed.
 * New dialogs start with Dpi scaling at 96x96. AutoScaleMode and AutoScaleDimensions are shadowed.
 * PreFilterProperties swaps their descriptors for ones bound to this designer's private
 * properties. The ShouldSerialize methods of those properties then use the _initializing flag and
 * the ShadowProperties entry to decide what gets written to code.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.Localization.Design;

namespace C1.Win.FlexViewer.Design
{
    /// <summary>
    /// Component designer for the C1FlexViewerDialog.
    /// </summary>
    internal class FlexViewerDialogDesigner : ComponentDesigner
    {
        private C1FlexViewerDialog _fvd;
        private ISelectionService _ss;
        private DesignerActionUIService _actionUIService;
        private IDesignerHost _dh;
        /// <summary>
        /// True only while base.Initialize runs, so both ShouldSerialize methods report false
        /// during that call.
        /// </summary>
        private bool _initializing = false;

        #region Designer Integration

        public override void Initialize(IComponent component)
        {
            // The cast throws InvalidCastException if this designer is attached to any other
            // component type.
            _fvd = (C1FlexViewerDialog)component;
            _initializing = true;
            base.Initialize(component);
            _initializing = false;

            ISite site = _fvd.Site;
            if (site != null)
            {
                _dh = (IDesignerHost)site.GetService(typeof(IDesignerHost));

                if (_dh != null)
                {
                    _actionUIService =
                        (DesignerActionUIService)_dh.GetService(typeof(DesignerActionUIService));

                    if (_actionUIService != null)
                    {
                        // Add an event handler in case the selection
                        // service changes. This can happen when a user
                        // is editing a file other than the main .designer.cs file.
                        _ss = (ISelectionService)_dh.GetService(typeof(ISelectionService));
                        // The handler is attached only after the action UI service was found, so
                        // SelectionService_SelectionChanged can use that service without a null
                        // check.
                        if (_ss != null)
                        {
                            _ss.SelectionChanged +=
                                new System.EventHandler(SelectionService_SelectionChanged);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a newly created component.
        /// </summary>
        /// <param name="defaultValues">
        /// An IDictionary that is used to set the default values of the component
        /// properties.
        /// </param>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            // A new dialog starts at the 96x96 baseline before its scaling mode is chosen.
            _fvd.AutoScaleDimensions = new SizeF(96f, 96f);
            // Recording Dpi in ShadowProperties makes ShouldSerializeAutoScaleMode return true, so
            // a freshly dropped dialog writes its scaling mode to code.
            ShadowProperties["AutoScaleMode"] = AutoScaleMode.Dpi;
            _fvd.AutoScaleMode = AutoScaleMode.Dpi;
        }

        /// <summary>
        /// Since the control is a moving target, the designer needs
        /// to hide the Action Panel while the control is being moved.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, System.EventArgs e)
        {
            _actionUIService.HideUI(_fvd);
        }

        /// <summary>
        /// Clean up the selection changed event handler when the
        /// designer is disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ss != null)
                {
                    // A new delegate for the same method and target compares equal, so this
                    // removes the handler added in Initialize.
                    _ss.SelectionChanged -= new
                        System.EventHandler(SelectionService_SelectionChanged);
                }
            }

            base.Dispose(disposing);
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection actions = new DesignerActionListCollection();
                // This designer's actions come first in the smart-tag panel, followed by any from
                // the base designer.
                actions.Add(new FlexViewerDialogActionList(this));
                actions.AddRange(base.ActionLists);
                return actions;
            }
        }

        #endregion

        #region ** PreFilterProperties

        protected override void PreFilterProperties(IDictionary props)
        {
            base.PreFilterProperties(props);

            //remove unneeded properties since they are not relevant
            props.Remove("AcceptButton");
            // Removing a key the dictionary lacks does nothing, so a name absent from the
            // component's properties is harmless here.
            props.Remove("AccessibleDescription");
            props.Remove("AccessibleName");
            props.Remove("AccessibleRole");
            props.Remove("AllowDrop");
            props.Remove("Anchor");
            props.Remove("AutoScroll");
            props.Remove("AutoScrollMargin");
            props.Remove("AutoScrollMinSize");
            props.Remove("AutoSize");
            props.Remove("AutoSizeMode");
            props.Remove("AutoValidate");
            props.Remove("BackgroundImage");
            props.Remove("BackgroundImageLayout");
            props.Remove("CancelButton");
            props.Remove("CausesValidation");
            props.Remove("ContextMenuStrip");
            props.Remove("Cursor");
            props.Remove("Dock");
            props.Remove("Enabled");
            props.Remove("Font");
            props.Remove("ForeColor");
            props.Remove("IsMdiContainer");
            props.Remove("MainMenuStrip");
            props.Remove("UseWaitCursor");
            props.Remove("Visible");

            // Recreating the descriptor with the designer type as its component type routes get
            // and set to the private AutoScaleDimensions property below and its ShouldSerialize
            // method. The Visible attribute lets the serializer write the value.
            var pd = (PropertyDescriptor)props["AutoScaleDimensions"];
            if (pd != null)
                props["AutoScaleDimensions"] = TypeDescriptor.CreateProperty(typeof(FlexViewerDialogDesigner), pd, new Attribute[] { new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible) });

            pd = (PropertyDescriptor)props["AutoScaleMode"];
            // AutoScaleMode is rerouted the same way and is also forced browsable so it shows in
            // the property grid.
            if (pd != null)
                props["AutoScaleMode"] = TypeDescriptor.CreateProperty(typeof(FlexViewerDialogDesigner), pd, 
                    new Attribute[] { new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible), new BrowsableAttribute(true) });
        }

        private SizeF AutoScaleDimensions
        {
            // Reports the dialog's current dimensions, which depend on the active scale mode, and
            // Empty when no dialog is attached.
            get { return _fvd?.CurrentAutoScaleDimensions ?? SizeF.Empty; }
            set
            {
                if (_fvd != null)
                    _fvd.AutoScaleDimensions = value;
            }
        }

        private bool ShouldSerializeAutoScaleDimensions()
        {
            // Dimensions are written only for modes that scale, so None and Inherit skip them.
            return !_initializing && AutoScaleMode != AutoScaleMode.None && AutoScaleMode != AutoScaleMode.Inherit;
        }

        private AutoScaleMode AutoScaleMode
        {
            get { return _fvd?.AutoScaleMode ?? AutoScaleMode.Inherit; }
            set
            {
                // Stored in ShadowProperties on every set, even when the value is unchanged,
                // because ShouldSerializeAutoScaleMode checks only for the entry's presence.
                ShadowProperties["AutoScaleMode"] = value;
                if (_fvd != null && _fvd.AutoScaleMode != value)
                {
                    _fvd.AutoScaleMode = value;
                    // While the designer host is loading, the deserialized dimensions are kept.
                    // After a user change, the stored dimensions are reset to what the new mode
                    // measures now.
                    if (_dh != null && !_dh.Loading)
                        _fvd.AutoScaleDimensions = _fvd.CurrentAutoScaleDimensions;
                }
            }
        }

        private bool ShouldSerializeAutoScaleMode()
        {
            return !_initializing && ShadowProperties.Contains("AutoScaleMode");
        }

        #endregion

        #region ActionList

        /// <summary>
        /// Provides design-time support for basic operations
        /// in a designer action list.
        /// </summary>
        internal class FlexViewerDialogActionList : DesignerActionList
        {
            #region Private Fields

            private FlexViewerDialogDesigner _designer;
            private C1FlexViewerDialog _fvd;

            #endregion

            #region Constructor

            /// <summary>
            /// The base list targets designer.Component, the same object held in _fvd.
            /// </summary>
            public FlexViewerDialogActionList(FlexViewerDialogDesigner designer)
                : base(designer.Component)
            {
                this._designer = designer;
                this._fvd = designer._fvd;

            }

            #endregion

            #region Verbs

            public override DesignerActionItemCollection GetSortedActionItems()
            {
                // DesignerActionMethodItem finds Localize and ShowAboutBox by these name strings,
                // so renaming either public method breaks its panel entry. The final true also
                // lists each item as a designer verb.
                return new DesignerActionItemCollection()
                {
                    new DesignerActionMethodItem(this, "Localize", Localization.DesignStrings.Localize, "Design", true),
                    new DesignerActionMethodItem(this, "ShowAboutBox", Localization.DesignStrings.AboutC1FlexViewer, "Design", true)
                };
            }

            public void Localize()
            {
                LocalizeActionList.Localize(this._designer);
            }

            public void ShowAboutBox()
            {
                _designer.ShowAboutBox();
            }

            #endregion
        }

        /// <summary>
        /// Hides the smart-tag panel, when the service was found, before showing the dialog's about
        /// box.
        /// </summary>
        private void ShowAboutBox()
        {
            if (_actionUIService != null)
                _actionUIService.HideUI(_fvd);
            _fvd.ShowAboutBox();
        }

        #endregion
    }
}
