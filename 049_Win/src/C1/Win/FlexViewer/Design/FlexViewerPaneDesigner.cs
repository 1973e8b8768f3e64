using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using C1.Win.Localization.Design;

namespace C1.Win.FlexViewer.Design
{
    /// <summary>
    /// Control designer for the C1FlexViewerPane.
    /// </summary>
    internal class FlexViewerPaneDesigner : ControlDesigner
    {
        /// <summary>
        /// Set in Initialize before base.Initialize, so every later member can rely on it being the
        /// pane this designer was created for.
        /// </summary>
        private C1FlexViewerPane _fvp;
        private ISelectionService _ss;
        private DesignerActionUIService _actionUIService;
        private IDesignerHost _dh;

        #region Designer Integration

        /// <summary>
        /// Services are looked up through the site's designer host; if any link is missing, the
        /// selection handler is not attached.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            _fvp = (C1FlexViewerPane)component;
            base.Initialize(component);

            ISite site = _fvp.Site;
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
                        if (_ss != null)
                        {
                            // Attached only when the action UI service exists, since the handler
                            // calls HideUI on it without a null check.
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

            ISupportInitialize init = _fvp;
            if (init != null)
            {
                // An empty BeginInit/EndInit pair still runs the pane's end-of-initialization
                // handling once for a new component.
                init.BeginInit();
                init.EndInit();
            }
        }

        /// <summary>
        /// Since the control is a moving target, the designer needs
        /// to hide the Action Panel while the control is being moved.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, System.EventArgs e)
        {
            // Called on every selection change, so the smart-tag panel closes whenever focus
            // shifts.
            _actionUIService.HideUI(_fvp);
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
                    // Removing a new delegate works because delegates to the same method on the
                    // same instance compare equal.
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
                actions.Add(new FlexViewerPaneActionList(this));
                actions.AddRange(base.ActionLists);
                return actions;
            }
        }

        /// <summary>
        /// The panel is hidden before the modal about box opens, so it is not left floating over
        /// the dialog.
        /// </summary>
        private void ShowAboutBox()
        {
            if (_actionUIService != null)
                _actionUIService.HideUI(_fvp);
            _fvp.ShowAboutBox();
        }

        #endregion

        #region ActionList

        /// <summary>
        /// Provides design-time support for basic operations
        /// in a designer action list.
        /// </summary>
        internal class FlexViewerPaneActionList : DesignerActionList
        {
            #region Private Fields

            private FlexViewerPaneDesigner _designer;
            private C1FlexViewerPane _fvp;

            #endregion

            #region Constructor

            internal FlexViewerPaneActionList(FlexViewerPaneDesigner designer)
                : base(designer._fvp)
            {
                this._designer = designer;
                this._fvp = designer._fvp;
            }

            #endregion

            #region Verbs

            public override DesignerActionItemCollection GetSortedActionItems()
            {
                // Unlike the viewer and dialog, the pane offers only the about box item, with no
                // Localize action.
                return new DesignerActionItemCollection()
                {
                    new DesignerActionMethodItem(this, "ShowAboutBox", Localization.DesignStrings.AboutC1FlexViewer, "Design", true)
                };
            }

            public void ShowAboutBox()
            {
                _designer.ShowAboutBox();
            }

            #endregion
        }

        #endregion
    }
}
