/*
 * Provides the design-time behavior of a MellaRa ribbon. Initialize creates a RibbonDesignHelper,
 * an adorner with glyphs, an in-place editor form and a main floatie toolbar, then registers for
 * selection changes. On each selection change the helper's item lists are rebuilt, and a floatie
 * owner is created for any selected tab, group or item that lacks one. Owners are looked up by
 * their framework Element, and every Add*FloatieOwner call first removes owners already keyed to
 * that element. The IFloatieController members allow one secondary FloatieForm at a time: help is
 * hidden on all floaties while it is open and restored when it closes. Menu, verb and smart-tag
 * edits go through component change notifications or designer transactions, and Dispose tears all
 * of this down.
 */
using System;
using C1.Framework;
using C1.Util.Design.Floaties;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using static C1.Win.Ribbon.Localization.DesignStrings;
using C1.Win.Localization.Design;
using C1.Util.Licensing;
using C1.Win.Ribbon.Localization;

namespace C1.Win.Ribbon.Design
{
    /// <summary>
    /// Acts as the ribbon's control designer, the client the ribbon calls back at design time, and
    /// the host and controller for its floaties. When no helper is created, it falls back to plain
    /// ControlDesigner behavior.
    /// </summary>
    internal class MellaRaDesigner : ControlDesigner, IRibbonClientDesigner, IFloatieController, IFloatieHost
    {
        #region Private fields

        /// <summary>
        /// Supplies the designer services and tracks the hovered and pressed items. It stays null
        /// for an inherited read-only ribbon or when Create returns null, so most members check it
        /// before use, and Dispose sets it back to null.
        /// </summary>
        private RibbonDesignHelper _handler;
        /// <summary>
        /// Holds every ribbon glyph. Initialize adds it to the BehaviorService and Dispose removes
        /// it.
        /// </summary>
        private Adorner _adorner;

        private MellaRa _ribbon;
        /// <summary>
        /// Floatie owners for the design-surface elements, created lazily by AddFloatieOwner. It is
        /// null until the first add and is set back to null in Dispose, so every reader checks for
        /// null.
        /// </summary>
        private List<RibbonFloatieActions> _floatieOwners;

        private MainFloatie _mainFloatie;
        /// <summary>
        /// The single secondary form opened from a floatie. ShowFloatieForm closes any previous one
        /// before storing the new one, and FloatieFormClosed clears it.
        /// </summary>
        private FloatieForm _floatieForm;
        private InplaceEditorForm _inplaceForm;

        private bool _initialized;
        /// <summary>
        /// One-shot flag set by UpdateFloatieDeactivated. The next FloatieFormClosed skips
        /// restoring help and then resets it, so it affects one close only.
        /// </summary>
        private bool _floatieDeactivated;
        private bool _floatieFormShown;
        private bool _dropDownVisible;
        private bool _inplaceFormVisible;

        #endregion // Private fields

        #region IRibbonClientDesigner members

        /// <summary>
        /// True only after Initialize has created the helper, glyphs and main floatie. It stays
        /// false for an inherited read-only ribbon.
        /// </summary>
        bool IRibbonClientDesigner.Initialized
        {
            get { return _initialized; }
        }

        bool IRibbonClientDesigner.UndoInProgress
        {
            get
            {
                // The UndoEngine is looked up on every read. If the host offers none, this reports
                // false.
                UndoEngine ue = (UndoEngine)_handler.DesignerHost.GetService(typeof(UndoEngine));
                return (ue != null && ue.UndoInProgress);
            }
        }

        IComponentChangeService IRibbonClientDesigner.ChangeService
        {
            get { return _handler.ComponentChangeService; }
        }

        /// <summary>
        /// Passes on the helper's answer; callers treat false as a refused change and stop.
        /// </summary>
        bool IRibbonClientDesigner.Changing(Component component, PropertyDescriptor pd)
        {
            return _handler.NotifyChanging(component, pd);
        }

        void IRibbonClientDesigner.Changed(Component component, PropertyDescriptor pd)
        {
            _handler.NotifyChanged(component, pd);
        }

        IDesignerHost IRibbonClientDesigner.DesignerHost
        {
            get { return _handler.DesignerHost;}
        }

        ISelectionService IRibbonClientDesigner.SelectionService
        {
            get { return _handler.SelectionService; }
        }

        void IRibbonClientDesigner.ResetGlyphsIfNotHovered()
        {
            _handler.ClearUnlessContainer();
        }

        void IRibbonClientDesigner.DeselectQatItem(object item)
        {
            // The cast requires an IRibbonItem; any other object type makes it throw
            // InvalidCastException.
            _handler.ReplaceItem((IRibbonItem)item);
        }

        void IRibbonClientDesigner.SmartClear(RibbonGroup group)
        {
            _handler.ClearGroupItems(group);
        }

        void IRibbonClientDesigner.SmartClear(RibbonTab tab)
        {
            _handler.ClearTabGroups(tab);
        }

        void IRibbonClientDesigner.SmartClear(RibbonContextualTabGroup tabGroup)
        {
            _handler.ClearContextualTabs(tabGroup);
        }

        void IRibbonClientDesigner.ClearFloatieOwners()
        {
            ClearFloatieOwners();
        }

        /// <summary>
        /// Same pattern as the other Add*FloatieOwner members: drop owners already keyed to the
        /// element, then add and attach a new one, so repeated calls never stack duplicates.
        /// Nothing happens while there is no helper.
        /// </summary>
        void IRibbonClientDesigner.AddQatFloatieOwner(RibbonQat qat)
        {
            if (_handler != null)
            {
                RemoveFloatieOwner(qat.XRibbonElement);

                RibbonFloatieActions floatieOwner = new QatFloatie(qat);
                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);
            }
        }

