/*
 * Design-time support for the main grid: context-menu verbs for column editing, field retrieval,
 * clearing and layout files; a smart-tag action list; and an adorner glyph on the behavior
 * service. It listens to the component change service so that a change of DataSource or DataView
 * rebuilds the smart-tag list, and a PropBag change checks whether any column uses expressions
 * and, if so, adds an expression editor reference to the Visual Studio project. Services are
 * looked up in Initialize and looked up again when the designer host finishes loading, and Dispose
 * unhooks the events and removes the adorner. Column edits are announced through NotifyGridChanged
 * so the designer re-serializes the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using C1.Util;
using System.Drawing.Design;
using C1.Win.GaldaTia.Designer;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace C1.Win.GaldaTia
{
    internal class GridDesigner : ControlDesigner
    {
        private Assembly _assembly;
        private DesignerVerb _autoFillVerb;
        private DesignerVerb _retriverFieldVerb;
        private DesignerVerb _clearFieldVerb;
        private DesignerVerb _columnEditor;
        private DesignerVerb _saveLayout;
        private DesignerVerb _loadLayout;

        private DesignerActionListCollection _actionLists;
        private IDesignerHost _designerHost;
        private IComponentChangeService _changeService;
        private ISelectionService _selectionService;
        internal BehaviorService behaviorService;
        internal DesignerActionUIService actionUIService;
        internal Adorner adorner;
        private GridAdornerGlyph _splitGlyph;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            _assembly = Assembly.GetAssembly(component.GetType());

            // Each verb field is paired with a handler: _autoFillVerb retrieves fields,
            // _columnEditor adds absent fields, _retriverFieldVerb clears fields, and
            // _clearFieldVerb opens the column editor. OnContextMenu toggles the Retrieve Fields
            // and Clear Fields verbs through these fields.
            _autoFillVerb = new DesignerVerb(Localization.DesignStrings.RetrieveFields,
                new EventHandler(OnClickRetrieveFields));
            _columnEditor = new DesignerVerb(Localization.DesignStrings.AddAbsentFields,
                new EventHandler(OnClickAutoFillFields));
            _retriverFieldVerb = new DesignerVerb(Localization.DesignStrings.ClearFields,
                new EventHandler(OnClickClearFields));
            _clearFieldVerb = new DesignerVerb(Localization.DesignStrings.Design,
                new EventHandler(OnClickColumnEditor));
            _saveLayout = new DesignerVerb(Localization.DesignStrings.SaveLayout,
                new EventHandler(OnClickSaveLayout));
            _loadLayout = new DesignerVerb(Localization.DesignStrings.LoadLayout,
                new EventHandler(OnClickLoadLayout));

            // The context menu lists the verbs in the order they are added here.
            Verbs.Add(_columnEditor);
            Verbs.Add(_autoFillVerb);
            Verbs.Add(_retriverFieldVerb);
            Verbs.Add(_clearFieldVerb);
            Verbs.Add(_saveLayout);
            Verbs.Add(_loadLayout);

            Verbs.Add(new DesignerVerb(Localization.DesignStrings.AboutTrueDBGrid, new EventHandler(this.OnClickAbout)));
            GaldaTia grid = Component as GaldaTia;
            if (grid != null)
            {
                ((BaseGrid.Frame)grid).UpdateLayout();
            }

            _designerHost = GetService(typeof (IDesignerHost)) as IDesignerHost;
            // The handler re-fetches the services once loading is complete.
            _designerHost.LoadComplete += new EventHandler(OnDesignerHostLoadComplete);

            _changeService = GetService(typeof (IComponentChangeService)) as IComponentChangeService;
            if (_changeService != null)
            {
                _changeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
            }

            _selectionService = GetService(typeof (ISelectionService)) as ISelectionService;
            behaviorService = GetService(typeof (BehaviorService)) as BehaviorService;
            actionUIService = GetService(typeof (DesignerActionUIService)) as DesignerActionUIService;

            LoadAdorner();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_designerHost != null)
                {
                    // Unsubscribing with a new delegate instance works because delegates compare
                    // equal when target and method match.
                    _designerHost.LoadComplete -= new EventHandler(OnDesignerHostLoadComplete);
                }
                if (_changeService != null)
                {
                    _changeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
                }
                if (adorner != null && behaviorService != null)
                {
                    // The adorner is removed from the behavior service and its glyphs cleared, so
                    // nothing keeps drawing or hit-testing for this disposed designer.
                    behaviorService.Adorners.Remove(adorner);
                    adorner.Glyphs.Clear();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Occurs when the designer is fully loaded.
        /// </summary>
        private void OnDesignerHostLoadComplete(object sender, EventArgs e)
        {
            if (_changeService != null)
            {
                // The old subscription is dropped first so that a service that stays the same does
                // not end up with two handlers.
                _changeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
            }

            _changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (_changeService != null)
            {
                _changeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
            }
            _selectionService = GetService(typeof (ISelectionService)) as ISelectionService;
            behaviorService = GetService(typeof(BehaviorService)) as BehaviorService;
            actionUIService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
        }

        /// <summary>
        /// Occurs when a component's property value has changed.
        /// </summary>
        private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            // The change service reports changes for every component on the form; only changes to
            // this grid are handled.
            if (e.Component == Control)
            {
                if (e.Member != null)
                {
                    switch (e.Member.Name)
                    {
                        case "DataSource":
                        case "DataView":
                            // A new data source changes which fields the smart tag can offer, so
                            // the panel is hidden, its action list replaced with a fresh one and
                            // the panel refreshed.
                            actionUIService.HideUI(Control);
                            ActionLists.Clear();
                            ActionLists.Add(new GridActionList2(this, Control as GaldaTia));
                            actionUIService.Refresh(Control);
                            break;
                        case "PropBag":
                            // PropBag is the member NotifyGridChanged reports, so column edits
                            // arrive here and get their expressions checked.
                            CheckExpressionPropertyChanged(e.Component as GaldaTia);
                            if (actionUIService == null)
                                break;
                            actionUIService.Refresh(Control);
                            break;
                        default:
                            if (actionUIService == null)
                                break;
                            actionUIService.Refresh(Control);
                            break;
                    }
               }
                else
                    actionUIService.Refresh(Control);
            }
        }
        private void LoadAdorner()
        {
            // Without a behavior service no adorner or glyph is created, and Dispose then has
            // nothing to remove.
            if (behaviorService != null)
            {
                adorner = new Adorner();
                behaviorService.Adorners.Add(adorner);
                _splitGlyph = new GridAdornerGlyph(behaviorService, _changeService, _selectionService, this, adorner);
                adorner.Glyphs.Add(_splitGlyph);
            }
        }
        protected override void OnContextMenu(int x, int y)
        {
            GaldaTia grid = Control as GaldaTia;
            if (grid != null)
            {
                // Retrieve Fields needs a data source; Clear Fields is offered only when the
                // column layout is marked Modified.
                _autoFillVerb.Enabled = (grid.dataSource != null);
                _retriverFieldVerb.Enabled = (grid.columnLayoutState == LayoutEnum.Modified);
            }
            if (actionUIService != null)
            {
                // The smart-tag panel is hidden so it does not stay open over the context menu.
                actionUIService.HideUI(Control);
            }
            base.OnContextMenu(x, y);
        }

        #region ActionLists
        /// <summary>
        /// Gets the design-time action lists supported by the 
        /// component associated with the designer.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once on first access; OnComponentChanged later clears and refills this
                // same collection when the data source changes.
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.Add(new GridActionList2(this, (GaldaTia)Control));
                }
                return _actionLists;
            }
        }

        private void OnClickAbout(object sender, EventArgs e)
        {
            C1.Util.Licensing.ProviderInfo.ShowAboutBox(Component);
        }
        private void OnClickAutoFillFields(object sender, EventArgs e)
        {
            GaldaTia grid = Control as GaldaTia;
            if (grid != null)
            {
                grid.SyncColumnsToSource();
                NotifyGridChanged();
            }
        }

        private void OnClickClearFields(object sender, EventArgs e)
        {
            GaldaTia grid = Control as GaldaTia;
            if (grid != null)
            {
                grid.ClearAllColumns();
                NotifyGridChanged();
            }
        }
        private void OnClickRetrieveFields(object sender, EventArgs e)
        {
            GaldaTia grid = Control as GaldaTia;
            if (grid != null)
            {
                grid.RebuildColumns();
                NotifyGridChanged();
            }
        }
        /// <summary>
        /// Announces a change of the PropBag property, Changing then Changed with null values, so
        /// the designer marks the form modified and re-serializes the grid; OnComponentChanged then
        /// receives it as a PropBag change.
        /// </summary>
        internal void NotifyGridChanged()
        {


            if (_changeService != null)
            {
                PropertyDescriptor tableProperty = TypeDescriptor.GetProperties(typeof(GaldaTia))["PropBag"];

                _changeService.OnComponentChanging(Control, tableProperty);
                _changeService.OnComponentChanged(Control, tableProperty, null, null);
            }
        }

        /// <summary>
        /// Opens the column editor as the Design verb does, for callers outside this class.
        /// </summary>
        internal void ShowDesigner()
        {
            OnClickColumnEditor(this, EventArgs.Empty);
        }

        private void OnClickColumnEditor(object sender, EventArgs e)
        {
            GaldaTia grid = Control as GaldaTia;
            if (grid != null)
            {
                GridColumnEditorForm2 GridColumnEditorForm2 = GridColumnEditorForm2.GetEditorForm(grid);
                DialogResult result = GridColumnEditorForm2.ShowDialog();
                GridColumnEditorForm2.StartPosition = FormStartPosition.Manual;
                // The grid is reported as changed only when the editor closes with OK.
                if (result == DialogResult.OK)
                {
                    NotifyGridChanged();
                }
            }
        }

        private void OnClickSaveLayout(object sender, EventArgs e)
        {
            GaldaTia grid = Control as GaldaTia;
            if (grid != null)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = Localization.DesignStrings.LayoutFiles;
                dlg.RestoreDirectory = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Saving writes a file but leaves the grid unchanged, so no change is
                    // announced, unlike loading below.
                    grid.SaveLayout(dlg.FileName, false);
                }
            }
        }

        private void OnClickLoadLayout(object sender, EventArgs e)
        {
            GaldaTia grid = Control as GaldaTia;
            if (grid != null)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = Localization.DesignStrings.LayoutFiles;
                dlg.RestoreDirectory = true;

                dlg.ValidateNames = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    grid.LoadLayout(dlg.FileName);
                    NotifyGridChanged();
                }
            }
        }

        #endregion
        /// <summary>
        /// Returning true passes the mouse to the control itself at design time. The check uses the
        /// current mouse position instead of the point argument, converts it to grid client
        /// coordinates to find the split, then back to screen and into the split's horizontal
        /// scroll bar coordinates, so the scroll bar stays usable in the designer.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            Point cur = Control.MousePosition;
            GaldaTia grid = Control as GaldaTia;
            cur = grid.PointToClient(cur);
            int split = grid.SplitContaining(cur.X, cur.Y);
            // SplitContaining returns -1 when the point is in no split.
            if (split > -1)
            {
                Split info = grid.Splits[split];
                if (info.HorizontalScrollBar.Visible)
                {
                    cur = grid.PointToScreen(cur);
                    cur = info.HorizontalScrollBar.ScrollBarControl.PointToClient(cur);
                    if (info.HorizontalScrollBar.ScrollBarControl.ClientRectangle.Contains(cur))
                    {
                        return true;
                    }
                }
            }
            return base.GetHitTest(point);
        }
        /// <summary>
        /// Adds a reference to the expression editor assembly to the project of the active
        /// document, unless a reference named C1.Win.ExpressionEditor followed by a dot and version
        /// digits, such as "C1.Win.ExpressionEditor.4", is already there. Any exception, including
        /// the cast to VSProject failing, ends the attempt silently.
        /// </summary>
        private void AddExpressionEditorReference()
        {
            try
            {
                EnvDTE.DTE dte = GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
                EnvDTE.ProjectItem currentProjItem = dte?.ActiveDocument?.ProjectItem;
                var currentProject = currentProjItem?.ContainingProject;
                if (currentProject == null)
                    return;
                VSLangProj.VSProject proj = (VSLangProj.VSProject)currentProject.Object;
                if (proj == null)
                    return;

                foreach (VSLangProj.Reference r in proj.References)
                {
                    if (Regex.IsMatch(r.Name, @"^C1\.Win\.ExpressionEditor\.[0-9\.]+$"))
                        return;
                }

                Type typeExpr = null;
                // The type is looked up through AssemblyLoader by its full name; if EnsureType
                // fails nothing is added.
                AssemblyLoader _r = new AssemblyLoader("C1.Win.ExpressionEditor", Assembly.GetExecutingAssembly());
                if (_r != null)
                {
                    if (_r.EnsureType("C1.Win.ExpressionEditor.C1ExpressionEditor"))
                        typeExpr = _r.Types["C1.Win.ExpressionEditor.C1ExpressionEditor"];
                    else
                        return;
                }
                if (typeExpr == null)
                    return;
                Assembly assemblyExpr = Assembly.GetAssembly(typeExpr);
                if (assemblyExpr != null)
                {
                    // CodeBase is a file URI; LocalPath turns it into the plain file path that
                    // References.Add expects.
                    string codeBase = new Uri(assemblyExpr.CodeBase).LocalPath;
                    proj.References.Add(codeBase);
                }
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Adds the expression editor reference at most once per call: the first column with a
        /// non-empty Expression, or the first display column in any split that allows expression
        /// editing, triggers it and stops the scan.
        /// </summary>
        private void CheckExpressionPropertyChanged(GaldaTia grid)
        {
            if (grid == null)
                return;
            foreach (C1DataColumn dc in grid.Columns)
            {
                if(!string.IsNullOrEmpty(dc.Expression))
                {
                    AddExpressionEditorReference();
                    return;
                }
            }
            foreach(Split s in grid.Splits)
            {
                foreach(C1DisplayColumn col in s.DisplayColumns)
                {
                    if (col.AllowExpressionEditing)
                    {
                        AddExpressionEditorReference();
                        return;
                    }
                }
            }
        }
    }
}
