/*
 * Adds an interactive design layer over a live 3D chart. It frames the chart part under the mouse
 * and shows two small toolbars, through which the user can change chart type and sub-type, toggle
 * header, footer and legend, move a part's compass position, and edit text, font, background and
 * border. Either constructor hooks the chart's Click event and then calls init, which wires the
 * timer, builds both toolbars and subscribes to chart painting and ChartChanged. GetHitTest turns
 * the mouse position into mRegion and m_rect_adorn, PaintAdornments draws from them, and
 * Chart_Click routes clicks to a toolbar or to the text editor. IsInteracting is held true while a
 * picker, menu or editor is open, which freezes hit testing until that dialog or menu finishes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart3DBase;
using C1.Win.C1Chart3DBase.Designer;

namespace C1.Win.C1Chart3D.Designer
{
    /// <summary>
    /// Chart Designer UI class. Displays chart and provides Design UI user interface.
    /// </summary>
    /// <remarks>
    /// Chart Designer UI class displays chart and provides Design UI user interface.
    /// It handles user mouse and keyboard events and performs appropriate operations.
    /// Any live chart control has Design UI assigned to it. When user turns Design UI
    /// mode on, it handles events that otherwise would just be passed along to chart
    /// widget, such as mouse clicks or mouse moves. 
    /// It provides services to edit chart text, change chart plot type or appearance.
    /// </remarks>
    public class DesignerUI : C1.Win.C1Chart3DBase.Designer.BaseDesignerUI
    {
        /// <summary>
        /// Set only by the design-time constructor. While it is non-null, myChart reads the chart
        /// from the designer's Control, and mChart stays null.
        /// </summary>
        private Chart3DDesigner m_design_designer;
        /// <summary>
        /// Pixel size given to the chart-type and sub-type toolbar buttons through CustomImageSize.
        /// </summary>
        private const int BAR_BUTTON_SIZE = 32;
        /// <summary>
        /// Pixel size given to the Layout drop-down button.
        /// </summary>
        private const int DROP_DOWN_BUTTON_SIZE = 24;

        // minor parts of chart UI:
        private enum DesignerPart
        {
            /// <summary>
            /// Produced by __hit in the priority order Header, Footer, Legend, ChartArea. None
            /// means the point lies on no visible part.
            /// </summary>
            None,
            Header,
            Footer,
            Legend,
            ChartArea
        }

        /// <summary>
        /// Part under the mouse as last classified by GetHitTest, and reset to None by Mouse_Leave.
        /// It decides which secondary buttons show, the status text, which part is selected, and
        /// whether a click opens the text editor.
        /// </summary>
        private DesignerPart mRegion = DesignerPart.None;

        /// <summary>
        /// Chart we are designing that is a live control. Can be assigned through 
        /// the constructor
        /// </summary>
        private C1Chart3D mChart;

        /// <summary>
        /// If Chart has Mouse inside or not
        /// </summary>
        private bool mMouse_inside = false;

        // setting chart plot type:
        private ChartState mBarGallery;
        /// <summary>
        /// Created on first read of MenuCharts. The other three menus are built lazily by their own
        /// properties in the same way.
        /// </summary>
        private ContextMenuStrip mMenuCharts = null;
        /// <summary>
        /// Besides lazy creation, __handle_relocate_submenu clears and refills this menu, but only
        /// after the MenuChartTypes property has created it.
        /// </summary>
        private ContextMenuStrip mMenuChartTypes = null;
        /// <summary>
        /// Built by MenuLayout. Its three items are matched by position in __handle_menu_layout_pop
        /// and by text in __handle_display_menu_items.
        /// </summary>
        private ContextMenuStrip mMenuLayout;
        /// <summary>
        /// Built by MenuCompassState. Items 0 to 3 are North, South, West and East, an order the
        /// Opening handler relies on.
        /// </summary>
        private ContextMenuStrip mMenuCompassState;

        /// <summary>
        /// Frame drawn around m_rect_adorn. GetHitTest uses its ContainsPoint so the current frame
        /// is kept while the pointer rests on it.
        /// </summary>
        private SelectionHandles mChartAdornment = new SelectionHandles();
        /// <summary>
        /// Bounds of the part currently framed. Empty means nothing is framed, so PaintAdornments
        /// skips the frame and the secondary toolbar.
        /// </summary>
        private Rectangle m_rect_adorn = Rectangle.Empty;

        // chart sub-types of each chart type: bar, scatter, surface
        private int[][] mTypemap = new int[][] {
            new int[] { 6, 10, 14, 30, 46, 62 },
            new int[] { 13, 77, 45, 173 },
            new int[] { 4, 8, 12, 24, 40, 56, 152, 168, 184 }
        };

        /// <summary>
        /// Returns Chart we are designing in any case.
        /// </summary>
        private C1Chart3D myChart
        {
            get
            {
                // Design time wins: when a designer is attached, the chart comes from its Control.
                // The result is null if that Control is not a C1Chart3D, or after Dispose has
                // cleared the field in use.
                if (m_design_designer != null)
                    return m_design_designer.Control as C1Chart3D;
                return mChart;
            }
        }

        /// <summary>
        /// Tells if current Component is selected by the form designer.
        /// </summary>
        private bool isComponentSelected
        {
            get
            {
                // With no designer, as at runtime, or with no selection service, the getter falls
                // through and returns true, so adornments are not blocked.
                if (m_design_designer != null)
                {
                    ISelectionService designerSelectionService = 
                        (ISelectionService)m_design_designer.GetDesignService(typeof(ISelectionService));
                    if (designerSelectionService != null)
                        return designerSelectionService.GetComponentSelected(m_design_designer.Component);
                }
                return true;
            }
        }

        /// <summary>
        /// Shared tail of both constructors. It resolves myChart, so each constructor must assign
        /// its chart or designer field before calling it.
        /// </summary>
        private void init()
        {
            // create tooltip helper
            ToolTip = new ToolTipHelper(this);
            // setup timer:
            m_timer.Tick += new EventHandler(timer_Tick);
            // GetHitTest stops and restarts this timer each time the framed region changes, and it
            // hides the secondary toolbar at the same moment.
            m_timer.Interval = PopupTime;

            // The toolbars are built before the Paint subscription, so the first paint already
            // finds PrimaryToolbar set; PaintAdornments calls its MeasureLayout without a null
            // check.
            this.create_windowTools();
            // setup event handler for chart painting event
            myChart.Paint += new PaintEventHandler(__handle_chart_paint);
            // The handler only raises m_updateGallery. The toolbar and sub-type menu are actually
            // refreshed later, when the primary toolbar next starts painting.
            myChart.ChartChanged += new EventHandler(__handle_chart_changed);
        }

        /// <summary>
        /// Constructor for our control.
        /// </summary>
        /// <param name="designer"></param>
        internal DesignerUI(Chart3DDesigner designer)
        {
            // Both the base-class designer field and the typed field point at the same designer.
            // The typed one is what myChart, Dispose and __repaintDesigner test.
            m_basedesigner = designer;
            m_design_designer = designer;
            // At design time only Click is hooked. The runtime constructor also hooks MouseEnter
            // and MouseLeave, which drive mMouse_inside.
            m_design_designer.Control.Click += new System.EventHandler(Chart_Click);
            this.init();
        }

        /// <summary>
        /// We need handle our <see cref="C1Chart3D.Click"/> and <see cref="Control.Click"/> event.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event args</param>
        protected void Chart_Click(object sender, System.EventArgs e)
        {
            // At design time a click is ignored while the designer reports that it cannot raise
            // ComponentChanging. Web mode skips this check.
            if (!m_isweb && m_design_designer != null && !m_design_designer.CanRaiseComponentChanging())
                return;

            ToolTip.ToolTipText = "";
            // If a picker or menu left the designer interacting, this click only ends that state
            // and performs no action.
            if (IsInteracting)
            {
                IsInteracting = false;
                return;
            }

            Point ptCursor = GetCursorPosition();

            // the menu area:
            if (PrimaryToolbar != null)
            {
                // The primary toolbar is tested first, so it takes priority over the secondary
                // toolbar and over chart parts beneath it.
                Rectangle rcMenu = PrimaryToolbar.Bounds;
                if (rcMenu.Contains(ptCursor))
                {
                    PrimaryToolbar.HandleClick(ptCursor);
                    return;
                }
            }

            // the movable button area:
            if (SecondaryToolbar != null)
            {
                Rectangle rcMenu = SecondaryToolbar.Bounds;
                if (rcMenu.Contains(ptCursor))
                {
                    // The secondary toolbar's bounds are only acted on while it is shown. A click
                    // inside its stale bounds while hidden falls through to the part test.
                    if (m_btn_visible)
                    {
                        SecondaryToolbar.HandleClick(ptCursor);
                        return;
                    }
                }
            }

            // managed objects:
            baseChartRect rcSelected = Selection;
            if (rcSelected != null)
            {
                // Only Header, Footer and Legend open the text editor. A click on ChartArea, or
                // with mRegion None, does nothing here.
                if ((mRegion == DesignerPart.Header) || (mRegion == DesignerPart.Footer) || (mRegion == DesignerPart.Legend))
                    __edit_text(rcSelected, ptCursor);
            }
        }

        /// <summary>
        /// Handle the mouse enter event.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event args</param>
        public void Mouse_Enter(object sender, EventArgs e)
        {
            mMouse_inside = true;
            // mMouse_inside is one of the conditions under which PaintAdornments draws the dashed
            // runtime border.
            InvalidateNotFireChanged();
        }

        /// <summary>
        /// Handle the mouse leave event.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event args</param>
        public void Mouse_Leave(object sender, EventArgs e)
        {
            mMouse_inside = false;
            InvalidateNotFireChanged();
            // Clearing the region means a click arriving after the pointer has left cannot open
            // the text editor for the last hovered part.
            mRegion = DesignerPart.None;
        }

        /// <summary>
        /// Constructor for runtime control.
        /// </summary>
        /// <param name="chart"></param>
        public DesignerUI(C1Chart3D chart)
        {
            // m_runtime selects the runtime branch of Dispose, which unhooks Click, MouseEnter and
            // MouseLeave from mChart.
            m_runtime = true;
            m_basechart = chart;
            mChart = chart;
            mChart.Click += new System.EventHandler(Chart_Click);
            mChart.MouseEnter += new EventHandler(Mouse_Enter);
            mChart.MouseLeave += new EventHandler(Mouse_Leave);
            this.init();
        }

        /// <summary>
        /// Event handler for ChartChanged event.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        /// <remarks>It is used to update the layout UI after chart has been updated.</remarks>
        private void __handle_chart_changed(object sender, System.EventArgs e)
        {
            // the chart type gallery needs to be refreshed:
            m_updateGallery = true;
        }

        /// <summary>
        /// Releases all resources used by this instance
        /// </summary>
        public override void Dispose()
        {
            // remove event handler
            if (myChart != null)
            {
                // Removing a freshly created delegate works because C# delegates compare equal by
                // target and method, so the one added in init is removed.
                myChart.Paint -= new PaintEventHandler(__handle_chart_paint);
            }

            // remove event
            if (m_runtime)
            {
                // The runtime path unhooks the three handlers added by the runtime constructor and
                // then drops the chart reference, after which myChart returns null.
                if (mChart != null)
                {
                    mChart.Click -= new System.EventHandler(Chart_Click);
                    mChart.MouseEnter -= new System.EventHandler(Mouse_Enter);
                    mChart.MouseLeave -= new System.EventHandler(Mouse_Leave);
                    mChart = null;
                }
            }
            else
            {
                if (m_design_designer != null)
                {
                    // The design-time path unhooks only Click, matching what the design-time
                    // constructor added.
                    if (m_design_designer.Control != null)
                        m_design_designer.Control.Click -= new System.EventHandler(Chart_Click);
                    m_design_designer = null;
                }
            }

            // Base cleanup runs last, after this class has detached from the chart.
            base.Dispose();
        }

        /// <summary>
        /// Handler for Chart designer tool UI painting event - Paint UI
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="pe">Event arguments.</param>
        private void __handle_chart_paint(object sender, PaintEventArgs pe)
        {
            // Nothing is painted when the designer has its UI disabled or in web mode; otherwise
            // m_drawUI alone decides whether adornments are drawn.
            if ((m_design_designer != null) && (!m_design_designer.EnableUI))
                return;
            if (m_isweb)
                return;
            if (m_drawUI)
                PaintAdornments(pe);
        }

        /// <summary>
        /// Creates the window tools.
        /// </summary>
        private void create_windowTools()
        {
            // The primary toolbar is anchored 8 pixels from the top-left corner. Its item order is
            // fixed: 0 is the open/close toggle, 1 the chart type and 2 the sub-type, indices used
            // directly elsewhere.
            PrimaryToolbar = new Toolbar(myChart);
            PrimaryToolbar.Origin = new Point(8, 8);

            // menu 1:
            ToolbarItem button = new ToolbarItem(">");
            // The toggle starts in the closed state; __handle_button_close uses its text, ">" or
            // "<", as that state.
            button.ToolTipText = Localizer.GetString("Open toolbar");
            button.Images = ChartImages.ToolbarButtonImages;
            button.ImageIndex = 0;
            button.Clicked += new System.EventHandler(this.__handle_button_close);
            PrimaryToolbar.Items.Add(button);

            button = new ToolbarItem(ChartImages.ChartType32x32Images, true);
            button.ToolTipText = Localizer.GetString("Chart type");
            // Reading MenuCharts here creates the chart-type menu immediately.
            button.ContextMenu = MenuCharts;
            button.CustomImageSize = new Size(BAR_BUTTON_SIZE, BAR_BUTTON_SIZE);
            button.IsVisible = false;
            PrimaryToolbar.Items.Add(button);

            button = new ToolbarItem(ChartImages.Bar32x32Images, true);
            button.ToolTipText = Localizer.GetString("Chart sub-type");
            // The MenuChartTypes getter indexes mTypemap by Items[1].ImageIndex, so the chart-type
            // button must already be in the toolbar when this line runs.
            button.ContextMenu = MenuChartTypes;
            button.CustomImageSize = new Size(BAR_BUTTON_SIZE, BAR_BUTTON_SIZE);
            button.IsVisible = false;
            PrimaryToolbar.Items.Add(button);

            button = new ToolbarItem(ChartImages.ToolbarImages, true);
            // Image 5 of the shared toolbar image list is used for the Layout drop-down.
            button.ImageIndex = 5;
            button.CustomImageSize = new Size(DROP_DOWN_BUTTON_SIZE, DROP_DOWN_BUTTON_SIZE);
            button.ToolTipText = Localizer.GetString("Layout");
            button.IsVisible = false;
            button.ContextMenu = MenuLayout;
            PrimaryToolbar.Items.Add(button);

            // set event handler
            PrimaryToolbar.PaintStarting += new System.EventHandler(this.__handle_relocate_submenu);

            // secondary toolbar:
            SecondaryToolbar = new Toolbar(myChart);

            // menu 2:
            button = new ToolbarItem(ChartImages.ToolbarImages, false);
            // Secondary item order is fixed: 0 font, 1 background, 2 border, 3 compass.
            // __handle_button_elements dispatches by IndexOf and __draw_adornment toggles
            // visibility using the same indices.
            button.ToolTipText = Localizer.GetString("Font");
            button.ImageIndex = 2;
            button.Clicked += new System.EventHandler(this.__handle_button_elements);
            SecondaryToolbar.Items.Add(button);

            button = new ToolbarItem(ChartImages.ToolbarImages, false);
            button.ToolTipText = Localizer.GetString("Background");
            button.ImageIndex = 3;
            button.Clicked += new System.EventHandler(this.__handle_button_elements);
            SecondaryToolbar.Items.Add(button);

            button = new ToolbarItem(ChartImages.ToolbarImages, false);
            button.ToolTipText = Localizer.GetString("Border");
            button.ImageIndex = 4;
            button.Clicked += new System.EventHandler(this.__handle_button_elements);
            SecondaryToolbar.Items.Add(button);

            // compass:
            button = new ToolbarItem("", true);
            // The compass button has no text and no click handler of its own; its menu opens
            // through the popup wiring below.
            button.ContextMenu = MenuCompassState;
            SecondaryToolbar.Items.Add(button);

            // set event handler
            foreach (ToolbarItem button1 in PrimaryToolbar.Items)
            {
                // Every item that owns a context menu gets __handle_show_popup. That handler only
                // adjusts the popup position in web mode.
                if (button1.ContextMenu != null)
                    button1.Clicked += new System.EventHandler(this.__handle_show_popup);
            }

            foreach (ToolbarItem button1 in SecondaryToolbar.Items)
            {
                if (button1.ContextMenu != null)
                    button1.Clicked += new System.EventHandler(this.__handle_show_popup);
            }
        }

        // helper function for calculating popup menu location
        private void __handle_show_popup(object sender, EventArgs e)
        {
            // In web mode the popup is placed at the button's bottom-left corner in screen
            // coordinates, raised by the system caption height.
            if (m_isweb)
            {
                ToolbarItem button = sender as ToolbarItem;
                if (button != null)
                    button.Location = PointToScreen(new Point(button.HitRectangle.Left, button.HitRectangle.Bottom - SystemInformation.CaptionHeight));
            }
        }

        // relocate submenu, enable proper buttons
        private void __handle_relocate_submenu(object sender, EventArgs e)
        {
            // Runs each time the primary toolbar starts painting, but works only after
            // ChartChanged has raised the flag. The flag is cleared first, so the scan runs once
            // per change.
            if (m_updateGallery)
            {
                m_updateGallery = false;

                int parenttype = -1;
                int childtype = -1;
                // The chart's current flags as an int are looked up in mTypemap: the row gives the
                // parent type (0 bar, 1 scatter, 2 surface) and the column gives the sub-type. For
                // example, a value of 45 is found at row 1, column 2.
                int typeindex = ChartState.ToInt(ChartState.CaptureFlags(myChart));

                bool typefound = false;
                // Three rows are searched. Both loops stop at the first match.
                for (int i = 0; i < 3; i++)
                {
                    int[] x = mTypemap[i];
                    for (int j = 0; j < x.Length; j++)
                    {
                        if (x[j] == typeindex)
                        {
                            parenttype = i;
                            childtype = j;
                            typefound = true;
                            break;
                        }
                    }
                    if (typefound) break;
                }
                // When the value appears in no row, both buttons and the sub-type menu keep their
                // previous state.
                if (typefound)
                {
                    PrimaryToolbar.Items[1].ImageIndex = parenttype;
                    // The 64x64 image set of the detected parent serves both the sub-type button
                    // and the rebuilt menu.
                    Image[] image = __images(parenttype, false);
                    PrimaryToolbar.Items[2].Images = image;
                    PrimaryToolbar.Items[2].ImageIndex = childtype;
                    if (mMenuChartTypes != null)
                    {
                        mMenuChartTypes.Items.Clear();
                        // One menu item is added per image. Each is labelled by
                        // ChartState.Describe for the mTypemap entry at the same column of the
                        // detected row.
                        for (int i = 0; i < image.Length; i++)
                        {
                            mMenuChartTypes.Items.Add(
                                myBarGallery.Describe(mTypemap[PrimaryToolbar.Items[1].ImageIndex][i]),
                                image[i],
                                new System.EventHandler(this.__handle_child_chart_type_Click));
                        }
                    }
                }
            }
        }

        // toggle menu window
        private void __handle_button_close(object sender, System.EventArgs e)
        {
            // The item's text is the toggle state: "<" means open, so a click closes and shows
            // image 0; ">" means closed, so a click opens and shows image 1.
            ToolbarItem w = sender as ToolbarItem;
            if (w != null)
            {
                string operate = w.Text;
                if (operate == "<")
                {
                    w.Text = ">";
                    w.ImageIndex = 0;
                    ShowToolbar(false);
                    w.ToolTipText = Localizer.GetString("Open toolbar");
                    return;
                }
                else if (operate == ">")
                {
                    w.Text = "<";
                    w.ImageIndex = 1;
                    w.ToolTipText = Localizer.GetString("Close toolbar");
                    ShowToolbar(true);
                }
            }
        }
        // the font, background and border buttons
        private void __handle_button_elements(object sender, EventArgs e)
        {
            // Shared by the font, background and border buttons. The target in each case is the
            // part currently returned by Selection.
            ToolbarItem w = sender as ToolbarItem;
            if (w != null)
            {
                baseChartRect br;
                // The case is chosen by the button's position in the secondary toolbar, so that
                // order must match the order used in create_windowTools.
                int btnIdx = SecondaryToolbar.Items.IndexOf(w);
                switch (btnIdx)
                {
                    case 0: // Font
                        br = Selection;
                        if (br != null)
                        {
                            // IsInteracting makes GetHitTest return early, so the selection cannot
                            // change while the modal font dialog is open.
                            IsInteracting = true; // pause updating
                            FontDialog fDlg = new FontDialog();
                            fDlg.Font = br.Style2.Font;
                            fDlg.Color = br.Style2.ForeColor;
                            fDlg.ShowColor = true;
                            if (fDlg.ShowDialog() == DialogResult.OK)
                            {
                                // Font and colour are assigned between IncrementUpdateDepth and
                                // EndUpdateInvalidate, so the chart receives both changes inside
                                // one update scope.
                                myChart.IncrementUpdateDepth();
                                br.Style2.Font = fDlg.Font;
                                br.Style2.ForeColor = fDlg.Color;
                                myChart.EndUpdateInvalidate();
                                __repaintDesigner();
                            }
                            // Interaction ends whether the dialog returned OK or not.
                            IsInteracting = false;
                        }
                        break;
                    case 1: // Background
                        br = Selection;
                        if (br != null)
                        {
                            IsInteracting = true; // pause updating
                            // The fill picker is shown without waiting (WaitForClose false). Its
                            // values are written back in bkWnd_Closing, and IsInteracting stays
                            // true until then.
                            FillPickerForm bkWnd = new FillPickerForm(null);
                            bkWnd.Color1 = br.Style2.BackColor;
                            bkWnd.Color2 = br.Style2.BackColor2;
                            bkWnd.GradientStyle = (GradientStyleEnum)br.Style2.GradientStyle;
                            bkWnd.HatchStyle = (HatchStyleEnum)br.Style2.HatchStyle;
                            bkWnd.Opaque = br.Style2.Opaque;
                            // m_crect records the target part, because Selection may point
                            // elsewhere by the time the picker closes.
                            m_crect = br;
                            Rectangle drawBound = w.HitRectangle;
                            drawBound = RectangleToScreen(drawBound);
                            // The picker opens directly below the clicked button, with the button
                            // rectangle converted to screen coordinates.
                            bkWnd.Location = new Point(drawBound.Left, drawBound.Bottom);
                            bkWnd.WaitForClose = false;
                            bkWnd.Closing += new CancelEventHandler(bkWnd_Closing);
                            PlaceDialog(bkWnd);

                            bkWnd.ShowPicker();
                        }
                        break;
                    case 2: // border
                        br = Selection;
                        if (br != null)
                        {
                            IsInteracting = true; // pause updating
                            BorderPickerForm brWnd = new BorderPickerForm(null);
                            // The picker's limits come from the border's own ThicknessLimit and
                            // RadiusLimit, and it is loaded with the current style and the four
                            // corner radii.
                            brWnd.SetMaximums(br.Style2.Border.ThicknessLimit, br.Style2.Border.RadiusLimit);
                            brWnd.Height += 8;
                            brWnd.SelectedBorderStyle = (BorderStyleEnum)br.Style2.Border.BorderStyle;
                            brWnd.SelectedColor = br.Style2.Border.Color;
                            brWnd.Thickness = br.Style2.Border.Thickness;
                            brWnd.RoundingLeftTop = br.Style2.Border.RadiusTopLeft;
                            brWnd.RoundingRightTop = br.Style2.Border.RadiusTopRight;
                            brWnd.RoundingRightBottom = br.Style2.Border.RadiusBottomRight;
                            // The picker's BorderFactory carries the bottom-left radius;
                            // brWnd_Closing copies it back into RadiusBottomLeft.
                            brWnd.BorderFactory = br.Style2.Border.RadiusBottomLeft;

                            // As with the fill picker, the target is kept in m_crect and the new
                            // values are applied in brWnd_Closing.
                            m_crect = br;
                            Rectangle drawBound = w.HitRectangle;
                            drawBound = RectangleToScreen(drawBound);
                            brWnd.Location = new Point(drawBound.Left, drawBound.Bottom);
                            brWnd.WaitForClose = false;
                            brWnd.Closing += new CancelEventHandler(brWnd_Closing);
                            PlaceDialog(brWnd);

                            brWnd.ShowDialog();
                        }
                        break;

                }
            }
        }

        private void bkWnd_Closing(object sender, CancelEventArgs e)
        {
            FillPickerForm brWnd = sender as FillPickerForm;
            // The update runs only when the sender is a FillPickerForm and a target was recorded;
            // IsInteracting is cleared only inside this branch.
            if (brWnd != null && m_crect != null)
            {
                // All five fill properties are copied inside one update scope, with the enums cast
                // across from the picker's own types.
                myChart.IncrementUpdateDepth();
                m_crect.Style2.BackColor = brWnd.Color1;
                m_crect.Style2.BackColor2 = brWnd.Color2;
                m_crect.Style2.Opaque = brWnd.Opaque;
                m_crect.Style2.GradientStyle = (C1.Util.Styles.GradientStyleEnum)brWnd.GradientStyle;
                m_crect.Style2.HatchStyle = (C1.Util.Styles.HatchStyleEnum)brWnd.HatchStyle;
                IsInteracting = false;
                myChart.EndUpdateInvalidate();
                __repaintDesigner();
            }
        }

        private void brWnd_Closing(object sender, CancelEventArgs e)
        {
            BorderPickerForm brWnd = sender as BorderPickerForm;
            // Same pattern as the fill picker: all border settings are copied back in one update
            // scope, then interaction ends and the designer is told the component changed.
            if (brWnd != null && m_crect != null)
            {
                myChart.IncrementUpdateDepth();
                m_crect.Style2.Border.BorderStyle = (C1.Win.C1Chart3DBase.BorderStyleEnum)brWnd.SelectedBorderStyle;
                m_crect.Style2.Border.Color = brWnd.SelectedColor;
                m_crect.Style2.Border.Thickness = brWnd.Thickness;
                m_crect.Style2.Border.RadiusTopLeft = brWnd.RoundingLeftTop;
                m_crect.Style2.Border.RadiusTopRight = brWnd.RoundingRightTop;
                m_crect.Style2.Border.RadiusBottomRight = brWnd.RoundingRightBottom;
                m_crect.Style2.Border.RadiusBottomLeft = brWnd.BorderFactory;
                myChart.EndUpdateInvalidate();
                IsInteracting = false;
                __repaintDesigner();
            }
        }

        // ***************************************
        // gallery, part 1: set/get chart type index
        private ChartState myBarGallery
        {
            get
            {
                // Created lazily and bound to whichever chart myChart returned at that first read.
                if (mBarGallery == null)
                    mBarGallery = new ChartState(myChart);
                return mBarGallery;
            }
        }

        /// <summary>
        /// Main Chart gallery
        /// </summary>
        private ContextMenuStrip MenuCharts
        {
            get
            {
                if (mMenuCharts == null)
                {
                    mMenuCharts = new ContextMenuStrip();
                    // One item per ChartTypeImages entry, labelled from mChartTypestring at the
                    // same index. An item's position therefore equals a parent-type row of
                    // mTypemap.
                    for (int i = 0; i < ChartImages.ChartTypeImages.Length; i++)
                    {
                        mMenuCharts.Items.Add(
                            mChartTypestring[i],
                            ChartImages.ChartTypeImages[i],
                            new System.EventHandler(this.__handle_setting_chart_type_Click));
                    }
                    // Chart-type menu images are scaled to 64 by 64 pixels.
                    mMenuCharts.ImageScalingSize = new Size(64, 64);
                }
                return mMenuCharts;
            }
        }

        private void __handle_setting_chart_type_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem w = sender as ToolStripMenuItem;
            if (w != null)
            {
                // The clicked item's position is the parent type. A negative index means the
                // sender is not an item of this menu.
                int index = MenuCharts.Items.IndexOf(w);
                if (index >= 0)
                {
                    // The small 32x32 set is given to the sub-type button, and its image is reset
                    // to 0 to match the first sub-type applied below.
                    Image[] image = this.__images(index, true);
                    PrimaryToolbar.Items[1].ImageIndex = index;
                    PrimaryToolbar.Items[2].Images = image;
                    PrimaryToolbar.Items[2].ImageIndex = 0;
                    ChartState helper = myBarGallery;
                    // Choosing a parent type always applies the first sub-type of its row. For
                    // example, item 1 (Scatter) applies mTypemap[1][0], which is 13. The flags are
                    // stored in the helper before being applied to the chart.
                    helper.SetFlags(mTypemap[index][0]);
                    helper.ApplyFlags(myChart);
                    __repaintDesigner();
                }
            }
        }
        /// <summary>
        /// <para>Drawing tooltip of chart mode and sub-mode.</para>
        /// </summary>
        protected virtual void PaintChartTypeTip(Rectangle r, string s)
        {
            // Draws straight onto the chart outside the Paint cycle, using a Graphics created here
            // and disposed after drawing.
            Graphics g = myChart.CreateGraphics();
            PaintChartTypeTip(g, r, s);
            g.Dispose();
        }

        /// <summary>
        /// Drawing tooltip of chart mode and sub-mode.
        /// </summary>
        /// <param name="g">The Graphic Object.</param>
        /// <param name="r">Displaying rectangle.</param>
        /// <param name="text">The displayed text.</param>
        protected void PaintChartTypeTip(Graphics g, Rectangle r, string text)
        {
            // Draws a rounded box with corner radius 3 and the system window fill and highlight
            // border, then centres the text both ways within r.
            NumericHelpers.DrawRoundedRectangle(g, SystemBrushes.Window, SystemPens.Highlight, r, 3);

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            g.DrawString(text, Control.DefaultFont, SystemBrushes.ControlText, r, format);
            format.Dispose();
        }
        // chart sub-type
        private ContextMenuStrip MenuChartTypes
        {
            get
            {
                if (mMenuChartTypes == null)
                {
                    // The initial labels come from the mTypemap row selected by the chart-type
                    // button, but the images are always the bar set. __handle_relocate_submenu
                    // later refills the menu for the detected type.
                    mMenuChartTypes = new ContextMenuStrip();
                    Image[] images = ChartImages.Bar64x64Images;
                    for (int i = 0; i < images.Length; i++)
                    {
                        mMenuChartTypes.Items.Add(
                            myBarGallery.Describe(mTypemap[PrimaryToolbar.Items[1].ImageIndex][i])
                            , images[i]
                            , new System.EventHandler(this.__handle_child_chart_type_Click));
                    }
                    // Sub-type menu images are scaled to 64 by 64 pixels.
                    mMenuChartTypes.ImageScalingSize = new Size(64, 64);
                }
                return mMenuChartTypes;
            }
        }

        private void __handle_child_chart_type_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem w = sender as ToolStripMenuItem;
            if (w != null)
            {
                // The item position is the column; the row comes from the chart-type button. For
                // example, row 2 and item 3 select mTypemap[2][3], which is 24.
                int index = MenuChartTypes.Items.IndexOf(w);
                if (index >= 0)
                {
                    PrimaryToolbar.Items[2].ImageIndex = index;
                    ChartState helper = myBarGallery;
                    helper.SetFlags(mTypemap[PrimaryToolbar.Items[1].ImageIndex][index]);
                    helper.ApplyFlags(myChart);
                    __repaintDesigner();
                }
            }
        }

        /// <summary>
        /// Maps a parent type of 0, 1 or 2 to its bar, scatter or surface image set; small selects
        /// 32x32, otherwise 64x64. Any other value returns null.
        /// </summary>
        private Image[] __images(int parentType, bool small)
        {
            // bar , scatter , surface
            switch (parentType)
            {
                // bar
                case 0:
                    if (small)
                        return ChartImages.Bar32x32Images;
                    return ChartImages.Bar64x64Images;
                // scatter
                case 1:
                    if (small)
                        return ChartImages.Scatter32x32Images;
                    return ChartImages.Scatter64x64Images;
                //surface
                case 2:
                    if (small)
                        return ChartImages.Surface32x32Images;
                    return ChartImages.Surface64x64Images;
            }
            return null;
        }

        private ContextMenuStrip MenuLayout
        {
            get
            {
                if (mMenuLayout == null)
                {
                    mMenuLayout = new ContextMenuStrip();

                    // All three items share __handle_display_menu_items, which tells them apart by
                    // comparing their text with the same localized strings.
                    mMenuLayout.Items.Add(Localizer.GetString("Header"),
                        null, new System.EventHandler(this.__handle_display_menu_items));
                    mMenuLayout.Items.Add(Localizer.GetString("Footer"),
                        null, new System.EventHandler(this.__handle_display_menu_items));
                    mMenuLayout.Items.Add(Localizer.GetString("Legend"),
                        null, new System.EventHandler(this.__handle_display_menu_items));

                    // handle Opening event
                    mMenuLayout.Opening += new CancelEventHandler(this.__handle_menu_layout_pop);
                }
                return mMenuLayout;
            }
        }

        private void __handle_menu_layout_pop(object sender, CancelEventArgs e)
        {
            // Header and Footer show as checked only when visible and their text is non-empty;
            // Legend needs only visibility. IsInteracting then freezes hit testing until an item
            // is clicked.
            if (myChart != null)
            {
                ((ToolStripMenuItem)mMenuLayout.Items[0]).Checked = myChart.Header.Visible && myChart.Header.Text.Length > 0;
                ((ToolStripMenuItem)mMenuLayout.Items[1]).Checked = myChart.Footer.Visible && myChart.Footer.Text.Length > 0;
                ((ToolStripMenuItem)mMenuLayout.Items[2]).Checked = myChart.Legend.Visible;

                IsInteracting = true;
            }
        }

        private ContextMenuStrip MenuCompassState
        {
            get
            {
                if (mMenuCompassState == null)
                {
                    mMenuCompassState = new ContextMenuStrip();

                    mMenuCompassState.Items.Add(Localizer.GetString("North"),
                        null, new System.EventHandler(this.__handle_display_menu_items));
                    mMenuCompassState.Items.Add(Localizer.GetString("South"),
                        null, new System.EventHandler(this.__handle_display_menu_items));
                    mMenuCompassState.Items.Add(Localizer.GetString("West"),
                        null, new System.EventHandler(this.__handle_display_menu_items));
                    mMenuCompassState.Items.Add(Localizer.GetString("East"),
                        null, new System.EventHandler(this.__handle_display_menu_items));

                    foreach (ToolStripMenuItem menuItem in mMenuCompassState.Items)
                    {
                        // CheckOnClick lets an item toggle its own check mark. The compass handler
                        // ignores the Checked flag, while the layout items, which lack this
                        // setting, depend on theirs.
                        menuItem.CheckOnClick = true;
                    }

                    // handle Opening event
                    mMenuCompassState.Opening += new CancelEventHandler(this.__handle_menu_state_pop);
                }
                return mMenuCompassState;
            }
        }

        // handling compass pop up menu:
        private void __handle_menu_state_pop(object sender, CancelEventArgs e)
        {
            // The selected part is stored in m_rect, so the item handler moves the part that was
            // selected when the menu opened.
            m_rect = Selection;
            if (m_rect != null)
            {
                ToolStripMenuItem item;
                // Every item is reset to unchecked, enabled and visible, and then only the item
                // matching the part's current Compass value is checked.
                foreach (ToolStripMenuItem menuItem in mMenuCompassState.Items)
                {
                    menuItem.Checked = false;
                    menuItem.Enabled = true;
                    menuItem.Visible = true;
                }

                // For example, a legend docked East checks item 3. Any other Compass value leaves
                // all four items unchecked.
                switch (m_rect.Compass)
                {
                    case CompassEnum.North:
                        item = (ToolStripMenuItem)MenuCompassState.Items[0];
                        item.Checked = true;
                        break;
                    case CompassEnum.South:
                        item = (ToolStripMenuItem)MenuCompassState.Items[1];
                        item.Checked = true;
                        break;
                    case CompassEnum.West:
                        item = (ToolStripMenuItem)MenuCompassState.Items[2];
                        item.Checked = true;
                        break;
                    case CompassEnum.East:
                        item = (ToolStripMenuItem)MenuCompassState.Items[3];
                        item.Checked = true;
                        break;
                    default:
                        break;
                }

                // Interaction starts only when a part is selected; __handle_display_menu_items
                // ends it.
                IsInteracting = true;
            }
        }

        // handling design pop up menu:
        private void __handle_display_menu_items(object sender, EventArgs e)
        {
            // Shared by the layout and compass menus. The item is identified by its text, so these
            // comparisons must use the same localized strings as the menu builders.
            string itemText = null;
            bool flag = false;
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                itemText = menuItem.Text;
                // Layout items are not CheckOnClick, so Checked still holds the state set on
                // Opening, and assigning its negation toggles the part.
                flag = menuItem.Checked;
            }

            if (itemText != null && myChart != null)
            {
                if (itemText == Localizer.GetString("Header"))
                {
                    // A header made visible with empty text receives a default label, so it has
                    // something to display and the layout menu shows it as checked next time.
                    myChart.Header.Visible = !flag;
                    if (myChart.Header.Visible && myChart.Header.Text.Length == 0)
                        myChart.Header.Text = Localizer.GetString("Header");
                }
                else if (itemText == Localizer.GetString("Footer"))
                {
                    myChart.Footer.Visible = !flag;
                    if (myChart.Footer.Visible && myChart.Footer.Text.Length == 0)
                        myChart.Footer.Text = Localizer.GetString("Footer");
                }
                else if (itemText == Localizer.GetString("Legend"))
                {
                    myChart.Legend.Visible = !flag;
                }
                else if (itemText == Localizer.GetString("North"))
                {
                    if (m_rect != null)
                    {
                        m_rect.Compass = CompassEnum.North;
                        // After a compass move the secondary toolbar is hidden, so it is not drawn
                        // at the part's former location.
                        m_btn_visible = false;
                    }
                }
                else if (itemText == Localizer.GetString("South"))
                {
                    if (m_rect != null)
                    {
                        m_rect.Compass = CompassEnum.South;
                        m_btn_visible = false;
                    }
                }
                else if (itemText == Localizer.GetString("West"))
                {
                    if (m_rect != null)
                    {
                        m_rect.Compass = CompassEnum.West;
                        m_btn_visible = false;
                    }
                }
                else if (itemText == Localizer.GetString("East"))
                {
                    if (m_rect != null)
                    {
                        m_rect.Compass = CompassEnum.East;
                        m_btn_visible = false;
                    }
                }
            }
            // Interaction ends for every item click, including one whose text matched no branch.
            IsInteracting = false;
        }

        /// <summary>
        /// Paints the adornments.
        /// </summary>
        /// <param name="pe">The PaintEventArgs</param>
        public void PaintAdornments(PaintEventArgs pe)
        {
            // Nothing is drawn when the component is not selected, when there is no chart, or
            // while dragging.
            if (!isComponentSelected || myChart == null || m_dragging)
                return;

            Graphics g = pe.Graphics;

            if (mMouse_inside || IsInteracting)
            {
                // The dashed border around the whole control is drawn only at runtime, outside web
                // mode, while the mouse is inside or an interaction is open.
                if (m_design_designer == null && !m_isweb)
                {
                    // control boundary is drawn at runtime
                    ControlPaint.DrawBorder(g, myChart.ClientRectangle, SystemColors.ControlText, ButtonBorderStyle.Dashed);
                }
            }

            // measure toolbar layout:
            PrimaryToolbar.MeasureLayout(g);
            // draw adornment:
            if (!m_rect_adorn.IsEmpty)
            {
                // The frame is refreshed from the selected part's current bounds, so a part that
                // has moved since the last hit test is framed where it now is. PrimaryToolbar was
                // measured just above, so its Bounds are current for the overlap checks in
                // __draw_adornment.
                baseChartRect rcb = Selection;
                if (rcb != null)
                {
                    m_rect_adorn = rcb.Bounds;
                }

                Pen p = SystemPens.ControlText;
                __draw_adornment(g, p, m_rect_adorn);
            }

            // draw the toolbar
            if (!this.m_editing_text)
            {
                // Web mode paints the toolbar at its own origin; the WinForms path uses
                // PaintAtMouse against the chart.
                if (m_isweb)
                {
                    PrimaryToolbar.Paint(g, Point.Empty);
                }
                else
                {
                    PrimaryToolbar.PaintAtMouse(g, myChart);
                }
            }

            // The status bar is painted last, on top of the frame and toolbars.
            PaintStatusBar(g);
        }

        /// <summary>
        /// Draws the adornment element.
        /// </summary>
        /// <param name="g">The graph object.</param>
        /// <param name="p">The Pen object.</param>
        /// <param name="a">Represents rectangle object.</param>
        private void __draw_adornment(Graphics g, Pen p, Rectangle a)
        {
            // The frame follows the given rectangle. Secondary button visibility depends on the
            // region: ChartArea hides font and compass, other parts show all four, and None leaves
            // visibility unchanged.
            mChartAdornment.SelectionRect = a;
            string strTooltip = "";

            switch (mRegion)
            {
                case DesignerPart.None:
                    break;

                case DesignerPart.ChartArea:
                    this.SecondaryToolbar.Items[0].IsVisible = false;

                    this.SecondaryToolbar.Items[1].IsVisible = true;

                    this.SecondaryToolbar.Items[2].IsVisible = true;

                    this.SecondaryToolbar.Items[3].IsVisible = false;

                    break;

                default:
                    this.SecondaryToolbar.Items[0].IsVisible = true;

                    this.SecondaryToolbar.Items[1].IsVisible = true;

                    this.SecondaryToolbar.Items[2].IsVisible = true;

                    this.SecondaryToolbar.Items[3].IsVisible = true;

                    break;

            }
            // The frame is drawn with an empty tooltip string.
            mChartAdornment.Draw(g, strTooltip);

            // select the component under the adornment:
            this.__selectSpecifiedComponent();
            // __selectSpecifiedComponent has just set m_selection from mRegion. The secondary
            // toolbar is placed and drawn only while m_btn_visible is set and no text edit is
            // open.
            if (SecondaryToolbar != null && m_btn_visible && !m_editing_text)
            {
                GetCursorPosition();

                // While interacting, the toolbar keeps its position, so it stays beside the picker
                // or menu it opened.
                if (!IsInteracting)
                {
                    this.__setMenuStringLocation(g, a);
                }

                // adjust menu position, so that it will not block the menu panel on top right corner:
                if (SecondaryToolbar.Bounds.IntersectsWith(PrimaryToolbar.Bounds))
                {
                    // The toolbar tries the part's top-right corner, then bottom-left, then
                    // bottom-right, and is hidden if all three overlap the primary toolbar. For a
                    // part at (100,20) sized 200x100 and a 60x24 toolbar, the origins tried are
                    // (240,20), (100,96) and (240,96).
                    SecondaryToolbar.Origin = new Point(a.Right - SecondaryToolbar.Bounds.Width, a.Location.Y);
                    if (SecondaryToolbar.Bounds.IntersectsWith(PrimaryToolbar.Bounds))
                    {
                        SecondaryToolbar.Origin = new Point(a.Left, a.Bottom - SecondaryToolbar.Bounds.Height);
                        if (SecondaryToolbar.Bounds.IntersectsWith(PrimaryToolbar.Bounds))
                        {
                            SecondaryToolbar.Origin = new Point(a.Right - SecondaryToolbar.Bounds.Width, a.Bottom - SecondaryToolbar.Bounds.Height);
                            if (SecondaryToolbar.Bounds.IntersectsWith(PrimaryToolbar.Bounds))
                                m_btn_visible = false;
                        }
                    }
                }

                // make final drawing:
                if (m_btn_visible)
                {
                    if (m_isweb)
                    {
                        SecondaryToolbar.Paint(g, Point.Empty);
                    }
                    else
                    {
                        SecondaryToolbar.PaintAtMouse(g, myChart);
                    }
                }
            }
        }

        /// <summary>
        /// Method for set the menu string loction, avoid block in control rectangle
        /// </summary>
        /// <param name="g">GDI+ graphics drawing object</param>
        /// <param name="a">Current chart rectangle</param>
        private void __setMenuStringLocation(Graphics g, Rectangle a)
        {
            // place menu in non interleaving position
            SecondaryToolbar.Origin = a.Location;

            // measure the toolbar after setting its location, to get its rect
            SecondaryToolbar.MeasureLayout(g);

            // rectangle of the button
            Rectangle widgetRect = SecondaryToolbar.Bounds;

            // measure the size of play ground
            Size chartSize = myChart.Size;

            // if the toolbar is too tall for the rectangle, or it is the legend, move it outside
            if (widgetRect.Height > a.Height / 2 || mRegion == DesignerPart.Legend)
            {
                // if there is empty space above this parent, place button above
                // or, place below
                int topSpace = a.Top;
                // The toolbar moves outside the part when it is taller than half the part, and
                // always for the legend, on whichever side has more room. For a part spanning Top
                // 40 to Bottom 300 in a 400-high chart, topSpace is 40 and bottomSpace is 100, so
                // the toolbar goes below at y 300.
                int bottomSpace = chartSize.Height - a.Bottom;
                if (topSpace > bottomSpace)
                {
                    SecondaryToolbar.Origin = new Point(widgetRect.X, a.Top - widgetRect.Height);
                }
                else
                {
                    SecondaryToolbar.Origin = new Point(widgetRect.X, a.Bottom);
                }
            }

            // if we pop out of chart, shift left
            if (SecondaryToolbar.Origin.X + widgetRect.Width > chartSize.Width)
            {
                // If the toolbar would run past the chart's right edge, it is right-aligned with
                // the part. For a.Right 390 and width 60, the origin x becomes 330.
                SecondaryToolbar.Origin = new Point(a.Right - widgetRect.Width, SecondaryToolbar.Origin.Y);
            }
        }


        /// <summary>
        /// If a UI element was clicked render the result in the adornment.
        /// </summary>
        /// <param name="point">Mouse position (screen coords)</param>
        /// <returns>True if over a UI element.</returns>
        public override bool GetHitTest(Point point)
        {
            // Returns true when the pointer is over something the designer handles. When the
            // component is not selected or there is no chart, it clears the status text and
            // returns false.
            if (!isComponentSelected || myChart == null)
            {
                StatusText = "";
                return false;
            }

            // While a dialog or menu is open the answer is true, and the frame and status are left
            // unchanged.
            if (IsInteracting)
                return true;    // pause updating

            Point pt = GetCursorPosition();
            // When the pointer is on the frame or on a visible toolbar, the tooltip and status are
            // refreshed but the framed region is kept. Over the primary toolbar the frame is
            // cleared.
            if (mChartAdornment.ContainsPoint(pt) || PrimaryToolbar.Bounds.Contains(pt)
                || (m_btn_visible && SecondaryToolbar != null && SecondaryToolbar.Bounds.Contains(pt)))
            {
                ToolTip.ToolTipText = GetToolTipText(pt.X, pt.Y);
                if (PrimaryToolbar.Bounds.Contains(pt))
                    m_rect_adorn = Rectangle.Empty;

                if (__update_statusbar(pt.X, pt.Y))
                    InvalidateNotFireChanged();

                // when we are hovering on UI, don't change m_rect_adorn
                return true;
            }

            // Otherwise the point is classified afresh. Header, Footer and Legend report a hit;
            // ChartArea is framed but reported as no hit.
            mRegion = __hit(pt.X, pt.Y);
            Rectangle rectRegion = Rectangle.Empty;
            bool hitInChart = false;
            switch (mRegion)
            {
                case DesignerPart.Header:
                    rectRegion = myChart.Header.ChartTitle.Bounds;
                    hitInChart = true;
                    break;
                case DesignerPart.Footer:
                    rectRegion = myChart.Footer.ChartTitle.Bounds;
                    hitInChart = true;
                    break;
                case DesignerPart.Legend:
                    rectRegion = myChart.Legend.Bounds;
                    hitInChart = true;
                    break;
                case DesignerPart.ChartArea:
                    rectRegion = myChart.ChartArea.Bounds;
                    break;
                default:
                    rectRegion = Rectangle.Empty;
                    break;
            }
            bool needRepaint = false;
            // A changed region restarts the popup timer from zero, hides the secondary toolbar and
            // takes the new frame.
            if (rectRegion != m_rect_adorn)
            {
                m_timer.Stop();
                m_btn_visible = false;
                m_timer.Start();

                m_rect_adorn = rectRegion;
                needRepaint = true;
            }

            ToolTip.ToolTipText = GetToolTipText(pt.X, pt.Y);

            if (__update_statusbar(pt.X, pt.Y))
            {
                needRepaint = true;
            }

            // At most one invalidation per call, whether it was caused by a region change or by a
            // new status text.
            if (needRepaint)
            {
                InvalidateNotFireChanged();
            }

            return hitInChart;
        }

        /// <summary>
        /// Update the status strip based on mouse position result in m_hit.
        /// </summary>
        /// <param name="xpos">Mouse X position</param>
        /// <param name="ypos">Mouse Y position</param>
        /// <returns>True if the status message changed.</returns>
        private bool __update_statusbar(int xpos, int ypos)
        {
            // Over the secondary toolbar only the part name is shown. Elsewhere Header, Footer and
            // Legend add the click-to-edit hint, ChartArea shows its name only, and None gives an
            // empty string.
            string strTitle = "";

            if (SecondaryToolbar.Bounds.Contains(xpos, ypos))
            {
                switch (mRegion)
                {
                    case DesignerPart.Header:
                        strTitle = Localizer.GetString("Header");
                        break;
                    case DesignerPart.Footer:
                        strTitle = Localizer.GetString("Footer");
                        break;
                    case DesignerPart.Legend:
                        strTitle = Localizer.GetString("Legend");
                        break;
                    case DesignerPart.ChartArea:
                        strTitle = Localizer.GetString("ChartArea");
                        break;
                    default:
                        break;
                }// switch
            }
            else
            {
                switch (mRegion)
                {
                    case DesignerPart.Header:
                        strTitle = Localizer.GetString("Header")
                            + ": " + Localizer.GetString("Click to edit text");
                        break;
                    case DesignerPart.Footer:
                        strTitle = Localizer.GetString("Footer")
                            + ": " + Localizer.GetString("Click to edit text");
                        break;
                    case DesignerPart.Legend:
                        strTitle = Localizer.GetString("Legend")
                            + ": " + Localizer.GetString("Click to edit text");
                        break;
                    case DesignerPart.ChartArea:
                        strTitle = Localizer.GetString("ChartArea");
                        break;
                    default:
                        break;
                }// switch
            }

            // Returns true only when the text differs from the stored status, so callers repaint
            // only on an actual change.
            if (strTitle != m_statusText)
            {
                m_statusText = strTitle;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines which part of the window was hit.
        /// </summary>
        /// <param name="xpos">X mouse</param>
        /// <param name="ypos">Y mouse</param>
        /// <returns>Part of chart that was hit by mouse.</returns>
        private DesignerPart __hit(int xpos, int ypos)
        {
            C1Chart3D chart = myChart;
            // Parts are tested in priority order, and a hidden part is skipped even if its bounds
            // contain the point. Where a legend overlaps the chart area, for example, Legend wins.
            if (chart.Header.ChartTitle.Bounds.Contains(xpos, ypos) && chart.Header.Visible)
                return DesignerPart.Header;
            if (chart.Footer.ChartTitle.Bounds.Contains(xpos, ypos) && chart.Footer.Visible)
                return DesignerPart.Footer;
            if (chart.Legend.Bounds.Contains(xpos, ypos) && chart.Legend.Visible)
                return DesignerPart.Legend;
            if (chart.ChartArea.Bounds.Contains(xpos, ypos) && chart.ChartArea.Visible)
                return DesignerPart.ChartArea;

            // chart rectangle does not count
            return DesignerPart.None;
        }

        private void __repaintDesigner()
        {
            // Only a design-time designer is notified of the change; at runtime this does nothing.
            if (m_design_designer != null)
                m_design_designer.RaiseChanged();
        }

        private void __selectSpecifiedComponent()
        {
            // The selection is cleared first, so a None region leaves nothing selected.
            m_selection = null;

            switch (mRegion)
            {
                case DesignerPart.Header:
                    baseChart bchart1 = myChart;

                    m_selection = bchart1.Header;
                    break;

                case DesignerPart.Footer:
                    baseChart bchart2 = myChart;

                    m_selection = bchart2.Footer;
                    break;

                case DesignerPart.Legend:
                    baseChart bchart3 = myChart;

                    m_selection = bchart3.Legend;
                    break;

                case DesignerPart.ChartArea:
                    m_selection = myChart.ChartArea;
                    break;

            }// switch
        }

        private void __edit_text(baseChartRect a, Point p)
        {
            // The secondary toolbar is hidden and hit testing is paused while the editor is open.
            m_btn_visible = false;
            IsInteracting = true; // pause updating

            // The editor sits exactly over the part's screen bounds and is loaded with the part's
            // text and font.
            TextEntryForm textWnd = new TextEntryForm();
            textWnd.TextContent = a.Text;
            textWnd.TextFont = a.Style2.Font;
            m_crect = a;
            Rectangle drawBound = a.Bounds;
            drawBound = RectangleToScreen(drawBound);
            textWnd.Location = drawBound.Location;
            textWnd.Size = drawBound.Size;
            // The closing handler is attached before the editor is shown, so the edit cannot close
            // without being seen.
            textWnd.Closing += new CancelEventHandler(textWnd_Closing);

            // The editing flag is set before invalidating, so the next paint omits both toolbars
            // while the editor is up.
            m_editing_text = true;
            InvalidateNotFireChanged();
            textWnd.ShowTextDialog();
        }

        private void textWnd_Closing(object sender, CancelEventArgs e)
        {
            TextEntryForm textWnd = sender as TextEntryForm;
            // The text is written back, and the designer notified, only when it changed. The
            // editing flags and target are reset only when both the sender and the target are
            // present.
            if (textWnd != null && m_crect != null)
            {
                bool needrepaint = false;
                if (m_crect.Text != textWnd.TextContent)
                {
                    m_crect.Text = textWnd.TextContent;
                    needrepaint = true;
                }
                // The target is cleared here, so a later picker or editor must set m_crect again
                // before it applies its values.
                m_crect = null;
                IsInteracting = false;
                m_editing_text = false;
                if (needrepaint)
                    this.__repaintDesigner();
            }
        }

        // string on main menu
        private static string[] mChartTypestring = new string[] {
            Localizer.GetString("Bar"),
            Localizer.GetString("Scatter"), 
            Localizer.GetString("Surface")
        };
    }
}
