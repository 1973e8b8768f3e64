using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using C1.Win.Localization.Design;

namespace C1.Win.FlexViewer.Design
{
    /// <summary>
    /// Control designer for the C1FlexViewer.
    /// </summary>
    internal class FlexViewerDesigner : ControlDesigner
    {
        /// <summary>
        /// Set in Initialize before base.Initialize, so every later member can rely on it being the
        /// viewer this designer was created for.
        /// </summary>
        private C1FlexViewer _fv;
        private ISelectionService _ss;
        private DesignerActionUIService _actionUIService;
        private IDesignerHost _dh;

        #region Designer Integration

        /// <summary>
        /// Services are looked up through the site's designer host; when there is no site, no host,
        /// no action UI service or no selection service, the selection handler is simply never
        /// attached.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            _fv = (C1FlexViewer)component;
            base.Initialize(component);

            ISite site = _fv.Site;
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
            // Base defaults are applied first so the Dock value set below is not overwritten by
            // them.
            base.InitializeNewComponent(defaultValues);

            // change default properties
            ISupportInitialize init = _fv;
            if (init != null)
            {
                // Dock is changed inside a BeginInit/EndInit pair so the viewer handles the new
                // docking as one initialization step.
                init.BeginInit();
                _fv.Dock = System.Windows.Forms.DockStyle.Fill;
                init.EndInit();
            }
        }

        /// <summary>
        /// Since the control is a moving target, the designer needs
        /// to hide the Action Panel while the control is being moved.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, System.EventArgs e)
        {
            // Called on every selection change, not only when this viewer is moved, so the
            // smart-tag panel closes whenever focus shifts.
            _actionUIService.HideUI(_fv);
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
                // _ss stays null when Initialize never subscribed, so nothing is removed in that
                // case.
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
                // The viewer's own list is added first so its items come before those inherited
                // from the base designer.
                actions.Add(new FlexViewerActionList(this));
                actions.AddRange(base.ActionLists);
                return actions;
            }
        }

        private void ShowAboutBox()
        {
            // The panel is hidden before the modal about box opens, so it is not left floating
            // over the dialog.
            if (_actionUIService != null)
                _actionUIService.HideUI(_fv);
            _fv.ShowAboutBox();
        }

        #endregion

        #region ActionList

        /// <summary>
        /// Provides design-time support for basic operations
        /// in a designer action list.
        /// </summary>
        internal class FlexViewerActionList : DesignerActionList
        {
            #region Private Fields

            private FlexViewerDesigner _designer;
            private C1FlexViewer _fv;

            #endregion

            #region Constructor

            /// <summary>
            /// Built from the designer's _fv, so it must only be created after Initialize has run.
            /// </summary>
            internal FlexViewerActionList(FlexViewerDesigner designer)
                : base(designer._fv)
            {
                this._designer = designer;
                this._fv = designer._fv;
            }

            #endregion

            #region Verbs

            public override DesignerActionItemCollection GetSortedActionItems()
            {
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

        #endregion
    }
}
