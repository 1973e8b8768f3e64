/*
 * Runs a resizable modal dialog for editing a layer's legend. Execute wraps the layer in a
 * DRAROVEL_ControlLegendFormMVC and fills a tree with General and Sections nodes, then one node
 * per section whose child pages depend on whether the layer is vector, pixel or grid. Selecting a
 * node in LegendForm_OnSelectChange saves the visible page, builds the matching page panel in the
 * scroll panel and refreshes the preview bitmap. Apply writes the MVC back to the layer, and OK
 * applies and then closes. The wizards, config load/save and the node rebuild work on the extended
 * layer copy, bracketed by PrepareLayerEx/UnPrepareLayerEx and SwitchToLayerEx/SwitchToLayer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Class responsible for managing legend.
    /// </summary>
    public class DRAROVEL_ControlLegendForm: DRAROVEL_PvlModalForm
    {
        /// <summary>
        /// Created lazily in doPlaceButtons. Cancel is placed relative to it and OK relative to
        /// Cancel, so it must be placed before them.
        /// </summary>
        internal DRAROVEL_PvlButton btnApply;
        /// <summary>
        /// Stays false while DoInitForm sets the client size, so any DoResize triggered by that
        /// change skips the layout of controls that do not exist yet.
        /// </summary>
        internal bool bInitialized;
        /// <summary>
        /// Last client size that DoResize has laid out for; the difference from the new size drives
        /// how far each control is moved or stretched.
        /// </summary>
        internal int iClientWidth;
        internal int iClientHeight;
        /// <summary>
        /// Optional; when set it supplies the wizard limits and receives LayerParamsChangeEvent
        /// after Apply.
        /// </summary>
        internal DRAROVEL_PvlControlLegend legend;
        /// <summary>
        /// Created in each Execute from the edited layer; holds the sections and the current
        /// SectionIndex shared by every page, and is freed in doDestroy.
        /// </summary>
        internal DRAROVEL_ControlLegendFormMVC layerLegendMVC;
        internal DRAROVEL_HelpEvent onHelp;
        internal IGIS_Viewer viewerCopy;
        internal IGIS_Viewer viewerWnd;
        internal DRAROVEL_PvlIconsList iiIcons;
        internal DRAROVEL_PvlIconButton btnAdd;
        internal DRAROVEL_PvlIconButton btnDelete;
        internal DRAROVEL_PvlIconButton btnClear;
        internal DRAROVEL_PvlIconButton btnUp;
        internal DRAROVEL_PvlIconButton btnDown;
        internal DRAROVEL_PvlTree navigationPanel;
        internal DRAROVEL_PvlViewerBmp previewLayer;
        internal DRAROVEL_PvlPreviewPanel previewPanel;
        internal DRAROVEL_PvlIconButton btnPreviewLoad;
        internal DRAROVEL_PvlIconButton btnPreviewSave;
        internal DRAROVEL_PvlButton btnWizard;
        internal DRAROVEL_PvlPanel scrollPanel;
        /// <summary>
        /// Page now shown in the scroll panel; replaced on each tree selection, and its saveData is
        /// called before replacement and on Apply.
        /// </summary>
        internal T_Panel currentPanel;
        /// <summary>
        /// Scale factor used to size the preview bitmap. It is 0 until the first selection, which
        /// forces the preview to be resized once.
        /// </summary>
        internal float fLastPPIFix;
        /// <summary>
        /// Caption of the last page opened under a section, with iPrevIndex its section, so moving
        /// to another section node reopens the same kind of page there.
        /// </summary>
        internal string stPrevParam;
        internal int iPrevIndex;
        /// <summary>
        /// Set when the selection handler has delegated to a recursive call, so the outer call's
        /// finally does not place the panel a second time.
        /// </summary>
        internal bool bSkipEvent;
        /// <summary>
        /// True while the navigation panel is shortened to leave room for the preview, so growing
        /// or shrinking by the preview height happens only once per change.
        /// </summary>
        internal bool bPreview;
        /// <summary>
        /// One-shot 500 ms timer started by DoResize to repaint the preview after a size change.
        /// </summary>
        internal LorlaRel.RTL.DRAROVEL_Timer tmrLegendFormPreview;

        protected internal override void doCreate(
           Object _parent,
           DRAROVEL_PvlBorderStyle _style,
           int _icons
           )
        {
            // The border is always Sizeable, whatever style is passed in.
            base.doCreate(_parent, DRAROVEL_PvlBorderStyle.Sizeable, _icons);
            // Zero marks the preview PPI as not yet synced; see LegendForm_OnSelectChange.
            fLastPPIFix = 0;
        }

        protected internal override void DoInitForm()
        {
            bInitialized = false;
            this.ClientHeight = 490;
            this.ClientWidth = 550;
            // The initial 550 by 490 size is also the smallest the user can shrink the dialog to.
            this.MinWidth = this.ClientWidth;
            this.MinHeight = this.ClientHeight;
            this.Name = "DRAROVEL_ControlLegendForm";
            this.Caption = this.Name;
            this.iClientWidth = this.ClientWidth;
            this.iClientHeight = this.ClientHeight;
            bInitialized = true;
            bPreview = true;
        }

        protected internal override void doDestroy()
        {
            // Each field is passed by reference through an object variable and then cast back, so
            // the field ends up holding whatever FreeObject leaves in that reference.
            object oo = layerLegendMVC;
            LorlaRel.RTL.__Global.FreeObject(ref oo);
            layerLegendMVC = oo as DRAROVEL_ControlLegendFormMVC;

            oo = tmrLegendFormPreview;
            LorlaRel.RTL.__Global.FreeObject(ref oo);
            tmrLegendFormPreview = oo as LorlaRel.RTL.DRAROVEL_Timer;

            oo = previewLayer;
            LorlaRel.RTL.__Global.FreeObject(ref oo);
            previewLayer = oo as DRAROVEL_PvlViewerBmp;

            // Owned helpers are freed before the base form is torn down.
            base.doDestroy();
        }

        protected internal override void DoInitControls()
        {
            // The order matters: the navigation panel is placed below btnAdd, the preview layer is
            // sized from previewPanel, the load/save buttons use the icon list and previewPanel,
            // and the scroll panel is sized from the navigation panel.
            this.initIconsList();
            this.initNavigationPanel();
            this.initPreviewLayer();
            this.initButtons();
            this.initScrollPanel();
            this.initTimers();
        }


        #region Buttons


        protected internal override void doPlaceButtons()
        {
            // Runs again on every resize, so Apply, Cancel and OK are re-anchored to the new
            // bottom edge.
            base.doPlaceButtons();

            if (btnApply == null)
            {
                btnApply = new DRAROVEL_PvlButton(this.Context);
                btnApply.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_APPLY);
            }
            btnApply.Place(75, 0, null, -this.Context.HMargin, null,
                          this.ClientHeight - btnApply.Height - this.Context.VMargin);
            btnApply.OnClick = BtnApplyClick;
            this.BtnCancel.Place(75, 0, btnApply, -this.Context.HSpace,
                          null, this.ClientHeight - this.BtnCancel.Height - this.Context.VMargin);
            this.BtnOK.Place(75, 0, this.BtnCancel, -this.Context.HSpace, null,
                          this.ClientHeight - this.BtnOK.Height - this.Context.VMargin);
        }

        /// <see cref="DRAROVEL_PvlForm.BtnOKClick"/>
        protected internal override void BtnOKClick(Object _sender)
        {
            // Pending edits are written to the layer before the base handler closes the form.
            this.BtnApplyClick(_sender);
            base.BtnOKClick(_sender);
        }

        public void BtnApplyClick(Object _sender) // TNotifyEvent
        {
            // The viewed section is captured first and restored after Write, so the same section
            // stays current after applying.
            int lastViewedSection = layerLegendMVC.SectionIndex;
            // Records whether the vector layer had a dynamic aggregator before applying;
            // non-vector layers count as false.
            bool oldAggregate = layerLegendMVC.Layer.IsVector() ?
                ((layerLegendMVC.Layer as DRAROVEL_LayerVector).DynamicAggregator != null) : false;
            // Pushes the edits on the visible page into the MVC before it is written to the layer.
            currentPanel.saveData();
            layerLegendMVC.Write();
            layerLegendMVC.SectionIndex = lastViewedSection;
            // Shows the statistics dialog only if the written layer now needs statistics to be
            // calculated.
            CheckStatistics(layerLegendMVC.Layer);
            if (layerLegendMVC.Layer.IsVector())
            {                
                bool newAggregate = (layerLegendMVC.Layer as DRAROVEL_LayerVector).DynamicAggregator != null;
                // If an aggregator existed before or after the write, the sections may no longer
                // match, so the tree is rebuilt from the extended copy, which is prepared only for
                // that rebuild.
                if (newAggregate || oldAggregate)
                {
                    layerLegendMVC.PrepareLayerEx();
                    try
                    {
                        updateNodes();
                    }
                    finally
                    {
                        layerLegendMVC.UnPrepareLayerEx();
                    }
                }
            }
            if (legend != null && legend.LayerParamsChangeEvent != null)
            {
                // Tells the legend control that the layer's parameters changed.
                legend.LayerParamsChangeEvent(legend, new DRAROVEL_LayerEventArgs(layerLegendMVC.Layer));
            }
            if (viewerWnd != null)
                viewerWnd.InvalidateWholeMap();
        }

        public void BtnWizardClick(Object _sender) // TNotifyEvent
        {
            // Disabled until releaseWizardLayer runs, so no second wizard can start while the
            // extended copy is prepared.
            btnWizard.Enabled = false;
            bool wizardShown = false;
            bool wizardDone = false;
            bool releaseLater = false;
            layerLegendMVC.PrepareLayerEx();
            try
            {
                if (layerLegendMVC.IsVector)
                {
                    DRAROVEL_PvlControlLegendVectorWiz wizard = new DRAROVEL_PvlControlLegendVectorWiz(this);
                    if (legend != null)
                    {
                        // Limits come from the legend's dialog options; without a legend the
                        // defaults are 256 unique values out of at most 16384 searched.
                        wizard.UniqueLimit = legend.DialogOptions.VectorWizardUniqueLimit;
                        wizard.UniqueSearchLimit = legend.DialogOptions.VectorWizardUniqueSearchLimit;
                    }
                    else
                    {
                        wizard.UniqueLimit = 256;
                        wizard.UniqueSearchLimit = 16384;
                    }

                    // The wizard's target geometry follows the open page: marker gives Point, line
                    // gives Arc, area gives Polygon, and any other page gives Unknown.
                    DRAROVEL_ShapeType tp;
                    if (currentPanel is global::Internal.LegendMarkerTab)
                        tp = DRAROVEL_ShapeType.Point;
                    else if (currentPanel is global::Internal.LegendLineTab)
                        tp = DRAROVEL_ShapeType.Arc;
                    else if (currentPanel is global::Internal.LegendAreaTab)
                        tp = DRAROVEL_ShapeType.Polygon;
                    else
                        tp = DRAROVEL_ShapeType.Unknown;

                    wizard.Execute((layerLegendMVC.Layer as DRAROVEL_LayerVector),
                                    tp,
                                    layerLegendMVC.LayerEx.ParamsList,
                                    onHelp,
                                    (_res) =>
                                    {
                                        try
                                        {
                                            if (_res == DRAROVEL_PvlModalResult.OK)
                                            {
                                                updateNodes();
                                            }
                                        }
                                        finally
                                        {
                                            // If this callback runs inside Execute, wizardDone is
                                            // already true when the outer finally runs and that
                                            // finally releases the copy. Otherwise releaseLater is
                                            // set there and this line releases it.
                                            wizardDone = true;
                                            if (releaseLater)
                                                releaseWizardLayer();
                                        }
                                    });
                    wizardShown = true;
                }
                else if (layerLegendMVC.IsGrid)
                {
                    DRAROVEL_PvlControlLegendGridWiz wizard = new DRAROVEL_PvlControlLegendGridWiz(this);

                    wizard.Execute(
                        (layerLegendMVC.Layer as DRAROVEL_LayerPixel),
                        (layerLegendMVC.LayerEx.Params as DRAROVEL_ParamsSectionPixel),
                        onHelp,
                        (_res) =>
                        {
                            try
                            {
                                if (_res == DRAROVEL_PvlModalResult.OK)
                                {
                                    // The selection handler is detached while nodes are rebuilt,
                                    // then reattached before the first page of the first section
                                    // is selected, so only that last selection builds a page.
                                    navigationPanel.OnSelectChange = null;
                                    currentPanel.lockUpdates();
                                    try
                                    {
                                        updateNodes();

                                        navigationPanel.OnSelectChange = LegendForm_OnSelectChange;
                                        navigationPanel.Selected = navigationPanel.Root[2][0];
                                    }
                                    finally
                                    {
                                        currentPanel.unlockUpdates();
                                    }
                                }
                            }
                            finally
                            {
                                wizardDone = true;
                                if (releaseLater)
                                    releaseWizardLayer();
                            }
                        });
                    wizardShown = true;
                }
            }
            finally
            {
                // The layer copy is released and the button re-enabled even if the wizard throws.
                // If the wizard continues through its callback after Execute returns, that
                // callback does the release once it has finished.
                if (!wizardShown || wizardDone)
                    releaseWizardLayer();
                else
                    releaseLater = true;
            }
        }

        /// <summary>
        /// Undoes PrepareLayerEx and re-enables the wizard button; both wizard paths must reach it
        /// exactly once.
        /// </summary>
        private void releaseWizardLayer()
        {
            layerLegendMVC.UnPrepareLayerEx();
            btnWizard.Enabled = true;
        }

        #endregion

        protected internal override void DoResize()
        {
            base.DoResize();

            // The early returns sit inside the try, so UnlockWindow still runs.
            LockWindow();
            try
            {
                if (!bInitialized)
                    return;

                // For example, widening from 550 to 600 gives diff 50: the navigation and preview
                // panels grow by 50 and the scroll panel moves right by 50.
                if (this.ClientWidth != this.iClientWidth)
                {
                    int diff = this.ClientWidth - this.iClientWidth;
                    this.iClientWidth = this.ClientWidth;
                    this.navigationPanel.Width = this.navigationPanel.Width + diff;
                    this.scrollPanel.Left = this.scrollPanel.Left + diff;
                    this.previewPanel.Width = this.previewPanel.Width + diff;
                }
                // Height growth stretches the scroll and navigation panels and pushes the preview
                // and its buttons down by the same amount.
                if (this.ClientHeight != this.iClientHeight)
                {
                    int diff = this.ClientHeight - this.iClientHeight;
                    this.iClientHeight = this.ClientHeight;
                    this.scrollPanel.Height = this.scrollPanel.Height + diff;
                    this.navigationPanel.Height = this.navigationPanel.Height + diff;
                    this.previewPanel.Top = this.previewPanel.Top + diff;
                    this.btnPreviewLoad.Top = this.btnPreviewLoad.Top + diff;
                    this.btnPreviewSave.Top = this.btnPreviewSave.Top + diff;
                    this.btnWizard.Top = this.btnWizard.Top + diff;
                }
                doPlaceButtons();
                if (currentPanel == null)
                    return;
                // The repaint is deferred to the timer rather than done inside the resize.
                if (currentPanel.HasPreview)
                    tmrLegendFormPreview.Enabled = true;
            }
            finally
            {
                UnlockWindow();
            }
        }

        /// <summary>
        /// Execute modal form.
        /// </summary>
        /// <param name="_layer">
        /// layer
        /// </param>
        /// <param name="_legend">
        /// DRAROVEL_Viewer legend
        /// </param>
        /// <param name="_onhelp">
        /// called in response to UI help actions
        /// </param>
        /// <param name="_proc">
        /// useful if ShowModal API is unavailable (modal action will be splet to modless) 
        /// or required for some other reason In such case _proc is required to continue action 
        /// </param>
        /// <returns>
        /// DRAROVEL_PvlModalResult
        /// </returns>
        public DRAROVEL_PvlModalResult Execute(
           DRAROVEL_Layer _layer,
           DRAROVEL_PvlControlLegend _legend,
           DRAROVEL_HelpEvent _onhelp,
           System.Action<DRAROVEL_PvlModalResult> _proc
            )
        {
            DRAROVEL_PvlModalResult result;

            // With no layer, nothing is shown and None is returned.
            if (_layer == null)
            {
                result = DRAROVEL_PvlModalResult.None;
                return result;
            }

            legend = _legend;
            viewerCopy = _layer.Viewer.Ref;

            // The viewer of the layer itself: the preview takes its renderer, PPI and colour.
            this.viewerWnd = _layer.Viewer.Ref;

            this.onHelp = _onhelp;
            // The help button is shown only when a help handler is given.
            this.BtnHelp.Visible = this.onHelp != null;
            this.layerLegendMVC = new DRAROVEL_ControlLegendFormMVC(_layer);

            // The caption resource depends on the layer kind. Vector and grid layers enable the
            // wizard, and other pixel layers disable it. Any other layer keeps the button's state
            // as it is.
            if (layerLegendMVC.IsVector)
            {
                this.Caption = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGVECTOR), layerLegendMVC.Layer.Caption);
                this.btnWizard.Enabled = true;
            }
            else if (layerLegendMVC.IsGrid)
            {
                this.Caption = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGPIXEL), layerLegendMVC.Layer.Caption);
                this.btnWizard.Enabled = true;
            }
            else if (layerLegendMVC.IsPixel)
            {
                this.Caption = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGPIXEL), layerLegendMVC.Layer.Caption);
                this.btnWizard.Enabled = false;
            }
            else
            {
                this.Caption = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_OTHER), layerLegendMVC.Layer.Caption);
            }
            // Passing true also creates the General and Sections nodes at indexes 0 and 1, ahead
            // of the section nodes.
            fillNavigationPanel(true);

            this.navigationPanel.OnSelectChange = LegendForm_OnSelectChange;
            // Selecting General triggers the handler, which builds the first page before the form
            // is shown.
            this.navigationPanel.Selected = this.navigationPanel.Root[0];

            // Whether a callback was passed decides how ShowModal runs; when one is given, it
            // continues the action.
            result = this.ShowModal(_proc, _proc != null);
            return result;
        }

        /// <summary>
        /// Execute modal form.
        /// </summary>
        /// <param name="_layer">
        /// layer
        /// </param>
        /// <param name="_legend">
        /// DRAROVEL_Viewer legend
        /// </param>
        /// <param name="_proc">
        /// useful if ShowModal API is unavailable (modal action will be splet to modless) 
        /// or required for some other reason In such case _proc is required to continue action 
        /// </param>
        /// <returns>
        /// DRAROVEL_PvlModalResult
        /// </returns>
        public DRAROVEL_PvlModalResult Execute(
           DRAROVEL_Layer _layer,
           DRAROVEL_PvlControlLegend _legend,
           System.Action<DRAROVEL_PvlModalResult> _proc
            )
        {
            // Without a help handler the help button stays hidden.
            DRAROVEL_HelpEvent _onthelp = null;
            DRAROVEL_PvlModalResult result = Execute(_layer, _legend, _onthelp, _proc);
            return result;
        }

        #region Init controls

        internal void initIconsList()
        {
            this.iiIcons = new DRAROVEL_PvlIconsList(this.Context);
            // The order of these loads fixes the IconIndex values below: 0 add, 1 delete, 2 clear,
            // 3 down, 4 up, 5 open, 6 save.
            this.iiIcons.AddFromResource("DRAROVEL_PVL_LEGENDFORMIMAGE_ADD", DRAROVEL_PvlResourceExtension.PNG);
            this.iiIcons.AddFromResource("DRAROVEL_PVL_LEGENDFORMIMAGE_DELETE", DRAROVEL_PvlResourceExtension.PNG);
            this.iiIcons.AddFromResource("DRAROVEL_PVL_LEGENDFORMIMAGE_CLEAR", DRAROVEL_PvlResourceExtension.PNG);
            this.iiIcons.AddFromResource("DRAROVEL_PVL_LEGENDFORMIMAGE_BTNDOWN", DRAROVEL_PvlResourceExtension.PNG);
            this.iiIcons.AddFromResource("DRAROVEL_PVL_LEGENDFORMIMAGE_BTNUP", DRAROVEL_PvlResourceExtension.PNG);
            this.iiIcons.AddFromResource("DRAROVEL_PVL_LEGENDFORMIMAGE_OPEN", DRAROVEL_PvlResourceExtension.PNG);
            this.iiIcons.AddFromResource("DRAROVEL_PVL_LEGENDFORMIMAGE_SAVE", DRAROVEL_PvlResourceExtension.PNG);

            this.btnAdd = new DRAROVEL_PvlIconButton(this.Context);
            this.btnAdd.IconsList = this.iiIcons;
            this.btnAdd.IconIndex = 0;
            // btnAdd is anchored at the margins, and each later button is placed against the
            // previous one with no gap, so together they form a toolbar row.
            this.btnAdd.Place(0, 0, null, this.Context.HMargin, null, this.Context.VMargin);
            this.btnAdd.OnClick = btnAdd_OnClick;

            this.btnDelete = new DRAROVEL_PvlIconButton(this.Context);
            this.btnDelete.IconsList = this.iiIcons;
            this.btnDelete.IconIndex = 1;
            this.btnDelete.Place(0, 0, btnAdd, 0, null, this.Context.VMargin);
            this.btnDelete.OnClick = btnDelete_OnClick;

            this.btnClear = new DRAROVEL_PvlIconButton(this.Context);
            this.btnClear.IconsList = this.iiIcons;
            this.btnClear.IconIndex = 2;
            this.btnClear.Place(0, 0, btnDelete, 0, null, this.Context.VMargin);
            this.btnClear.OnClick = btnClear_OnClick;

            this.btnDown = new DRAROVEL_PvlIconButton(this.Context);
            this.btnDown.IconsList = this.iiIcons;
            this.btnDown.IconIndex = 3;
            this.btnDown.Place(0, 0, btnClear, 0, null, this.Context.VMargin);
            this.btnDown.OnClick = btnDown_OnClick;

            this.btnUp = new DRAROVEL_PvlIconButton(this.Context);
            this.btnUp.IconsList = this.iiIcons;
            this.btnUp.IconIndex = 4;
            this.btnUp.Place(0, 0, btnDown, 0, null, this.Context.VMargin);
            this.btnUp.OnClick = btnUp_OnClick;

        }// initIconsList

        internal void initNavigationPanel()
        {
            this.navigationPanel = new DRAROVEL_PvlTree(this.Context);
            this.navigationPanel.ReadOnly = true;
            // The height is the client height less twice the bottom of the toolbar row, four
            // vertical spaces, the help button and 130 for the preview below.
            this.navigationPanel.Place(130,
                                        this.ClientHeight - (2 * (this.btnAdd.Top + this.btnAdd.Height))
                                        - (4 * this.Context.VSpace) - this.BtnHelp.Height - 130,
                                        null, this.Context.HMargin,
                                        this.btnAdd, 0);
            this.previewPanel = new DRAROVEL_PvlPreviewPanel(this.Context);
            this.previewPanel.Border = true;
            // The preview panel is square, with its side equal to the navigation panel width, and
            // sits directly under the navigation panel.
            this.previewPanel.Place(
                this.navigationPanel.Width, this.navigationPanel.Width,
                null, this.Context.HMargin, this.navigationPanel, 0
                );
        }

        internal void initPreviewLayer()
        {
            // The bitmap side is the panel width times PPIFix, rounded; for example, 130 at 1.5
            // gives 195 pixels.
            previewLayer = new DRAROVEL_PvlViewerBmp(LorlaRel.RTL.__Global.RoundS(previewPanel.Width * this.Context.PPIFix), LorlaRel.RTL.__Global.RoundS(previewPanel.Width * this.Context.PPIFix));
            previewLayer.BigExtentMargin = -10;
            previewLayer.IncrementalPaint = false;
            previewLayer.RestrictedDrag = true;
            previewLayer.SelectionOutlineOnly = false;
            previewLayer.SelectionTransparency = 100;
            previewLayer.SelectionWidth = 100;
            previewLayer.UseRTree = false;
            previewLayer.Zoom = 1;
            previewLayer.ZoomEx = 15;
        }// initPreviewLayer

        internal void initButtons()
        {
            this.btnPreviewLoad = new DRAROVEL_PvlIconButton(this.Context);
            this.btnPreviewLoad.IconsList = this.iiIcons;
            this.btnPreviewLoad.IconIndex = 5;
            this.btnPreviewLoad.Place(0, 0, null, this.Context.HMargin, this.previewPanel, 0);
            this.btnPreviewLoad.OnClick = btnPreviewLoad_OnClick;
            this.btnPreviewSave = new DRAROVEL_PvlIconButton(this.Context);
            this.btnPreviewSave.IconsList = this.iiIcons;
            this.btnPreviewSave.IconIndex = 6;
            this.btnPreviewSave.Place(0, 0, this.btnPreviewLoad, 0, this.previewPanel, 0);
            this.btnPreviewSave.OnClick = btnPreviewSave_OnClick;
            this.btnWizard = new DRAROVEL_PvlButton(this.Context);
            this.btnWizard.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_WIZARD);
            // The wizard button shares the help button's row, and the help button is moved beside
            // it on the side that matches the reading direction.
            this.btnWizard.Place(80, 0, null, this.Context.HMargin, null, this.BtnHelp.Top);
            this.btnWizard.OnClick = BtnWizardClick;
            if (this.Context.RightToLeft)
                this.BtnHelp.Left = this.btnWizard.Left - this.Context.VSpace - this.BtnHelp.Width;
            else
                this.BtnHelp.Left = this.btnWizard.Left + this.btnWizard.Width + this.Context.VSpace;
        }// initButtons

        internal void initScrollPanel()
        {
            this.scrollPanel = new DRAROVEL_PvlPanel(this.Context);
            // The width fills the space right of the navigation panel: if HMargin were 8 and
            // HSpace 4, 550 − 16 − 4 − 130 = 400.
            this.scrollPanel.Place(
                this.ClientWidth - (2 * this.Context.HMargin) - this.Context.HSpace - this.navigationPanel.Width,
                BtnHelp.Top - this.Context.VMargin - this.Context.VSpace,
                this.navigationPanel, this.Context.HSpace,
                null, this.Context.VMargin
                );
            this.scrollPanel.Scrollable = true;
        }// initScrollPanel

        internal void initTimers()
        {
            tmrLegendFormPreview = new LorlaRel.RTL.DRAROVEL_Timer();
            tmrLegendFormPreview.Interval = 500;
            tmrLegendFormPreview.OnTimer += tmrLegendFormPreview_OnTimer;
            // Starts disabled; only DoResize turns it on.
            tmrLegendFormPreview.Enabled = false;
        }// initTimers

        internal void fillNavigationPanel(
           bool _init
            )
        {
            DRAROVEL_PvlTreeNode root = this.navigationPanel.Root;
            // True on first fill; false when rebuilding, since General and Sections already exist.
            if (_init)
            {
                root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GENERAL));
                root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTIONS));
            }

            for (int i = 0; i <= layerLegendMVC.SectionCount - 1; i++)
            {
                // Each section is made current in turn to read its legend, so SectionIndex is left
                // on the last section afterwards.
                layerLegendMVC.SectionIndex = i;
                string legend = layerLegendMVC.Section.Legend;
                string caption;
                // A blank legend gets a numbered caption counted from 1, such as section index 0
                // showing as "Section 1".
                if (string.IsNullOrWhiteSpace(legend))
                {
                    caption = LorlaRel.RTL.__Global.Format("%s %d", LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION), (layerLegendMVC.SectionIndex + 1));
                }
                else
                {
                    caption = layerLegendMVC.Section.Legend;
                }
                DRAROVEL_PvlTreeNode secondLevel = root.CreateNode(caption);

                // Vector sections get Renderer, Marker, Line or Area only when the layer has that
                // geometry, plus Label and Chart. Non-grid pixel sections get Pixel and grid
                // sections get Grid. Every section ends with 3D.
                if (layerLegendMVC.IsVector)
                {
                    secondLevel.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER));
                    if (layerLegendMVC.HasMarker)
                        secondLevel.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_MARKER));
                    if (layerLegendMVC.HasLine)
                        secondLevel.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LINE));
                    if (layerLegendMVC.HasArea)
                        secondLevel.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_AREA));
                    secondLevel.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LABEL));
                    secondLevel.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_CHART));                    
                }
                else if (layerLegendMVC.IsPixel && !layerLegendMVC.IsGrid)
                {
                    secondLevel.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_PIXEL));
                }
                else if (layerLegendMVC.IsGrid)
                {
                    secondLevel.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GRID));
                }                
                secondLevel.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_3D));
            }
            // Expands the first section node, which assumes at least one section exists.
            root[2].Expanded = true;
        }// FillNavigationPanel

        internal void CheckStatistics(DRAROVEL_Layer _layer)
        {
            // Returns at once unless the layer reports that statistics must be calculated.
            if (!_layer.MustCalculateStatistics())
                return;

            DRAROVEL_ControlStatistics statistics = new DRAROVEL_ControlStatistics(this);
            try
            {
                // Runs with no callback and is freed in the finally, even if it throws.
                statistics.Execute(_layer, onHelp, null);
            }
            finally
            {
                object oo = statistics;
                LorlaRel.RTL.__Global.FreeObject(ref oo);
                statistics = oo as DRAROVEL_ControlStatistics;
            }
        }

        internal void fillSearchBox(
           DRAROVEL_PvlSearchBox _cb
            )
        {
            // Adds the raw field names, in MVC order.
            for (int i = 0; i <= layerLegendMVC.FieldNames.Count - 1; i++)
                _cb.ItemsAdd(layerLegendMVC.FieldNames[i]);
        }

        internal void fillComboBox(
           DRAROVEL_PvlSearchBox _cb
            )
        {
            // Each field is wrapped in braces as both caption and value; for example, field POP
            // becomes "{POP}".
            for (int i = 0; i <= layerLegendMVC.FieldNames.Count - 1; i++)
                _cb.ItemsAdd(__Global.PrepareComboBoxItem(false, 'F', DRAROVEL_PvlComboBoxHelperPosition.Top,
                                                          "{" + layerLegendMVC.FieldNames[i] + "}",
                                                          "{" + layerLegendMVC.FieldNames[i] + "}"));
        }

        internal void fillComboBoxWithFonts(
           DRAROVEL_PvlComboBox _cb
            )
        {
            // The font list belongs to this method and is freed after its entries are copied into
            // the combo box.
            LorlaRel.RTL.TStringList sl = this.Context.GetAllFonts();
            try
            {
                for (int i = 0; i <= sl.Count - 1; i++)
                    _cb.ItemsAdd(sl[i]);
            }
            finally
            {
                object oo = sl;
                LorlaRel.RTL.__Global.FreeObject(ref oo);
                sl = oo as LorlaRel.RTL.TStringList;
            }
        }
        #endregion

        #region Events

        internal void LegendForm_OnSelectChange(Object _sender) // TNotifyEvent
        {
            // While a lock is held, calls whose sender is not a DRAROVEL_PvlBase are ignored, so
            // selection changes made during rebuilds do not build pages.
            if (IsLocked() && !(_sender is DRAROVEL_PvlBase))
                return;

            if (navigationPanel.Selected == null)
                return;

            if (viewerWnd != null)
                    {
                // A fresh renderer instance is taken from the viewer's control renderer on every
                // selection.
                previewLayer.Renderer = (viewerWnd.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).CreateInstance();
                // Resyncs when the viewer PPI changed or on the first call. With PPIFix 1 the
                // factor is derived from PPI, so 144 PPI gives 1.5 and a 195-pixel bitmap for a
                // 130-pixel panel.
                if ((previewLayer.PPI != viewerWnd.PPI) || (fLastPPIFix == 0))
                {
                    previewLayer.CustomPPI = viewerWnd.PPI;
                    if (this.Context.PPIFix == 1)
                        fLastPPIFix = (float)(previewLayer.PPI / 96.0);
                    else
                        fLastPPIFix = this.Context.PPIFix;
                    previewLayer.SetSize(LorlaRel.RTL.__Global.RoundS(previewPanel.Width * fLastPPIFix), LorlaRel.RTL.__Global.RoundS(previewPanel.Width * fLastPPIFix));
                }
                previewLayer.Color = viewerWnd.Color;
            }
                        LockWindow();
            try
            {
                DRAROVEL_PvlTreeNode parent = navigationPanel.Selected.Parent;

                // Recursive calls pass a tree node as sender; the outer call has already saved, so
                // they skip saving.
                if (currentPanel != null && !(_sender is DRAROVEL_PvlTreeNode))
                    currentPanel.saveData();

                scrollPanel.RemoveAllComponents();

                // Three cases follow: a top-level General or Sections node, a section node reached
                // by recursion, and a page node under a section.
                if (parent == navigationPanel.Root && !(_sender is DRAROVEL_PvlTreeNode))
                {
                    // root
                    this.btnDelete.Enabled = false;
                    this.btnDown.Enabled = false;
                    this.btnUp.Enabled = false;
                    // Index 0 builds General and 1 builds Sections. A section node re-enters with
                    // itself as sender so the next branch handles it, and bSkipEvent keeps this
                    // call from placing a panel again.
                    int selIndex = nodeIndex(navigationPanel.Selected);
                    switch (selIndex)
                    {
                        case 0:
                            currentPanel = new global::Internal.T_PanelGeneral(scrollPanel.Context, this.layerLegendMVC, this);
                            break;

                        case 1:
                            currentPanel = new global::Internal.T_PanelSections(scrollPanel.Context, this.layerLegendMVC, this);
                            break;

                        default:
                            LegendForm_OnSelectChange(navigationPanel.Selected);
                            bSkipEvent = true;
                            return;
                    }
                    bSkipEvent = false;
                    return;
                }
                else if (parent == navigationPanel.Root && navigationPanel.Root.Nodes.Contains(_sender as DRAROVEL_PvlTreeNode))
                {
                    // sections
                    DRAROVEL_PvlTreeNode tn = navigationPanel.Selected;
                    // Delete is disabled when only one section is left, Up for the first section
                    // node (index 2) and Down for the last one.
                    this.btnDelete.Enabled = (layerLegendMVC.SectionCount != 1);
                    this.btnUp.Enabled = (nodeIndex(navigationPanel.Selected) != 2);
                    this.btnDown.Enabled = (nodeIndex(navigationPanel.Selected) != (parent.Count - 1));
                    // Tree indexes are offset by the two fixed nodes; for example, node 4 is
                    // section 2.
                    layerLegendMVC.SectionIndex = nodeIndex(navigationPanel.Selected) - 2;

                    // If a page was remembered and this is a different section, its same-named
                    // child is opened instead. iPrevIndex is updated first so the recursive call
                    // does not loop back here.
                    if (!string.IsNullOrEmpty(stPrevParam) &&
                        (nodeIndex(tn) - 2) != iPrevIndex)
                    {
                        for (int i = 0; i <= tn.Count - 1; i++)
                        {
                            if (tn[i].Caption == stPrevParam)
                            {
                                iPrevIndex = nodeIndex(tn) - 2;

                                LegendForm_OnSelectChange(tn[i]);
                                bSkipEvent = true;
                                return;
                            }
                        }
                    }

                    // The section itself shows a query panel for vector layers and a section page
                    // otherwise; clearing stPrevParam forgets the last page.
                    if (layerLegendMVC.IsVector)
                        currentPanel = new global::Internal.LegendFormQueryPanel(scrollPanel.Context, this.layerLegendMVC, this);
                    else
                        currentPanel = new global::Internal.LegendSectionPage(scrollPanel.Context, this.layerLegendMVC, this);

                    iPrevIndex = nodeIndex(navigationPanel.Selected) - 2;
                    stPrevParam = "";

                    bSkipEvent = false;
                    return;
                }
                else
                {
                    DRAROVEL_PvlTreeNode tn;
                    // In a recursive call the target node is the sender, because Selected still
                    // points at the section.
                    if (_sender is DRAROVEL_PvlTreeNode)
                        tn = _sender as DRAROVEL_PvlTreeNode;
                    else
                        tn = navigationPanel.Selected;

                    parent = tn.Parent;
                    if ((nodeIndex(parent) - 2) != layerLegendMVC.SectionIndex)
                        layerLegendMVC.SectionIndex = nodeIndex(parent) - 2;

                    this.btnDelete.Enabled = false;
                    this.btnDown.Enabled = false;
                    this.btnUp.Enabled = false;

                    // All top-level nodes are collapsed with the handler detached, so collapsing
                    // fires no page rebuild; then only this section is expanded.
                    navigationPanel.OnSelectChange = null;
                    foreach (DRAROVEL_PvlTreeNode item in navigationPanel.Root.Nodes)
                        item.Expanded = false;
                    navigationPanel.OnSelectChange = LegendForm_OnSelectChange;
                    parent.Expanded = true;
                    layerLegendMVC.SectionIndex = nodeIndex(parent) - 2;

                    // The page class is chosen by comparing the caption with the same resource
                    // strings fillNavigationPanel used, so those captions must match.
                    if (tn.Caption.Equals(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER)))
                        currentPanel = new global::Internal.weF(scrollPanel.Context, this.layerLegendMVC, this);
                    else if (tn.Caption.Equals(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_MARKER)))
                        currentPanel = new global::Internal.LegendMarkerTab(scrollPanel.Context, this.layerLegendMVC, this);
                    else if (tn.Caption.Equals(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LINE)))
                        currentPanel = new global::Internal.LegendLineTab(scrollPanel.Context, this.layerLegendMVC, this);
                    else if (tn.Caption.Equals(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_AREA)))
                        currentPanel = new global::Internal.LegendAreaTab(scrollPanel.Context, this.layerLegendMVC, this);
                    else if (tn.Caption.Equals(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LABEL)))
                        currentPanel = new Internal.LegendLabelTab(scrollPanel.Context, this.layerLegendMVC, this);
                    else if (tn.Caption.Equals(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_CHART)))
                        currentPanel = new global::Internal.LegendChartTab(scrollPanel.Context, this.layerLegendMVC, this);
                    else if (tn.Caption.Equals(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_PIXEL)))
                        currentPanel = new global::Internal.LegendPixelTab(scrollPanel.Context, this.layerLegendMVC, this);
                    else if (tn.Caption.Equals(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GRID)))
                        currentPanel = new Internal.LegendGridTab(scrollPanel.Context, this.layerLegendMVC, this);
                    else if (tn.Caption.Equals(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_3D)))
                        currentPanel = new global::Internal.Legend3DTab(scrollPanel.Context, this.layerLegendMVC, this);

                    stPrevParam = tn.Caption;

                    // Highlights the page node without re-entering the handler, which matters when
                    // it was reached by recursion.
                    navigationPanel.OnSelectChange = null;
                    navigationPanel.Selected = tn;
                    navigationPanel.OnSelectChange = LegendForm_OnSelectChange;
                    bSkipEvent = false;
                }
            }
            finally
            {
                if (!bSkipEvent)
                {
                    // The panel gets the scroll panel width less margins and spacing, with a fixed
                    // height of 500.
                    currentPanel.Place(
                       scrollPanel.Width - (2 * this.Context.HMargin) - this.Context.HSpace, 500,
                       null, 0, null, 0
                       );

                    if (currentPanel.HasPreview)
                    {
                        currentPanel.PreparePreview(previewLayer as IGIS_Viewer);
                        currentPanel.UpdatePreview();
                    }

                    // Shows or hides the preview to match the new page and adjusts the navigation
                    // panel height.
                    showHidepreviewLayer(currentPanel.HasPreview);
                }
                // Runs on every path, including the early returns, so each call's lock is
                // released.
                UnlockWindow();
            }
        }

        internal void tmrLegendFormPreview_OnTimer(Object sender)
        {
            LockWindow();
            try
            {
                // One-shot: it stops itself first, then does the same as the show branch of
                // showHidepreviewLayer.
                tmrLegendFormPreview.Enabled = false;
                previewPanel.Visible = true;
                this.previewLayer.InvalidateWholeMap();
                this.previewPanel.Bitmap = this.previewLayer.GIS_Bitmap;
                if (!bPreview)
                {
                    navigationPanel.Height -= previewPanel.Height;
                    bPreview = true;
                }
            }
            finally
            {
                UnlockWindow();
            }
        }

        #region Buttons

        internal void btnAdd_OnClick(Object _sender) // TNotifyEvent
        {
            // The section is added to the MVC first, so SectionCount already includes it; with 3
            // sections the new node is captioned "Section 4".
            layerLegendMVC.SectionAdd(true);
            DRAROVEL_PvlTreeNode tn = this.navigationPanel.Root.CreateNode(LorlaRel.RTL.__Global.Format("%s %d",
                                      LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION), layerLegendMVC.SectionCount));
            if (layerLegendMVC.IsVector)
            {
                tn.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER));
                if (layerLegendMVC.HasMarker)
                    tn.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_MARKER));
                if (layerLegendMVC.HasLine)
                    tn.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LINE));
                if (layerLegendMVC.HasArea)
                    tn.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_AREA));
                tn.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LABEL));
                tn.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_CHART));
            }
            else if (layerLegendMVC.IsPixel && !layerLegendMVC.IsGrid)
            {
                tn.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_PIXEL));
            }
            else if (layerLegendMVC.IsGrid)
            {
                tn.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GRID));
            }
            tn.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_3D));

            // Selecting the new node runs the handler, which opens its section page.
            navigationPanel.Selected = tn;
        }

        internal void btnDelete_OnClick(Object _sender) // TNotifyEvent
        {
            if (layerLegendMVC.SectionCount != 1)
            {
                // General is selected first so the handler saves and leaves the section before its
                // node at SectionIndex + 2 is removed.
                navigationPanel.Selected = this.navigationPanel.Root[0];
                DRAROVEL_PvlTreeNode tn = this.navigationPanel.Root[layerLegendMVC.SectionIndex + 2];
                tn.DeleteNode();
            }
            layerLegendMVC.SectionDelete();
        }

        internal void btnClear_OnClick(Object _sender) // TNotifyEvent
        {
            LockWindow();
            DRAROVEL_PvlTreeNode root = this.navigationPanel.Root;
            // General is selected first so no page of a section about to be removed stays open.
            this.navigationPanel.Selected = root[0];
            layerLegendMVC.SectionClear();
            // Section nodes are deleted from the end down to index 2, leaving General and
            // Sections.
            for (int i = root.Count - 1; i >= 2; i--)
                root[i].DeleteNode();

            root = this.navigationPanel.Root;
            // root is reused to hold the single new section node, named from the count left after
            // clearing.
            root = this.navigationPanel.Root.CreateNode(LorlaRel.RTL.__Global.Format("%s %d",
                     LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION),
                    layerLegendMVC.SectionCount));
            // Grid is tested before Pixel here, which gives grid layers the Grid page, the same as
            // fillNavigationPanel.
            if (layerLegendMVC.IsVector)
            {
                root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RENDERER));
                if (layerLegendMVC.HasMarker)
                    root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_MARKER));
                if (layerLegendMVC.HasLine)
                    root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LINE));
                if (layerLegendMVC.HasArea)
                    root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_AREA));
                root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LABEL));
                root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_CHART));
            }
            else if (layerLegendMVC.IsGrid)
            {
                root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GRID));
            }
            else if (layerLegendMVC.IsPixel)
            {
                root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_PIXEL));
            }
            root.CreateNode(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_3D));
            root.Expanded = true;
            navigationPanel.Selected = root;
            UnlockWindow();
        }

        internal void btnDown_OnClick(Object _sender) // TNotifyEvent
        {
            // No-op on the last section.
            if (layerLegendMVC.SectionIndex == (layerLegendMVC.SectionCount - 1))
                return;

            layerLegendMVC.SectionMove(false);
            // The node is read at SectionIndex + 2 after the MVC move, then the index is advanced
            // and the node moved one place down to match.
            DRAROVEL_PvlTreeNode tn = this.navigationPanel.Root[layerLegendMVC.SectionIndex + 2];
            layerLegendMVC.SectionIndex = layerLegendMVC.SectionIndex + 1;
            tn.MoveNode(tn.Parent, nodeIndex(tn) + 1);
            this.navigationPanel.Selected = tn;
        }

        internal void btnUp_OnClick(Object _sender) // TNotifyEvent
        {
            // No-op on the first section.
            if (layerLegendMVC.SectionIndex == 0)
                return;

            layerLegendMVC.SectionMove(true);
            // Mirrors btnDown_OnClick: the node moves up one place and the index is decremented to
            // follow it.
            DRAROVEL_PvlTreeNode tn = this.navigationPanel.Root[layerLegendMVC.SectionIndex + 2];
            layerLegendMVC.SectionIndex = layerLegendMVC.SectionIndex - 1;
            tn.MoveNode(tn.Parent, nodeIndex(tn) - 1);
            this.navigationPanel.Selected = tn;
        }

        internal void btnPreviewLoad_OnClick(Object _sender) // TNotifyEvent
        {
            DRAROVEL_PvlOpenDialog dlg = new DRAROVEL_PvlOpenDialog(this.Context);
            dlg.Filter = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_CONFIG_FILTER_OPEN);
            if (dlg.Execute() == DRAROVEL_PvlModalResult.OK)
            {
                layerLegendMVC.PrepareLayerEx();
                try
                {
                    LockWindow();
                    try
                    {
                        // Removes every section and then every tree node, including General and
                        // Sections, because the tree is rebuilt from scratch below.
                        for (int i = layerLegendMVC.SectionCount - 1; i >= 0; i--)
                            layerLegendMVC.SectionDelete();

                        while (navigationPanel.Root.Nodes.Count > 0)
                            navigationPanel.Root[0].DeleteNode();

                        // The config is loaded into the extended copy, and one MVC section is
                        // added for each loaded parameter set.
                        layerLegendMVC.SwitchToLayerEx();
                        layerLegendMVC.LoadConfig(dlg.FileName);

                        for (int i = 0; i <= layerLegendMVC.LayerEx.ParamsList.Count - 1; i++)
                            layerLegendMVC.SectionAdd(false);

                        fillNavigationPanel(true);
                    }
                    finally
                    {
                        UnlockWindow();
                        layerLegendMVC.SwitchToLayer();
                    }
                    // Selects the first section once the window is unlocked and the MVC is back on
                    // the layer.
                    navigationPanel.Selected = navigationPanel.Root[2];
                }
                finally
                {
                    layerLegendMVC.UnPrepareLayerEx();
                }
            }
        }

        internal void btnPreviewSave_OnClick(Object _sender) // TNotifyEvent
        {
            DRAROVEL_PvlSaveDialog dlg = new DRAROVEL_PvlSaveDialog(this.Context);
            dlg.Filter = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_CONFIG_FILTER_SAVE);
            // The suggested file name uses the layer name for server paths and the layer path
            // otherwise, with ".ttkstyle" appended.
            if (LorlaRel.RENNORIX.__Global.IsServerPath(layerLegendMVC.Layer.Path))
                dlg.FileName = layerLegendMVC.Layer.Name + ".ttkstyle";
            else
                dlg.FileName = layerLegendMVC.Layer.Path + ".ttkstyle";
            if (dlg.Execute() == DRAROVEL_PvlModalResult.OK)
            {
                layerLegendMVC.PrepareLayerEx();
                {
                    try
                    {
                        // The config is saved from the extended copy, and the MVC switches back to
                        // the layer even if saving fails.
                        layerLegendMVC.SwitchToLayerEx();
                        try
                        {
                            layerLegendMVC.SaveConfig(dlg.FileName);
                        }
                        finally
                        {
                            layerLegendMVC.SwitchToLayer();
                        }
                    }
                    finally
                    {
                        layerLegendMVC.UnPrepareLayerEx();
                    }
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Rebuilds sections and section nodes from the extended copy's parameter list. Callers
        /// must have called PrepareLayerEx, as Apply and the wizards do.
        /// </summary>
        internal void updateNodes()
        {
            LockWindow();
            try
            {
                int i, j;
                DRAROVEL_PvlTreeNode root;

                for (i = layerLegendMVC.SectionCount - 1; i >= 0; i--)
                    layerLegendMVC.SectionDelete();

                try
                {
                    root = this.navigationPanel.Root;
                    this.navigationPanel.Selected = root[0];
                    // Children are deleted before each section node, from the end down to index 2,
                    // so General and Sections remain.
                    for (i = root.Count - 1; i >= 2; i--)
                    {
                        for (j = root[i].Nodes.Count - 1; j >= 0; j--)
                            root[i][j].DeleteNode();
                        root[i].DeleteNode();
                    }
                    layerLegendMVC.SwitchToLayerEx();

                    // Adds one section for each parameter set; only the count matters here.
                    for (i = layerLegendMVC.LayerEx.ParamsList.Count - 1; i >= 0; i--)
                        layerLegendMVC.SectionAdd(false);

                    fillNavigationPanel(false);
                }
                finally
                {
                    // fillNavigationPanel leaves the last section current, so the index is reset
                    // to the first.
                    layerLegendMVC.SectionIndex = 0;
                }
            }
            finally
            {
                UnlockWindow();
                layerLegendMVC.SwitchToLayer();
            }
            // Selecting the first section node after unlocking lets the handler build its page.
            this.navigationPanel.Selected = this.navigationPanel.Root[2];
        }

        /// <summary>
        /// Depth of nested LockWindow calls, so IsLocked stays true until the outermost
        /// UnlockWindow; it never goes below zero.
        /// </summary>
        internal int iWindowLocks;

        /// <inheritdoc/>
        public override void LockWindow()
        {
            iWindowLocks++;
            base.LockWindow();
        }

        /// <inheritdoc/>
        public override void UnlockWindow()
        {
            base.UnlockWindow();
            if (iWindowLocks > 0)
                iWindowLocks--;
        }

        /// <summary>
        ///   True between LockWindow and its matching UnlockWindow.
        /// </summary>
        internal bool IsLocked()
        {
            return iWindowLocks > 0;
        }

        /// <summary>
        ///   Position of a node among the children of its parent; -1 for no node or the root.
        ///   Under the root, 0 is General, 1 is Sections and 2 and up are the sections.
        /// </summary>
        internal static int nodeIndex(DRAROVEL_PvlTreeNode _node)
        {
            if (_node == null || _node.Parent == null)
                return -1;
            // Uses the parent's node list; the tree code above relies on this for section offsets.
            return _node.Parent.lstNodes.IndexOf(_node);
        }

        internal void showHidepreviewLayer(
           bool _val
            )
        {
            // bPreview makes each height change happen once; for example, hiding grows the
            // navigation panel by the preview height and showing shrinks it back.
            if (_val)
            {
                previewPanel.Visible = true;
                this.previewLayer.InvalidateWholeMap();
                this.previewPanel.Bitmap = this.previewLayer.GIS_Bitmap;
                if (!bPreview)
                {
                    navigationPanel.Height -= previewPanel.Height;
                    bPreview = true;
                }
            }
            else
            {
                if (bPreview)
                {
                    navigationPanel.Height += previewPanel.Height;
                    bPreview = false;
                }
                previewPanel.Visible = false;
            }
        }



        /// <summary>
        /// Construction only passes the parent on; controls are built later by the DoInit
        /// overrides.
        /// </summary>
        public DRAROVEL_ControlLegendForm(Object _parent) : base(_parent)
        {
        }

        /// <summary>
        /// Returns the shared metaclass, through which instances of this form can be created.
        /// </summary>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return DRAROVEL_ControlLegendForm.MetaClass.Instance;
        }

        //! --------------------- !//

        /// <summary>
        /// Declaration of base metaobject, equal sample for all PROVAL class       .
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlModalForm.MetaClass
        {

            /// <summary>
            /// Get singleton of meta class.
            /// </summary>
            public static readonly DRAROVEL_ControlLegendForm.MetaClass Instance = new DRAROVEL_ControlLegendForm.MetaClass();

            protected internal MetaClass()
            {
            }

            public override Type ActualType()
            {
                return typeof(DRAROVEL_ControlLegendForm);
            }

            /// <summary>
            /// Creates a new legend form for the given parent.
            /// </summary>
            public override object @new(Object _parent)
            {
                return new DRAROVEL_ControlLegendForm(_parent);
            }
        }
    }// Class DRAROVEL_ControlLegendForm

} // LorlaRel.RENNORIX.PVL