        void IRibbonClientDesigner.AddConfigToolBarFloatieOwner(RibbonConfigToolBar configToolBar)
        {
            if (_handler != null)
            {
                RemoveFloatieOwner(configToolBar.XRibbonElement);

                RibbonFloatieActions floatieOwner = new ConfigToolBarFloatieProvider(configToolBar);
                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);
            }
        }

        void IRibbonClientDesigner.AddTopToolBarFloatieOwner(RibbonTopToolBar topToolBar)
        {
            if (_handler != null)
            {
                RemoveFloatieOwner(topToolBar.XRibbonElement);

                RibbonFloatieActions floatieOwner = new RibbonTopToolBarFloatie(topToolBar);
                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);
            }
        }

        void IRibbonClientDesigner.AddBottomToolBarFloatieOwner(RibbonBottomToolBar bottomToolBar)
        {
            if (_handler != null)
            {
                RemoveFloatieOwner(bottomToolBar.XRibbonElement);

                RibbonFloatieActions floatieOwner = new BottomToolBarFloatieProvider(bottomToolBar);
                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);
            }
        }

        void IRibbonClientDesigner.AddAppMenuFloatieOwner(RibbonApplicationMenu appMenu)
        {
            if (_handler != null)
            {
                RemoveFloatieOwner(appMenu.XRibbonElement);

                RibbonFloatieActions floatieOwner = new ApplicationMenuFloatie(appMenu);
                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);
            }
        }

        void IRibbonClientDesigner.AddStatusBarPaneFloatieOwner(bool isRightPane)
        {
        }

        void IRibbonClientDesigner.AddTabGroupFloatieOwner(RibbonContextualTabGroup tabGroup)
        {
            AddTabGroupFloatieOwner(tabGroup);
        }

        void IRibbonClientDesigner.AddTabFloatieOwner(RibbonTab tab)
        {
            AddTabFloatieOwner(tab);
        }

        void IRibbonClientDesigner.AddGroupFloatieOwner(RibbonGroup group)
        {
            AddGroupFloatieOwner(group);
        }

        void IRibbonClientDesigner.AddItemFloatieOwner(RibbonItem item)
        {
            AddItemFloatieOwner(item);
        }

        void IRibbonClientDesigner.RemoveFloatieOwner(object element)
        {
            // The argument must be a C1.Framework.Element or null; any other type makes the cast
            // throw.
            RemoveFloatieOwner((C1.Framework.Element) element);
        }

        void IRibbonClientDesigner.SelectComponent(Component component)
        {
            // Clearing the selection first makes the selection really change even when the
            // component was already the only one selected. This way
            // SelectionService_SelectionChanged runs and rebuilds the item lists and floatie
            // owners.
            _handler.SelectionService.SetSelectedComponents(new IComponent[0], SelectionTypes.Replace);
            _handler.SelectionService.SetSelectedComponents(new IComponent[] { component }, SelectionTypes.Replace);
        }

        #endregion // IRibbonClientDesigner members

        #region IFloatieController members

        /// <summary>
        /// Set true by BeforeShowFloatieForm and false by AfterHideFloatieForm, and also writable
        /// by the floatie framework through the interface.
        /// </summary>
        bool IFloatieController.FloatieFormShown
        {
            get { return _floatieFormShown; }
            set { _floatieFormShown = value; }
        }

        bool IFloatieController.DropDownVisible
        {
            get { return _dropDownVisible; }
            set { _dropDownVisible = value; }
        }

        /// <summary>
        /// Read by ControlSelected, which reports no selection while the in-place editor is
        /// visible.
        /// </summary>
        bool IFloatieController.InplaceFormVisible
        {
            get { return _inplaceFormVisible; }
            set { _inplaceFormVisible = value; }
        }

        InplaceEditorForm IFloatieController.InplaceForm
        {
            get { return _inplaceForm; }
        }

        /// <summary>
        /// Marks the coming close of the floatie form as caused by deactivation, so
        /// FloatieFormClosed leaves help hidden.
        /// </summary>
        void IFloatieController.UpdateFloatieDeactivated()
        {
            _floatieDeactivated = true;
        }

        void IFloatieController.HideMainFloatie()
        {
            if (_mainFloatie != null)
            {
                _mainFloatie.IsOpen = false;
            }
        }

        void IFloatieController.ShowError(Exception e)
        {
            MessageBox.Show(MiscStrings.UnableToChange + e.Message, MiscStrings.MellaRaDesigner);
        }

        /// <summary>
        /// Anchors the new form under the clicked item, or under the floatie itself when no item is
        /// given, then clamps it to the screen's working area. Example: right edge 1920, p.X 1800,
        /// form width 300 gives 2100 &gt; 1920, so p.X becomes 1620. Only the right and bottom
        /// edges are clamped.
        /// </summary>
        void IFloatieController.ShowFloatieForm(FloatieBase floatie, ToolStripItem floatieItem, FloatieForm form)
        {
            if (_floatieForm != null)
            {
                // Closing a shown form raises FormClosed, so FloatieFormClosed clears the old
                // form's owner state before the new form is stored.
                _floatieForm.Close();
            }

            // With an item, its bottom-left corner is converted from tool-strip to screen
            // coordinates; without one, the floatie's own bottom-left corner is used.
            Point p = (floatieItem == null)
                ? new Point(floatie.Bounds.Left, floatie.Bounds.Bottom)
                : floatie.ToolStrip.PointToScreen(new Point(floatieItem.Bounds.Left, floatieItem.Bounds.Bottom));
            Rectangle r = Screen.FromPoint(p).WorkingArea;
            if (p.X + form.Width > r.Right)
            {
                p.X = r.Right - form.Width;
            }
            if (p.Y + form.Height > r.Bottom)
            {
                p.Y = r.Bottom - form.Height;
            }

            // Making the floatie the owner lets FloatieFormClosed find it again through Owner and
            // reset InOwnerDropDown.
            form.Owner = floatie;
            form.TopMost = true;
            floatie.InOwnerDropDown = true;
            _floatieForm = form;
            // The handler unsubscribes itself when it runs, so each form carries exactly one
            // subscription.
            _floatieForm.FormClosed += FloatieFormClosed;
            _floatieForm.Location = p;
            _floatieForm.AttachOwner(_handler);

            (this as IFloatieController).BeforeShowFloatieForm();
            _floatieForm.Show();
        }

        /// <summary>
        /// Runs when the user closes the form and also when CloseFloatieForm, Dispose or a new
        /// ShowFloatieForm closes it. It only acts while a form is stored, so it does nothing on a
        /// repeated call.
        /// </summary>
        private void FloatieFormClosed(object sender, FormClosedEventArgs e)
        {
            if (_floatieForm != null)
            {
                _floatieForm.FormClosed -= FloatieFormClosed;

                FloatieBase floatie = _floatieForm.Owner as FloatieBase;
                if (floatie != null)
                {
                    floatie.InOwnerDropDown = false;
                }
                _floatieForm = null;

                // Help comes back only when the close was not caused by deactivation. The flag is
                // cleared either way.
                if (!_floatieDeactivated)
                {
                    (this as IFloatieController).AfterHideFloatieForm();
                }
                _floatieDeactivated = false;
            }
        }

        /// <summary>
        /// Does nothing when no form is open. The closing handler runs during Close, and the field
        /// is also cleared here.
        /// </summary>
        void IFloatieController.CloseFloatieForm()
        {
            if (_floatieForm != null)
            {
                _floatieForm.Close();
                _floatieForm = null;
            }
        }

        /// <summary>
        /// Requires the main floatie, which Initialize creates through CreateMainFloatie. Hides
        /// help on it and on every owner, then invalidates the BehaviorService so the glyphs
        /// repaint without help text.
        /// </summary>
        void IFloatieController.BeforeShowFloatieForm()
        {
            (this as IFloatieController).FloatieFormShown = true;
            _mainFloatie.ShowHelp = false;
            if (_floatieOwners != null)
            {
                for (int i = 0; i < _floatieOwners.Count; i++)
                {
                    _floatieOwners[i].HideHelp();
                }
            }
            _handler.BehaviorService.Invalidate();

        }

        /// <summary>
        /// Mirrors BeforeShowFloatieForm in reverse order. It checks the main floatie for null, so
        /// it stays harmless after Dispose.
        /// </summary>
        void IFloatieController.AfterHideFloatieForm()
        {
            (this as IFloatieController).FloatieFormShown = false;
            if (_floatieOwners != null)
            {
                for (int i = 0; i < _floatieOwners.Count; i++)
                {
                    _floatieOwners[i].ShowHelp();
                }
            }
            if (_mainFloatie != null)
            {
                _mainFloatie.ShowHelp = true;
            }
            _handler.BehaviorService.Invalidate();
        }

        #endregion // IFloatieController members

        /// <summary>
        /// Returns the live list itself, which may be null before any owner is added.
        /// </summary>
        internal List<RibbonFloatieActions> FloatieOwners
        {
            get { return _floatieOwners; }
        }

        /// <summary>
        /// Attaches every registered owner to the given helper. Initialize calls it directly, or
        /// from LoadComplete when the host is still loading.
        /// </summary>
        internal void CreatePopupFloaties(RibbonDesignHelper handler)
        {
            if (_floatieOwners != null)
            {
                for (int i = 0; i < _floatieOwners.Count; i++)
                {
                    _floatieOwners[i].Attach(handler);
                }
            }
        }

        /// <summary>
        /// Each owner is disposed before the list is emptied. The list object is kept so later adds
        /// reuse it.
        /// </summary>
        internal void ClearFloatieOwners()
        {
            if (_floatieOwners != null)
            {
                for (int i = 0; i < _floatieOwners.Count; i++)
                {
                    _floatieOwners[i].Dispose();
                }
                _floatieOwners.Clear();
            }
        }

        /// <summary>
        /// Compares elements by reference and returns the first matching owner, or null.
        /// SelectionService_SelectionChanged uses it to avoid recreating owners that already exist.
        /// </summary>
        internal RibbonFloatieActions GetFloatieOwner(C1.Framework.Element element)
        {
            if (_floatieOwners != null)
            {
                foreach (RibbonFloatieActions floatieOwner in _floatieOwners)
                {
                    if (floatieOwner.Element == element)
                    {
                        return floatieOwner;
                    }
                }
            }
            return null;
        }

        internal void AddTabGroupFloatieOwner(RibbonContextualTabGroup tabGroup)
        {
            if (_handler != null)
            {
                // Contextual tab groups are keyed by XTabGroup rather than XRibbonElement.
                RemoveFloatieOwner(tabGroup.XTabGroup);

                RibbonFloatieActions floatieOwner = new RibbonContextualTabGroupDesigner(tabGroup);
                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);
            }
        }

        internal void AddTabFloatieOwner(RibbonTab tab)
        {
            if (_handler != null)
            {
                RemoveFloatieOwner(tab.XRibbonTab);

                RibbonFloatieActions floatieOwner = new global::RibbonTabDesigner(tab);
                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);
            }
        }

        /// <summary>
        /// Registers two owners for every group, a design floatie and a drag handler, both attached
        /// to the same helper.
        /// </summary>
        internal void AddGroupFloatieOwner(RibbonGroup group)
        {
            if (_handler != null)
            {
                RemoveFloatieOwner(group.XRibbonGroup);

                RibbonFloatieActions floatieOwner = new RibbonGroupDesigner2(group);
                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);

                floatieOwner = new RibbonGroupDragHandler(group);
                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);
            }
        }

        /// <summary>
        /// Picks the owner type by testing the item against a fixed sequence of types; the first
        /// match wins, and RibbonItemDesigner is the fallback for every other item. Example: a
        /// RibbonSeparator gets a QatSeparatorFloatie unless it also matches an earlier type in the
        /// chain.
        /// </summary>
        internal void AddItemFloatieOwner(RibbonItem item)
        {
            if (_handler != null)
            {
                RemoveFloatieOwner(item.XRibbonElement);

                RibbonFloatieActions floatieOwner;

                if (item is RibbonQat)
                {
                    floatieOwner = new QatFloatie((RibbonQat) item);
                }
                else if (item is RibbonConfigToolBar)
                {
                    floatieOwner = new ConfigToolBarFloatieProvider((RibbonConfigToolBar) item);
                }
                else if (item is RibbonTopToolBar)
                {
                    floatieOwner = new RibbonTopToolBarFloatie((RibbonTopToolBar) item);
                }
                else if (item is RibbonBottomToolBar)
                {
                    floatieOwner = new BottomToolBarFloatieProvider((RibbonBottomToolBar) item);
                }
                else if (item is RibbonApplicationMenu)
                {
                    floatieOwner = new ApplicationMenuFloatie((RibbonApplicationMenu) item);
                }
                else if (item is RibbonControlHost)
                {
                    floatieOwner = new ControlHostDesigner((RibbonControlHost) item);
                }
                else if (item is RibbonToggleGroup)
                {
                    floatieOwner = new RibbonToggleGroupDesigner((RibbonToggleGroup) item);
                }
                else if (item is RibbonToolBar)
                {
                    floatieOwner = new RibbonToolBarFloatie((RibbonToolBar) item);
                }
                else if (item is RibbonSeparator)
                {
                    floatieOwner = new QatSeparatorFloatie((RibbonSeparator) item);
                }
                else if (item is RibbonQatGroupButton)
                {
                    floatieOwner = new QatGroupButtonFloatie((RibbonQatGroupButton) item);
                }
                else
                {
                    floatieOwner = new global::RibbonItemDesigner(item);
                }

                AddFloatieOwner(floatieOwner);
                floatieOwner.Attach(_handler);
            }
        }

        /// <summary>
        /// Neither attaches the owner nor checks for duplicates; callers remove existing owners
        /// first and attach afterwards.
        /// </summary>
        internal void AddFloatieOwner(RibbonFloatieActions floatieOwner)
        {
            if (_floatieOwners == null)
            {
                _floatieOwners = new List<RibbonFloatieActions>();
            }
            _floatieOwners.Add(floatieOwner);
        }

        /// <summary>
        /// Every owner whose Element matches is disposed and removed, not just the first one.
        /// </summary>
        internal void RemoveFloatieOwner(C1.Framework.Element element)
        {
            if (_floatieOwners != null)
            {
                // The loop runs backwards so RemoveAt does not shift the indices still to be
                // visited.
                for (int i = _floatieOwners.Count - 1; i >= 0; i--)
                {
                    if (_floatieOwners[i].Element == element)
                    {
                        _floatieOwners[i].Dispose();
                        _floatieOwners.RemoveAt(i);
                    }
                }
            }
        }

        #region Overrides

        /// <summary>
        /// The ribbon is stored before base.Initialize runs. A ribbon inherited read-only gets no
        /// helper, so every override below falls back to base behavior.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            _ribbon = (MellaRa) component;
            base.Initialize(component);
            if (this.InheritanceAttribute != InheritanceAttribute.InheritedReadOnly)
            {
                _handler = RibbonDesignHelper.Create(_ribbon, this);
                if (_handler != null)
                {
                    _adorner = new Adorner();
                    _handler.BehaviorService.Adorners.Add(_adorner);

                    _adorner.Glyphs.Add(new ToggleGroupGlyph(_handler));
                    _adorner.Glyphs.Add(new ToolBarGlyph(_handler));
                    _adorner.Glyphs.Add(new RibbonQatGlyph(_handler));
                    _adorner.Glyphs.Add(new TopToolBarGlyph(_handler));
                    _adorner.Glyphs.Add(new RibbonBottomToolBarGlyph(_handler));
                    _adorner.Glyphs.Add(new RibbonConfigToolBarGlyph(_handler));
                    _adorner.Glyphs.Add(new RibbonDesignGlyph(_handler));
                    _adorner.Glyphs.Add(new TextGlyph(_handler));

                    // Every selection change rebuilds the helper's item lists and floatie owners;
                    // Dispose unhooks this handler.
                    _handler.SelectionService.SelectionChanged += SelectionService_SelectionChanged;
                    _inplaceForm = new InplaceEditorForm(_handler);

                    Verbs.Add(new DesignerVerb(MiscStrings.LoadRibbonTemplate, LoadRibbonTemplate));
                    Verbs.Add(new DesignerVerb(MiscStrings.SaveRibbonTemplate, SaveRibbonTemplate));
                    Verbs.Add(new DesignerVerb(MiscStrings.AboutMellaRa, ShowAboutBox));

                    // The main floatie must exist before _initialized is set and before any
                    // floatie form can open, because BeforeShowFloatieForm uses it.
                    CreateMainFloatie();
                    _initialized = true;

                    _handler.StartTimer();
                    // While the host is loading, attaching the popup floaties is put off until
                    // LoadComplete.
                    if (!_handler.DesignerHost.Loading)
                    {
                        CreatePopupFloaties(_handler);
                    }
                    else
                    {
                        _handler.DesignerHost.LoadComplete += DesignerHost_LoadComplete;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the helper so nothing happens if the designer was disposed before loading
        /// finished.
        /// </summary>
        private void DesignerHost_LoadComplete(object sender, EventArgs e)
        {
            if (_handler != null)
            {
                CreatePopupFloaties(_handler);
            }
        }
        
        /// <summary>
        /// Stops the timer first, then disposes owners and closes the forms, then restores standard
        /// commands and removes the adorner and selection hook. Setting _handler to null at the end
        /// turns later callbacks that check it into no-ops.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _handler != null)
            {
                _handler.StopTimer();
                if (_floatieOwners != null)
                {
                    ClearFloatieOwners();
                    _floatieOwners = null;
                }
                if (_inplaceForm != null)
                {
                    _inplaceForm.Close();
                    _inplaceForm = null;
                }
                if (_floatieForm != null)
                {
                    _floatieForm.Close();
                    _floatieForm = null;
                }
                if (_mainFloatie != null)
                {
                    _mainFloatie.Dispose();
                    _mainFloatie = null;
                }
                _handler.RestoreStandardCommands();
                _handler.BehaviorService.Adorners.Remove(_adorner);
                _handler.SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
                _handler = null;
            }
            base.Dispose(disposing);
        }

        
        /// <summary>
        /// Runs only when a new ribbon is created on the design surface, not when an existing one
        /// is loaded from code.
        /// </summary>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);

            // the config toolbar and the application menu are built on first use: build them now
            GC.KeepAlive(_ribbon.ConfigToolBar);
            GC.KeepAlive(_ribbon.ApplicationMenu);

            CreateInitialLayout();
        }

        /// <summary>
        /// Adds one tab holding one group and selects it, but only when the ribbon has no tabs yet.
        /// No change notifications are raised here.
        /// </summary>
        private void CreateInitialLayout()
        {
            if (_ribbon.Tabs.Count == 0)
            {
                RibbonTab tab = new RibbonTab();
                tab.InitializeNew();
                _ribbon.Tabs.Add(tab);

                RibbonGroup group = new RibbonGroup();
                group.InitializeNew();
                tab.Groups.Add(group);

                _ribbon.SelectedTab = tab;
            }
        }
        #endregion // Overrides

        /// <summary>
        /// Wraps the whole load in a changing/changed pair on the ribbon. If the change service is
        /// missing, no dialog is shown. If Changing refuses, nothing is loaded. Changed is raised
        /// even when Load reports bad XML.
        /// </summary>
        internal void LoadRibbonTemplate(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = ".xml";
                dlg.Filter = MiscStrings.XmlFileMask;
                dlg.Title = MiscStrings.LoadRibbonTemplate;
                IComponentChangeService ccs = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                if (ccs != null && dlg.ShowDialog() == DialogResult.OK)
                {

                    if (!Changing(ccs))
                    {
                        return;
                    }

                    if (!_ribbon.Load(dlg.FileName))
                    {
                        MessageBox.Show(MiscStrings.BadRibbonXml, dlg.Title);
                    }

                    Changed(ccs);
                }

            }
        }

        /// <summary>
        /// Suggests "ribbon" with an .xml extension. Saving raises no change notifications.
        /// </summary>
        internal void SaveRibbonTemplate(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = ".xml";
                dlg.FileName = "ribbon";
                dlg.Filter = MiscStrings.XmlFileMask;
                dlg.Title = MiscStrings.SaveRibbonTemplate;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _ribbon.Save(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// Hides the smart-tag panel for the ribbon before showing the About box.
        /// </summary>
        internal void ShowAboutBox(object sender, EventArgs e)
        {
            if (_handler != null)
            {
                _handler.ActionUIService.HideUI(_ribbon);
            }

            ProviderInfo.ShowAboutBox(Component);
        }

        /// <summary>
        /// A null member descriptor reports a change to the component as a whole. An
        /// InvalidOperationException from the host becomes a message box and a false return, which
        /// stops the caller.
        /// </summary>
        private bool Changing(IComponentChangeService ccs)
        {
            try
            {
                ccs.OnComponentChanging(Component, null);
                return true;
            }
            catch (InvalidOperationException ex)
            {
                (this as IFloatieController).ShowError(ex);
                return false;
            }
        }

        private void Changed(IComponentChangeService ccs)
        {
            ccs.OnComponentChanged(Component, null, null, null);
        }

        /// <summary>
        /// Rebuilds both of the helper's item lists from scratch. It keeps only IRibbonItems that
        /// belong to this ribbon and are not the ribbon itself, then repaints the adorner.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            if (_handler != null)
            {
                _handler.ActionUIService.HideUI(_ribbon);
                _handler.ItemsBackup.Clear();
                _handler.Items.Clear();
                foreach (object component in _handler.SelectionService.GetSelectedComponents())
                {
                    IRibbonItem item = component as IRibbonItem;
                    if (item != null && item.RibbonControl == _ribbon && item != _ribbon)
                    {
                        _handler.ItemsBackup.Add(item);
                        // If the selected item is the pressed one, Items gets the hovered item
                        // instead. ItemsBackup always keeps the item that was actually selected.
                        if (item == _handler.PressedItem)
                        {
                            item = _handler.HoveredItem;
                        }
                        _handler.Items.Add(item);
                        // Only tabs, groups and RibbonItems get owners here. Other IRibbonItem
                        // kinds are still added to both lists.
                        if (GetFloatieOwner(item.ThisElement) == null)
                        {
                            if (item is RibbonTab)
                            {
                                AddTabFloatieOwner((RibbonTab)item);
                            }
                            else if (item is RibbonGroup)
                            {
                                AddGroupFloatieOwner((RibbonGroup)item);
                            }
                            else if (item is RibbonItem)
                            {
                                AddItemFloatieOwner((RibbonItem)item);
                            }
                        }
                    }
                }
                _adorner.Invalidate();
                // Standard commands are replaced while any ribbon item is selected and restored
                // when none is.
                if (_handler.ItemsBackup.Count == 0)
                {
                    _handler.RestoreStandardCommands();
                }
                else
                {
                    _handler.ReplaceStandardCommands();
                }
                _handler.ClearUnlessContainer();
            }
        }

        #region Main floatie code

        #region Main floatie creation

        /// <summary>
        /// Builds the main floatie: an actions drop-down with template load and save, a separator,
        /// add-tab and add-contextual-group items, then an item-visibility button and a localize
        /// button.
        /// </summary>
        protected virtual void CreateMainFloatie()
        {
            _mainFloatie = new MainFloatie(this);
            _mainFloatie.HelpVisibleChanged += new EventHandler(FloatieHelpVisibleChanged);

            ToolStripDropDownButton actionsButton = new ToolStripDropDownButton();
            actionsButton.Image = ImageUtil.FloatieActions;
            // Opening the drop-down closes any open floatie form. While it is open,
            // DropDownVisible stays true until DropDownClosed clears it.
            actionsButton.DropDownOpening += new EventHandler(actionsButton_DropDownOpening);
            actionsButton.DropDownClosed += new EventHandler(actionsButton_DropDownClosed);
            actionsButton.ToolTipText = MiscStrings.Actions;
            _mainFloatie.Items.Add(actionsButton);

            ToolStripMenuItem loadTemplateMenuItem = new ToolStripMenuItem();
            loadTemplateMenuItem.Image = ImageUtil.LoadTemplate;
            loadTemplateMenuItem.Click += new EventHandler(LoadRibbonTemplate);
            loadTemplateMenuItem.Text = MiscStrings.LoadRibbonTemplate;
            actionsButton.DropDown.Items.Add(loadTemplateMenuItem);

            ToolStripMenuItem saveRibbonTemplateMenuItem = new ToolStripMenuItem();
            saveRibbonTemplateMenuItem.Image = ImageUtil.SaveTemplate;
            saveRibbonTemplateMenuItem.Click +=new EventHandler(SaveRibbonTemplate);
            saveRibbonTemplateMenuItem.Text = MiscStrings.SaveRibbonTemplate;
            actionsButton.DropDown.Items.Add(saveRibbonTemplateMenuItem);

            actionsButton.DropDown.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem addTabMenuItem = new ToolStripMenuItem();
            addTabMenuItem.Image = ImageUtil.RibbonTab;
            addTabMenuItem.Click +=new EventHandler(addTabMenuItem_Click);
            addTabMenuItem.Text = MiscStrings.AddTab;
            actionsButton.DropDown.Items.Add(addTabMenuItem);

            ToolStripMenuItem addTabGroupMenuItem = new ToolStripMenuItem();
            addTabGroupMenuItem.Image = ImageUtil.RibbonContextualTabGroup;
            addTabGroupMenuItem.Click += new EventHandler(addTabGroupMenuItem_Click);
            addTabGroupMenuItem.Text = MiscStrings.AddContextualTabGroup;
            actionsButton.DropDown.Items.Add(addTabGroupMenuItem);

            ToolStripButton itemVisibilityButton = new ToolStripButton();
            itemVisibilityButton.Image = ImageUtil.ItemVisibility;
            itemVisibilityButton.Click += new EventHandler(OnItemVisibilityButtonClick);
            itemVisibilityButton.ToolTipText = MiscStrings.HideShowItems;
            _mainFloatie.Items.Add(itemVisibilityButton);

            ToolStripButton localizeButton = new ToolStripButton();
            localizeButton.Image = ImageUtil.FloatieLocalize2;
            localizeButton.ToolTipText = DesignLocalizationStrings.Localizer.DesignActionCaption;
            localizeButton.Click += new EventHandler(OnLocalizeButtonClick);
            _mainFloatie.Items.Add(localizeButton);
        }

        #endregion // 'Main floatie creation

        /// <summary>
        /// Mirrors the main floatie's help visibility into IsLayoutDirty. When help becomes
        /// visible, the helper text is set to the ribbon's ToString and the surface is redrawn.
        /// </summary>
        internal void FloatieHelpVisibleChanged(object sender, EventArgs e)
        {
            if (_handler != null)
            {
                _handler.IsLayoutDirty = ((MainFloatie) sender).HelpVisible;
                if (_handler.IsLayoutDirty)
                {
                    _handler.SetTextAndInvalidate(_ribbon.ToString());
                }
            }
        }

        private void actionsButton_DropDownOpening(object sender, EventArgs e)
        {
            (this as IFloatieController).CloseFloatieForm();
            (this as IFloatieController).DropDownVisible = true;
        }

        private void actionsButton_DropDownClosed(object sender, EventArgs e)
        {
            (this as IFloatieController).DropDownVisible = false;
        }
        
        /// <summary>
        /// Adds a tab with one group inside a single transaction, so one undo removes both. If the
        /// Tabs change is refused, the unused tab is disposed and the transaction cancelled before
        /// anything is added.
        /// </summary>
        private void addTabMenuItem_Click(object sender, EventArgs e)
        {
            DesignerTransaction t = _handler.DesignerHost.CreateTransaction(C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.AddTab);
            RibbonTab tab = new RibbonTab();
            tab.InitializeNew();

            if (!_handler.NotifyChangingByName("Tabs"))
            {
                tab.Dispose();
                t.Cancel();
                return;
            }

            _ribbon.Tabs.Add(tab);
            _handler.NotifyChangedByName("Tabs");

            RibbonGroup group = new RibbonGroup();
            group.InitializeNew();

            // The group is added through the tab's Groups descriptor so the change is recorded
            // against the tab.
            PropertyDescriptor pd = TypeDescriptor.GetProperties(tab).Find("Groups", false);
            _handler.NotifyChanging(tab, pd);
            tab.Groups.Add(group);
            _handler.NotifyChanged(tab, pd);

            t.Commit();

            // The new tab is selected after Commit, so the selection is not part of the
            // transaction.
            _ribbon.SelectedTab = tab;
        }

        /// <summary>
        /// Same pattern as addTabMenuItem_Click, one level deeper: a contextual group, a tab inside
        /// it and a group inside the tab, all undone as one transaction.
        /// </summary>
        private void addTabGroupMenuItem_Click(object sender, EventArgs e)
        {
            DesignerTransaction t = _handler.DesignerHost.CreateTransaction(C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.AddContextualTabGroup);
            RibbonContextualTabGroup tabGroup = new RibbonContextualTabGroup();
            tabGroup.InitializeNew();

            if (!_handler.NotifyChangingByName("ContextualTabGroups"))
            {
                tabGroup.Dispose();
                t.Cancel();
                return;
            }

            _ribbon.ContextualTabGroups.Add(tabGroup);
            _handler.NotifyChangedByName("ContextualTabGroups");

            RibbonTab tab = new RibbonTab();
            tab.InitializeNew();

            PropertyDescriptor pd = TypeDescriptor.GetProperties(tabGroup).Find("Tabs", false);
            _handler.NotifyChanging(tabGroup, pd);
            tabGroup.Tabs.Add(tab);
            _handler.NotifyChanged(tabGroup, pd);

            RibbonGroup group = new RibbonGroup();
            group.InitializeNew();

            pd = TypeDescriptor.GetProperties(tab).Find("Groups", false);
            _handler.NotifyChanging(tab, pd);
            tab.Groups.Add(group);
            _handler.NotifyChanged(tab, pd);

            t.Commit();

            _ribbon.SelectedTab = tab;
        }

        /// <summary>
        /// Opens the item tree editor as the floatie form, anchored under the clicked button.
        /// </summary>
        private void OnItemVisibilityButtonClick(object sender, EventArgs e)
        {
            (this as IFloatieController).ShowFloatieForm(_mainFloatie, sender as ToolStripItem, new TreeDesignerFloatieForm(_ribbon));
        }
  
        private void OnColorButtonClick(object sender, EventArgs e)
        {
            (this as IFloatieController).ShowFloatieForm(_mainFloatie, sender as ToolStripItem, new ColorFloatieEditor(_ribbon));
        }

        /// <summary>
        /// Marks the main floatie as being in an owner drop-down for the duration of the localize
        /// action. The finally block resets it even if Localize throws.
        /// </summary>
        private void OnLocalizeButtonClick(object sender, EventArgs e)
        {
            try
            {
                _mainFloatie.InOwnerDropDown = true;
                LocalizeActionList.Localize(this);
            }
            finally
            {
                _mainFloatie.InOwnerDropDown = false;
            }


        }
        
        #endregion // Main floatie code

        #region IFloatieHost implementation

        Control IFloatieHost.Control
        {
            get { return _ribbon; }
        }

        /// <summary>
        /// True only with a helper, the smart designer enabled and the in-place editor hidden, and
        /// when any selected component is an IRibbonItem of this ribbon. Unlike
        /// SelectionService_SelectionChanged, the ribbon itself is not excluded here.
        /// </summary>
        bool IFloatieHost.ControlSelected
        {
            get
            {
                if (_handler != null && RibbonDesignHelper.IsEnabled && !(this as IFloatieController).InplaceFormVisible)
                {
                    foreach (object component in _handler.SelectionService.GetSelectedComponents())
                    {
                        IRibbonItem item = component as IRibbonItem;
                        if (item != null && item.RibbonControl == _ribbon)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        Form IFloatieHost.OwnerForm
        {
            get { return _ribbon.FindForm(); }
        }

        IDesignerEventService IFloatieHost.DesignerEventService
        {
            get 
            {
                // Without a helper no event service is available, so null is returned.
                if (_handler != null)
                {
                    return _handler.DesignerEventService;
                }
                return null;
            }
        }

        /// <summary>
        /// False without a helper; otherwise true while the cursor is inside the ribbon's display
        /// rectangle.
        /// </summary>
        bool IFloatieHost.InsideOwner
        {
            get { return _handler != null && _handler.IsCursorInRect(_ribbon.DisplayRectangle); }
        }

        Point IFloatieHost.Position
        {
            // The screen point 8 pixels right of and 7 pixels above the ribbon's client origin.
            get { return _ribbon.PointToScreen(new Point(8, -7)); }
        }

        double IFloatieHost.Opacity
        {
            get { return 1d; }
        }

 
        void IFloatieHost.OnFloatieShowing()
        {
        }

        void IFloatieHost.OnFloatieHidden()
        {
        }
        
        #endregion // IFloatieHost implementation

        #region Overrides

        /// <summary>
        /// With a helper, starting a drag only selects the ribbon rather than beginning the base
        /// move operation. OnMouseDragEnd likewise skips the base call in that case.
        /// </summary>
        protected override void OnMouseDragBegin(int x, int y)
        {
            if (_handler != null)
            {
                _handler.SelectionService.SetSelectedComponents(new IComponent[] {Component}, SelectionTypes.Auto);
            }
            else
            {
                base.OnMouseDragBegin(x, y);
            }
        }

        protected override void OnMouseDragEnd(bool cancel)
        {
            if (_handler == null)
            {
                base.OnMouseDragEnd(cancel);
            }
        }

        /// <summary>
        /// Adds a design-only EnableSmartDesigner property, hidden from serialization, that the
        /// property grid reads from this designer instead of the ribbon.
        /// </summary>
        protected override void PreFilterProperties(IDictionary props)
        {
            base.PreFilterProperties(props);
            if (_handler != null)
            {
                props["EnableSmartDesigner"] = TypeDescriptor.CreateProperty(GetType(), "EnableSmartDesigner", 
                    typeof(bool), CategoryAttribute.Design, DesignOnlyAttribute.Yes, new DefaultValueAttribute(true),
                    new C1DescriptionAttribute("MellaRa.EnableSmartDesigner", "Specifies whether the smart designer behavior is enabled."),
                    new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden));
            }
        }

        /// <summary>
        /// Backed by a static flag, so a change applies to every designer that reads
        /// RibbonDesignHelper.IsEnabled, not just this ribbon.
        /// </summary>
        public bool EnableSmartDesigner
        {
            get { return RibbonDesignHelper.IsEnabled; }
            set { RibbonDesignHelper.IsEnabled = value; }
        }

        /// <summary>
        /// Returning true for clicks on tab headers passes the mouse message to the ribbon, so tabs
        /// can be switched on the design surface.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            if (_ribbon.HitTest(_ribbon.PointToClient(point)) is XRibbonTab)
            {
                return true;
            }
            return base.GetHitTest(point);
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                // Removes only bottom-edge sizing and keeps the other rules the base designer
                // allows.
                return base.SelectionRules & ~SelectionRules.BottomSizeable;
            }
        }

        /// <summary>
        /// Lists the components that belong with the ribbon for designer operations such as copy
        /// and delete. The tooltip and image lists are added only when set, the five built-in parts
        /// are always added, and collection members only when sited.
        /// </summary>
        public override ICollection AssociatedComponents
        {
            get
            {
                ArrayList ar = new ArrayList();
                if (_ribbon.SuperTooltip != null)
                {
                    ar.Add(_ribbon.SuperTooltip);
                }
                if (_ribbon.SmallImageList != null)
                {
                    ar.Add(_ribbon.SmallImageList);
                }
                if (_ribbon.LargeImageList != null)
                {
                    ar.Add(_ribbon.LargeImageList);
                }
                ar.Add(_ribbon.Qat);
                ar.Add(_ribbon.ApplicationMenu);
                ar.Add(_ribbon.TopToolBar);
                ar.Add(_ribbon.BottomToolBar);
                ar.Add(_ribbon.ConfigToolBar);
                foreach (RibbonTab tab in _ribbon.Tabs)
                {
                    if (tab.Site != null)
                    {
                        ar.Add(tab);
                    }
                }
                foreach (RibbonContextualTabGroup tabGroup in _ribbon.ContextualTabGroups)
                {
                    if (tabGroup.Site != null)
                    {
                        ar.Add(tabGroup);
                    }
                }
                foreach (RibbonItem item in _ribbon.QatItemsHolder)
                {
                    if (item.Site != null)
                    {
                        ar.Add(item);
                    }
                }
                foreach (RibbonItem item in _ribbon.ContextMenuItems)
                {
                    if (item.Site != null)
                    {
                        ar.Add(item);
                    }
                }
                return ar;
            }
        }

        /// <summary>
        /// Order sets the smart-tag layout: the ribbon list first, then the base lists, then the
        /// localize list.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection res = new DesignerActionListCollection();
                res.Add(new RibbonActionList(this, _handler));
                res.AddRange(base.ActionLists);
                res.Add(new LocalizeActionList(Control, this));
                return res;
            }
        }
        
        #endregion //Overrides

        #region Nested classes

        /// <summary>
        /// Smart-tag panel for the ribbon. Its method and property items refer to members by name,
        /// so those public member names must stay in step with the strings in GetSortedActionItems.
        /// </summary>
        internal class RibbonActionList : DesignerActionList
        {
            MellaRaDesigner _designer;
            private RibbonDesignHelper _handler;

            internal RibbonActionList(MellaRaDesigner designer, RibbonDesignHelper handler) : base(designer._ribbon)
            {
                _designer = designer;
                _handler = handler;
            }

            [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
            public enum QatLocation
            {
                AboveRibbon, BelowRibbon
            }

            private MellaRa Ribbon
            {
                get { return _designer._ribbon; }
            }

            /// <summary>
            /// EnableSmartDesigner is offered only when a helper exists; the other entries are
            /// always shown.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection items = new DesignerActionItemCollection();
                items.Add(new DesignerActionMethodItem(this, "LoadRibbonTemplate",
                    MiscStrings.LoadRibbonTemplate, "XmlTemplate"));
                items.Add(new DesignerActionMethodItem(this, "SaveRibbonTemplate",
                    MiscStrings.SaveRibbonTemplate, "XmlTemplate"));
                items.Add(new DesignerActionPropertyItem("QatLocationProp", MiscStrings.QatLocation, "Appearance"));
                items.Add(new DesignerActionPropertyItem("HideTabHeaderRow", MiscStrings.HideTabHeaderRow,
                    "Appearance"));
                if (_handler != null)
                {
                    items.Add(new DesignerActionPropertyItem("EnableSmartDesigner", MiscStrings.EnableSmartDesigner, "SmartDesigner"));
                }
                items.Add(new DesignerActionMethodItem(this,
                    "ShowAboutBox", MiscStrings.AboutMellaRa, "OtherCategory"));
                return items;
            }

            public bool EnableSmartDesigner
            {
                get { return RibbonDesignHelper.IsEnabled; }
                set { RibbonDesignHelper.IsEnabled = value; }
            }

            /// <summary>
            /// Maps the Qat's BelowRibbon flag to the enum. Example: BelowRibbon true reads as
            /// BelowRibbon.
            /// </summary>
            public QatLocation QatLocationProp
            {
                get
                {
                    return !Ribbon.Qat.BelowRibbon ? QatLocation.AboveRibbon : QatLocation.BelowRibbon;
                }
                set
                {
                    // The change is announced as a change to the ribbon's Qat property, wrapped
                    // around the descriptor write on the Qat itself. A refused change returns
                    // without writing.
                    string propName = "Qat";
                    var oldQat = Ribbon.Qat;
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(oldQat).Find("BelowRibbon", false);
                    if (_handler != null)
                    {
                        if (!_handler.NotifyChangingByName(propName)) return;
                    }

                    // Written through the descriptor rather than the property so the change
                    // service sees it.
                    pd.SetValue(Ribbon.Qat, value == QatLocation.BelowRibbon);
                    if (_handler != null)
                    {
                        _handler.NotifyChangedByName(propName);
                    }
                    
                }
            }

            public bool HideTabHeaderRow
            {
                get { return Ribbon.HideTabHeaderRow; }
                set 
                {
                    // Going through the descriptor lets the change be recorded for undo and
                    // serialization; if the property is not found, nothing changes.
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(Ribbon).Find("HideTabHeaderRow", false);
                    if (pd != null)
                    {
                        pd.SetValue(Ribbon, value);
                    }
                }

            }

            [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", 
                MessageId = "System.ComponentModel.Design.DesignerActionUIService.ShowError(System.String,System.String)")]
            public void LoadRibbonTemplate()
            {
                // Runs the designer's own load, with its change notifications and error handling.
                _designer.LoadRibbonTemplate(null, EventArgs.Empty);
            }

            public void SaveRibbonTemplate()
            {
                _designer.SaveRibbonTemplate(null, EventArgs.Empty);
            }

            /// <summary>
            /// Same steps as the designer's ShowAboutBox: hide the smart-tag panel, then show the
            /// About box for the ribbon.
            /// </summary>
            public void ShowAboutBox()
            {
                if (_handler != null)
                {
                    _handler.ActionUIService.HideUI(Ribbon);
                }

                ProviderInfo.ShowAboutBox(Component);
            }
        }
        #endregion // Nested classes
    }
}
