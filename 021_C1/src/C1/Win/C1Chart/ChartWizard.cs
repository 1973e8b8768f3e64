/*
 * Shows a modal editor for a C1Chart that works against a serialized snapshot. ShowDlg saves the
 * chart to a string, loads that string into the embedded preview chart and freezes the live chart.
 * While the dialog is open, gallery choices are applied to the preview or the live chart, series
 * are edited directly on the live chart, and header, footer and legend settings go to the preview.
 * On Apply they are copied back. Cancel reloads the live chart from the saved string. The same
 * form runs either as a three-step design-time wizard (RunWizard) or as a plain tabbed dialog
 * (RunDialog).
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1ChartBase;
using System.IO;
using System.Drawing.Imaging;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// Summary description for ChartWizard.
    /// </summary>
    internal class ChartWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Bitmap of the live chart taken while it is frozen. It is internal and the chart gets a
        /// back reference through its wizard field, so chart code can reach it. ShowDlg and
        /// btnApply_Click dispose and replace it.
        /// </summary>
        internal System.Drawing.Image previewImage;

        #region ** fields

        /// <summary>
        /// The chart being edited. Series edits and applied gallery settings are written to it
        /// directly.
        /// </summary>
        private C1Chart _chart;
        /// <summary>
        /// True only when started through RunWizard. It switches Back/Next from applying to paging
        /// and keeps Apply always enabled.
        /// </summary>
        private bool _designTime;
        /// <summary>
        /// Cached result of UpdateSelectedGallery. It is null when no type is selected or no
        /// subtype carries the highlight marker.
        /// </summary>
        private ChartTypeEntry _selGallery;
        /// <summary>
        /// Pages shown one at a time in wizard mode. This is only set by RunWizard, so it stays
        /// null in dialog mode, where UpdateWizardTabs is never called.
        /// </summary>
        private TabPage[] _tabPages;
        /// <summary>
        /// Index into _tabPages. Back and Next change it, and UpdateWizardTabs keeps it within
        /// 0..Length-1 by disabling the buttons at the ends.
        /// </summary>
        private int _curTab;
        /// <summary>
        /// Cleared while UpdateElementInfo loads the element controls, so the change events those
        /// loads raise do not write back to the preview.
        /// </summary>
        private bool _serUpdating = true;
        /// <summary>
        /// Set through PendingChanges for edits the comparison in UpdateApplyButtonState cannot
        /// see: series list changes and property-grid edits.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// Serialized snapshot taken in ShowDlg. It seeds the preview and is reloaded into the
        /// chart on Cancel.
        /// </summary>
        private string _chartCopy = string.Empty;
        private TabSelectionHelper _tabHelper;

        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.TabPage tpGallery;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView lvTypes;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ListView lvSubtypes;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tpData;
        private System.Windows.Forms.TabPage tpView;
        private System.Windows.Forms.TabControl tcContent;
        private System.Windows.Forms.TextBox tbInfo;
        private System.Windows.Forms.ImageList ilChartTypes;
        private System.Windows.Forms.ImageList ilXY;
        private System.Windows.Forms.ImageList ilLine;
        private System.Windows.Forms.ImageList ilBar;
        private System.Windows.Forms.ImageList ilArea;
        private System.Windows.Forms.ImageList ilPie;
        private System.Windows.Forms.ImageList ilStock;
        private System.Windows.Forms.ImageList ilPolar;
        private System.Windows.Forms.ImageList ilArrowButtons;
        private System.Windows.Forms.TreeView tvElements;
        private System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.CheckBox cbVisible;
        private System.Windows.Forms.PropertyGrid pgStyle;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private C1Chart _chartPreview;
        private System.Windows.Forms.ComboBox cbCompass;
        private System.Windows.Forms.PropertyGrid pgSer;
        private System.Windows.Forms.ListBox lbSer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnMoveSerUp;
        private System.Windows.Forms.Button btnMoveSerDown;
        private System.Windows.Forms.Button btnAddSer;
        private System.Windows.Forms.Button btnRemSer;
        private System.Windows.Forms.PropertyGrid pgSpecialData;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gallery arrays. The order of the arrays matches the lvTypes items 0..6 used in the
        /// switches, and each entry's position matches a subtype item index. For example, picking
        /// the third bar subtype selects _barGals[2]. The line and XY arrays share entries built
        /// with the same arguments, so MakeDefaultSel's search order decides which type is shown
        /// for such a chart.
        /// </summary>
        private static ChartTypeEntry[] _lineGals = new ChartTypeEntry[] {
                                          new ChartTypeEntry(Chart2DTypeEnum.XYPlot, false, true, false),
                                          ChartTypeEntry.CreateXYPlot(false),
                                          new ChartTypeEntry(Chart2DTypeEnum.XYPlot, true, true, false),
                                          ChartTypeEntry.CreateXYPlot(true),
                                          new ChartTypeEntry(Chart2DTypeEnum.XYPlot, false, true, true),
                                          new ChartTypeEntry(Chart2DTypeEnum.XYPlot, true, true, true)};
        private static ChartTypeEntry[] _xyGals = new ChartTypeEntry[] {
                                         new ChartTypeEntry(Chart2DTypeEnum.XYPlot, false, false, true),
                                         new ChartTypeEntry(Chart2DTypeEnum.XYPlot, false, true, false),
                                         new ChartTypeEntry(Chart2DTypeEnum.XYPlot, false, true, true),
                                         new ChartTypeEntry(Chart2DTypeEnum.XYPlot, false, true, false, FitTypeEnum.Spline),
                                         new ChartTypeEntry(Chart2DTypeEnum.XYPlot, false, true, true, FitTypeEnum.Spline),
                                         new ChartTypeEntry(Chart2DTypeEnum.Bubble, false, false, true),
                                         new ChartTypeEntry(Chart2DTypeEnum.Bubble, false, true, true)};
        private static ChartTypeEntry[] _barGals = new ChartTypeEntry[] {
                                          new ChartTypeEntry(Chart2DTypeEnum.Bar, false),
                                          ChartTypeEntry.CreateBar(false, false),
                                          new ChartTypeEntry(Chart2DTypeEnum.Bar, true),
                                          ChartTypeEntry.CreateBar(true, false),
                                          ChartTypeEntry.CreateForType(Chart2DTypeEnum.Bar, false),
                                          ChartTypeEntry.CreateBar(false, true),
                                          ChartTypeEntry.CreateForType(Chart2DTypeEnum.Bar, true),
                                          ChartTypeEntry.CreateBar(true, true)};
        private static ChartTypeEntry[] _areaGals = new ChartTypeEntry[] {
                                          new ChartTypeEntry(Chart2DTypeEnum.Area, false),
                                          ChartTypeEntry.CreateArea(false),
                                          new ChartTypeEntry(Chart2DTypeEnum.Area, true),
                                          ChartTypeEntry.CreateArea(true)};

        private static ChartTypeEntry[] _pieGals = new ChartTypeEntry[] {
                                          ChartTypeEntry.CreatePie(false, false),
                                          ChartTypeEntry.CreatePie(false, true),
                                          ChartTypeEntry.CreatePie(true, false),
                                          ChartTypeEntry.CreatePie(true, true)};
        private static ChartTypeEntry[] _specialExpGals = new ChartTypeEntry[] {
                                          new ChartTypeEntry(Chart2DTypeEnum.HiLo),
                                          new ChartTypeEntry(Chart2DTypeEnum.HiLoOpenClose),
                                          new ChartTypeEntry(Chart2DTypeEnum.Candle)};
        private static ChartTypeEntry[] _polarRadarGals = new ChartTypeEntry[] {
                                          new ChartTypeEntry(Chart2DTypeEnum.Polar, false, false, true),
                                          new ChartTypeEntry(Chart2DTypeEnum.Polar, false, true, false),
                                          new ChartTypeEntry(Chart2DTypeEnum.Polar, false, true, true),
                                          ChartTypeEntry.CreateRadar(true, false, false),
                                          ChartTypeEntry.CreateRadar(true, true, false),
                                          ChartTypeEntry.CreateRadar(true, false, true)};
        #endregion
        /// <summary>
        /// Write-only. Storing the flag also refreshes the Apply button, so callers only need to
        /// assign it.
        /// </summary>
        internal bool PendingChanges
        {
            set
            {
                _updating = value;
                UpdateApplyButtonState();
            }
        }
            /// <summary>
            /// Localization runs before MinimumSize is captured, so the form can grow but not
            /// shrink below its laid-out size. Sizable replaces the FixedDialog border set by
            /// InitializeComponent.
            /// </summary>
            public ChartWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Localizer.ApplyFormLocalization(this, components);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimumSize = this.Size;
            _tabHelper = TabSelectionHelper.Create(tcContent, true);
        }

        // called by Setup page
        public DialogResult RunWizard(C1Chart chart)
        {
            // Page order Gallery, Data, View defines the wizard steps. Next gets DialogResult.None
            // so it pages instead of closing, and Apply becomes Finish returning OK.
            _chart = chart;
            _tabPages = new TabPage[] { tpGallery, tpData, tpView};
            _designTime = true;
            this.Text = Localizer.GetString("Chart Wizard");
            btnBack.Visible = true;
            btnNext.Text = Localizer.GetString("Next >");
            btnNext.DialogResult = DialogResult.None;
            btnApply.Text = Localizer.GetString("Finish");
            btnApply.DialogResult = DialogResult.OK;
            return ShowDlg();
        }

        // called in runtime (not by Setup page)
        public DialogResult RunDialog(C1Chart chart)
        {
            // Keeps the designer setup: Next is labelled OK and closes with OK after applying, and
            // Back stays hidden.
            _chart = chart;
            return ShowDlg();
        }

        private DialogResult ShowDlg()
        {
            // Cancel is the fallback result if anything before ShowDialog throws.
            DialogResult result = DialogResult.Cancel;
            try
            {
                // The snapshot is taken before anything is changed, so Cancel can return the chart
                // to exactly this state.
                _chartCopy = _chart.SaveChartToString();
                if (!_chart.m_isWeb)
                {
                    // capture image of original chart for later restoration in Cancel mode
                    previewImage = _chart.GetImage(ImageFormat.Bmp);
                    _chart.Repaint = false; //freeze chart instance
                }

                // Links the chart to this form for the dialog's lifetime. The finally block clears
                // the link whether the dialog closes normally or throws.
                _chart.wizard = this;
                _chartPreview.LoadChartFromString(_chartCopy); //chart to edit

                result = ShowDialog();
                if (result == DialogResult.Cancel)
                {
                    // Only Cancel restores. OK leaves whatever Apply/Finish already wrote into the
                    // chart.
                    _chart.LoadChartFromString(_chartCopy); //restore original chart
                }
            }
            finally
            {
                // Always unfreezes the chart and releases the captured bitmap, even on exceptions,
                // so the chart is never left with Repaint off.
                _chart.Repaint = true;

                _chart.wizard = null;
                if (previewImage != null)
                {
                    previewImage.Dispose();
                    previewImage = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Each call builds a new form, so no selection or page state carries over between runs.
        /// </summary>
        internal static DialogResult ShowWizard(C1Chart chart)
        {
            ChartWizard dlg = new ChartWizard();
            return dlg.RunWizard(chart);
        }

        internal static DialogResult EditChart(C1Chart chart)
        {
            ChartWizard dlg = new ChartWizard();
            return dlg.RunDialog(chart);
        }

        /// <summary>
        /// Each image list holds every subtype picture twice: a normal image at index i and a
        /// highlighted one at i + n, where n is the item count. Only the first half becomes items,
        /// so a list of 16 images gives 8 items. The item count must equal the matching gallery
        /// array's length, because UpdateSelectedGallery indexes the array by item position.
        /// </summary>
        private void LoadChartTypes(ListView view, ImageList imgList)
        {
            view.Items.Clear();
            for (int i = 0; i < imgList.Images.Count / 2; i++)
            {
                view.Items.Add((i + 1).ToString()).ImageIndex = i;
            }
            // Toggling Scrollable off and on makes the view recompute its scroll bars for the new
            // item set.
            view.ArrangeIcons(ListViewAlignment.SnapToGrid);
            view.Scrollable = false;
            view.Scrollable = true;
        }

        /// <summary>
        /// Marks the chosen subtype by switching it to its highlighted image and then clearing the
        /// real selection. From then on the image index, not SelectedIndices, records the choice.
        /// Example: with 6 items and item 2 selected, item 2 gets image 8 and the rest keep 0..5.
        /// </summary>
        private void ResetChartImages(ListView view)
        {
            if (view.SelectedIndices.Count > 0)
            {
                for (int i = 0; i < view.Items.Count; i++)
                {
                    view.Items[i].ImageIndex = i;
                }
                view.Items[view.SelectedIndices[0]].ImageIndex += view.Items.Count;
                view.Items[view.SelectedIndices[0]].Selected = false; // remove focus rect
            }
        }

        /// <summary>
        /// Reads back the marker set by ResetChartImages. It returns the item whose image index
        /// equals Count + i, or -1 when none is highlighted.
        /// </summary>
        private int GetChartImageTransparentIndex(ListView view)
        {
            for (int i = 0; i < view.Items.Count; i++)
            {
                if (view.Items[i].ImageIndex == view.Items.Count + i)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns on the first entry that matches the chart. Selecting the type item raises
        /// lvTypes_SelectedIndexChanged, which loads the subtype items before Items[i] is touched.
        /// Selecting the subtype then fires its handler, which highlights it.
        /// </summary>
        private bool SelectChartGallery(ChartTypeEntry[] galList, int mainItem)
        {
            for (int i = 0; i < galList.Length; i++)
            {
                if (galList[i].Matches(_chart))
                {
                    lvTypes.EnsureVisible(mainItem);
                    lvTypes.Items[mainItem].Selected = true;
                    lvSubtypes.Items[i].Selected = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Galleries are tried in the same order as the lvTypes items. If nothing matches, the Line
        /// type is selected with no subtype, so _selGallery stays null.
        /// </summary>
        private void MakeDefaultSel()
        {
            if (_chart == null)
            {
                return;
            }
            if (SelectChartGallery(_lineGals, 0)) return;
            if (SelectChartGallery(_xyGals, 1)) return;
            if (SelectChartGallery(_barGals, 2)) return;
            if (SelectChartGallery(_areaGals, 3)) return;
            if (SelectChartGallery(_pieGals, 4)) return;
            if (SelectChartGallery(_specialExpGals, 5)) return;
            if (SelectChartGallery(_polarRadarGals, 6)) return;

            // set default to the first gallery
            lvTypes.Items[0].Selected = true;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Wizard mode starts by showing only the first page. In dialog mode all three pages
            // stay in the tab control.
            if (_designTime)
            {
                UpdateWizardTabs(); // only show tabpages for design time
            }
            tbInfo.Text = "";
            MakeDefaultSel();
            // Selecting Header fires AfterSelect, which fills the text, visibility, compass and
            // style controls from the preview.
            tvElements.SelectedNode = tvElements.Nodes[0];
            UpdateTextValues();
            UpdateApplyButtonState();
        }

        /// <summary>
        /// The type index picks the array and the highlight marker picks the entry. Both must be
        /// present, otherwise the result stays null.
        /// </summary>
        private void UpdateSelectedGallery()
        {
            _selGallery = null;
            if (lvTypes.SelectedIndices.Count != 0)
            {
                int subItem = GetChartImageTransparentIndex(lvSubtypes);
                if (subItem >= 0)
                {
                    switch (lvTypes.SelectedIndices[0])
                    {
                        case 0:
                            _selGallery = _lineGals[subItem];
                            break;
                        case 1:
                            _selGallery = _xyGals[subItem];
                            break;
                        case 2:
                            _selGallery = _barGals[subItem];
                            break;
                        case 3:
                            _selGallery = _areaGals[subItem];
                            break;
                        case 4:
                            _selGallery = _pieGals[subItem];
                            break;
                        case 5:
                            _selGallery = _specialExpGals[subItem];
                            break;
                        case 6:
                            _selGallery = _polarRadarGals[subItem];
                            break;
                    }
                }
            }
        }

        private void UpdateInfoLabel()
        {
            // Only tab index 0 shows a description. Other tabs clear the info line.
            if (tcContent.SelectedIndex == 0)
            {
                UpdateSelectedGallery();
                if (_selGallery != null)
                {
                    tbInfo.Text = _selGallery.Describe();
                }
                else
                {
                    tbInfo.Text = "";
                }
            }
            else
            {
                tbInfo.Text = "";
            }
        }

        /// <summary>
        /// The chart's first group supplies the type unless a gallery entry is selected, in which
        /// case the pending type wins. The grid then shows the type-specific settings object for
        /// that group. HiLo, HiLoOpenClose and Candle all edit HiLoData, and types without a case
        /// show an empty grid.
        /// </summary>
        private void UpdateChartPropertyGrid()
        {
            Chart2DTypeEnum type = _chart.ChartGroups[0].ChartType;
            UpdateSelectedGallery();
            if (_selGallery != null)
            {
                type = _selGallery.ChartType;
            }
            switch (type)
            {
                case Chart2DTypeEnum.Bubble:
                    pgSpecialData.SelectedObject = _chart.ChartGroups[0].Bubble;
                    break;
                case Chart2DTypeEnum.Bar:
                    pgSpecialData.SelectedObject = _chart.ChartGroups[0].Bar;
                    break;
                case Chart2DTypeEnum.Pie:
                    pgSpecialData.SelectedObject = _chart.ChartGroups[0].Pie;
                    break;
                case Chart2DTypeEnum.Polar:
                    pgSpecialData.SelectedObject = _chart.ChartGroups[0].Polar;
                    break;
                case Chart2DTypeEnum.Radar:
                    pgSpecialData.SelectedObject = _chart.ChartGroups[0].Radar;
                    break;
                case Chart2DTypeEnum.HiLo:                    
                case Chart2DTypeEnum.HiLoOpenClose:
                    pgSpecialData.SelectedObject = _chart.ChartGroups[0].HiLoData;
                    break;
                case Chart2DTypeEnum.Candle:
                    pgSpecialData.SelectedObject = _chart.ChartGroups[0].HiLoData;
                    break;
                default:
                    pgSpecialData.SelectedObject = null;
                    break;
            }
        }
        /// <summary>
        /// Removes every page and re-adds only the current one, so tcContent never holds more than
        /// one page in wizard mode. Example: with three pages and _curTab 2, Next is disabled and
        /// Enter triggers Finish.
        /// </summary>
        private void UpdateWizardTabs()
        {
            tcContent.TabPages.Clear();
            tcContent.TabPages.Add(_tabPages[_curTab]);
            UpdateTabPages();
            btnBack.Enabled = _curTab > 0;
            btnNext.Enabled = _curTab < _tabPages.Length - 1;
            if (btnNext.Enabled)
            {
                this.AcceptButton = btnNext;
            }
            else
            {
                this.AcceptButton = btnApply;
                btnApply.Select();
            }
        }
        /// <summary>
        /// Cases match the node texts set in InitializeComponent. Any other node text leaves the
        /// controls as they were.
        /// </summary>
        private void UpdateElementInfo()
        {
            _serUpdating = false;
            switch (tvElements.SelectedNode.Text)
            {
                case "Header":
                    tbText.Text = _chartPreview.Header.Text;
                    cbVisible.Checked = _chartPreview.Header.Visible;
                    pgStyle.SelectedObject = _chartPreview.Header.Style;
                    // The enum name is written as Text. With a DropDownList combo this selects the
                    // item whose text equals that name.
                    cbCompass.Text = _chartPreview.Header.Compass.ToString();
                    break;
                case "Footer":
                    tbText.Text = _chartPreview.Footer.Text;
                    cbVisible.Checked = _chartPreview.Footer.Visible;
                    pgStyle.SelectedObject = _chartPreview.Footer.Style;
                    cbCompass.Text = _chartPreview.Footer.Compass.ToString();
                    break;
                case "Legend":
                    tbText.Text = _chartPreview.Legend.Text;
                    cbVisible.Checked = _chartPreview.Legend.Visible;
                    pgStyle.SelectedObject = _chartPreview.Legend.Style;
                    cbCompass.Text = _chartPreview.Legend.Compass.ToString();
                    break;
            }
            _serUpdating = true;
        }

        /// <summary>
        /// Writes control values into the preview only, never into the live chart.
        /// AdjustOriginalElementValues copies them across on Apply.
        /// </summary>
        private void UpdateChartElement()
        {
            if (!_serUpdating)
            {
                return;
            }
            switch (tvElements.SelectedNode.Text)
            {
                case "Header":
                    _chartPreview.Header.Text = tbText.Text;
                    _chartPreview.Header.Visible = cbVisible.Checked;
                    // The cast relies on the combo items' order (North, South, East, West)
                    // matching the enum's numeric values.
                    _chartPreview.Header.Compass = (CompassEnum)cbCompass.SelectedIndex;
                    break;
                case "Footer":
                    _chartPreview.Footer.Text = tbText.Text;
                    _chartPreview.Footer.Visible = cbVisible.Checked;
                    _chartPreview.Footer.Compass = (CompassEnum)cbCompass.SelectedIndex;
                    break;
                case "Legend":
                    _chartPreview.Legend.Text = tbText.Text;
                    _chartPreview.Legend.Visible = cbVisible.Checked;
                    _chartPreview.Legend.Compass = (CompassEnum)cbCompass.SelectedIndex;
                    break;
            }
            UpdateApplyButtonState();
        }

		/// <summary>
		/// Copies element text, visibility and position from the live chart into the preview. It
		/// then builds a style set from the live chart's named styles and assigns it as the
		/// preview's control style.
		/// </summary>
		private void UpdateTextValues()
		{
			_chartPreview.Header.Text = _chart.Header.Text;
			_chartPreview.Header.Visible = _chart.Header.Visible;
			_chartPreview.Header.Compass = _chart.Header.Compass;

			_chartPreview.Footer.Text = _chart.Footer.Text;
			_chartPreview.Footer.Visible = _chart.Footer.Visible;
			_chartPreview.Footer.Compass = _chart.Footer.Compass;

			_chartPreview.Legend.Text = _chart.Legend.Text;
			_chartPreview.Legend.Visible = _chart.Legend.Visible;
			_chartPreview.Legend.Compass = _chart.Legend.Compass;

            NamedStyleCollection copier = new NamedStyleCollection(_chart);
            copier.Reload();
            copier.Reset();
            _chartPreview.ControlStyle = copier.BuildStyles();
		}

		/// <summary>
		/// Copies text, visibility, compass and base-style attributes from the preview back to the
		/// live chart. It is wrapped in an update-depth pair so the chart invalidates once at the
		/// end instead of after each assignment.
		/// </summary>
		private void AdjustOriginalElementValues()
		{
            ((C1.Win.C1ChartBase.baseChart)_chart).IncrementUpdateDepth();

			_chart.Header.Text = _chartPreview.Header.Text;
			_chart.Header.Visible = _chartPreview.Header.Visible;
			_chart.Header.Compass = _chartPreview.Header.Compass;
			_chartPreview.Header.Style.BaseStyle.GetStyleNode().CopyAttributesTo(_chart.Header.Style.BaseStyle.GetStyleNode());

			_chart.Footer.Text = _chartPreview.Footer.Text;
			_chart.Footer.Visible = _chartPreview.Footer.Visible;
			_chart.Footer.Compass = _chartPreview.Footer.Compass;
			_chartPreview.Footer.Style.BaseStyle.GetStyleNode().CopyAttributesTo(_chart.Footer.Style.BaseStyle.GetStyleNode());

			_chart.Legend.Text = _chartPreview.Legend.Text;
			_chart.Legend.Visible = _chartPreview.Legend.Visible;
			_chart.Legend.Compass = _chartPreview.Legend.Compass;
			_chartPreview.Legend.Style.BaseStyle.GetStyleNode().CopyAttributesTo(_chart.Legend.Style.BaseStyle.GetStyleNode());

            ((C1.Win.C1ChartBase.baseChart)_chart).DecrementUpdateAndInvalidate();
		}

		/// <summary>
		/// Runs on tab changes, on wizard page changes and after series edits. The gallery page is
		/// resynced from the live chart. Deselecting first makes the following selection raise its
		/// change event even when the same type is chosen again. The View page applies the chosen
		/// gallery to the preview. The Data page applies it to the live chart, whose series list
		/// the page edits.
		/// </summary>
		private void UpdateTabPages()
		{
			if (tpGallery.Equals(tcContent.SelectedTab))
			{
				if (lvTypes.SelectedIndices.Count > 0)
				{
					lvTypes.Items[lvTypes.SelectedIndices[0]].Selected = false;
				}
				MakeDefaultSel();
			}

			if (tpView.Equals(tcContent.SelectedTab))
			{
				UpdateSelectedGallery();
				if (_selGallery != null)
				{
					_selGallery.Apply(_chartPreview);
				}
			}
			if (tpData.Equals(tcContent.SelectedTab))
			{
				UpdateSelectedGallery();
				if (_selGallery != null)
				{
					_selGallery.Apply(_chart);
				}

				// The previous selection is kept and clamped to the rebuilt list. Example: with 3
				// series, item 2 selected and one series removed, the count is 2 and the index
				// becomes 1. With no series it becomes -1, which clears the selection.
				int serIndex = lbSer.SelectedIndex;
				if (serIndex == -1)
				{
					serIndex = 0;
				}
				if (serIndex >= (_chart.ChartGroups[0].ChartData.SeriesList.Count))
				{
					serIndex = _chart.ChartGroups[0].ChartData.SeriesList.Count-1;
				}
				lbSer.Items.Clear();
				for (int i = 0; i < _chart.ChartGroups[0].ChartData.SeriesList.Count; i++)
				{
					lbSer.Items.Add(_chart.ChartGroups[0].ChartData.SeriesList[i].Label);
				}
				lbSer.SelectedIndex = serIndex;
				lbSer.Refresh();
				UpdateChartPropertyGrid();
			}
		}

        /// <summary>
        /// Design time always allows Finish. Otherwise Apply is enabled when the selected gallery
        /// differs from the chart, when a pending edit was flagged, or when any text, visibility or
        /// compass value differs between the preview and the live chart.
        /// </summary>
        private void UpdateApplyButtonState()
        {
            if (_designTime)
            {
                btnApply.Enabled = true;
                return;
            }
            UpdateSelectedGallery();

            if (_selGallery != null && !_selGallery.Matches(_chart))
            {
                // changed gallery settings
                btnApply.Enabled = true;
            }
            else if (_updating)
            {
                btnApply.Enabled = true;
            }
            else
            { // check if elements changed
                btnApply.Enabled =
                   !(_chart.Header.Text.Equals(_chartPreview.Header.Text))
                || !(_chart.Header.Visible == _chartPreview.Header.Visible)
                || !(_chart.Header.Compass == _chartPreview.Header.Compass)
                || !(_chart.Footer.Text.Equals(_chartPreview.Footer.Text))
                || !(_chart.Footer.Visible == _chartPreview.Footer.Visible)
                || !(_chart.Footer.Compass == _chartPreview.Footer.Compass)
                || !(_chart.Legend.Text.Equals(_chartPreview.Legend.Text))
                || !(_chart.Legend.Visible == _chartPreview.Legend.Visible)
                || !(_chart.Legend.Compass == _chartPreview.Legend.Compass);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the designer layout and wires the event handlers below. The lvTypes item order
        /// here is the 0..6 index that the gallery switches rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Line", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 0);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "XY-plot", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Bar", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 2);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Area", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 3);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Pie", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 4);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Stock", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 5);
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Polar/Radar", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 6);
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChartWizard));
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "1", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 0);
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "2", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 1);
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "3", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 2);
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "4", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 3);
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "5", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))))}, 4);
            this.btnApply = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.tpGallery = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.lvTypes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.ilChartTypes = new System.Windows.Forms.ImageList(this.components);
            this.lvSubtypes = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.ilXY = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.tpData = new System.Windows.Forms.TabPage();
            this.pgSpecialData = new System.Windows.Forms.PropertyGrid();
            this.btnMoveSerDown = new System.Windows.Forms.Button();
            this.btnMoveSerUp = new System.Windows.Forms.Button();
            this.btnRemSer = new System.Windows.Forms.Button();
            this.btnAddSer = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lbSer = new System.Windows.Forms.ListBox();
            this.pgSer = new System.Windows.Forms.PropertyGrid();
            this.tpView = new System.Windows.Forms.TabPage();
            this._chartPreview = new C1Chart();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cbCompass = new System.Windows.Forms.ComboBox();
            this.tbText = new System.Windows.Forms.TextBox();
            this.cbVisible = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.pgStyle = new System.Windows.Forms.PropertyGrid();
            this.tvElements = new System.Windows.Forms.TreeView();
            this.tcContent = new System.Windows.Forms.TabControl();
            this.tbInfo = new System.Windows.Forms.TextBox();
            this.ilLine = new System.Windows.Forms.ImageList(this.components);
            this.ilBar = new System.Windows.Forms.ImageList(this.components);
            this.ilArea = new System.Windows.Forms.ImageList(this.components);
            this.ilPie = new System.Windows.Forms.ImageList(this.components);
            this.ilStock = new System.Windows.Forms.ImageList(this.components);
            this.ilPolar = new System.Windows.Forms.ImageList(this.components);
            this.ilArrowButtons = new System.Windows.Forms.ImageList(this.components);
            this.tpGallery.SuspendLayout();
            this.tpData.SuspendLayout();
            this.tpView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._chartPreview)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tcContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnApply.Location = new System.Drawing.Point(304, 314);
            this.btnApply.Name = "btnApply";
            this.btnApply.TabIndex = 14;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(4, 298);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 4);
            this.panel1.TabIndex = 16;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 314);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnNext.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnNext.Location = new System.Drawing.Point(196, 314);
            this.btnNext.Name = "btnNext";
            this.btnNext.TabIndex = 13;
            this.btnNext.Text = "OK";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnBack.Location = new System.Drawing.Point(118, 314);
            this.btnBack.Name = "btnBack";
            this.btnBack.TabIndex = 12;
            this.btnBack.Text = "< Back";
            this.btnBack.Visible = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // tpGallery
            // 
            this.tpGallery.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label2,
                this.lvTypes,
                this.lvSubtypes,
                this.label1});
            this.tpGallery.Location = new System.Drawing.Point(4, 22);
            this.tpGallery.Name = "tpGallery";
            this.tpGallery.Size = new System.Drawing.Size(376, 238);
            this.tpGallery.TabIndex = 0;
            this.tpGallery.Text = "Gallery";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(128, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "Chart sub-type:";
            // 
            // lvTypes
            // 
            this.lvTypes.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.lvTypes.BackColor = System.Drawing.SystemColors.Window;
            this.lvTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader1});
            this.lvTypes.FullRowSelect = true;
            this.lvTypes.GridLines = true;
            this.lvTypes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvTypes.HideSelection = false;
            this.lvTypes.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                listViewItem1,
                listViewItem2,
                listViewItem3,
                listViewItem4,
                listViewItem5,
                listViewItem6,
                listViewItem7});
            this.lvTypes.Location = new System.Drawing.Point(4, 32);
            this.lvTypes.MultiSelect = false;
            this.lvTypes.Name = "lvTypes";
            this.lvTypes.Size = new System.Drawing.Size(120, 200);
            this.lvTypes.SmallImageList = this.ilChartTypes;
            this.lvTypes.TabIndex = 4;
            this.lvTypes.View = System.Windows.Forms.View.Details;
            this.lvTypes.SelectedIndexChanged += new System.EventHandler(this.lvTypes_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 100;
            // 
            // ilChartTypes
            // 
            this.ilChartTypes.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilChartTypes.ImageSize = new System.Drawing.Size(32, 32);
            this.ilChartTypes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilChartTypes.ImageStream")));
            this.ilChartTypes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lvSubtypes
            // 
            this.lvSubtypes.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.lvSubtypes.BackColor = System.Drawing.SystemColors.Window;
            this.lvSubtypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvSubtypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader2});
            this.lvSubtypes.GridLines = true;
            this.lvSubtypes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvSubtypes.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                listViewItem8,
                listViewItem9,
                listViewItem10,
                listViewItem11,
                listViewItem12});
            this.lvSubtypes.LabelWrap = false;
            this.lvSubtypes.Location = new System.Drawing.Point(132, 32);
            this.lvSubtypes.MultiSelect = false;
            this.lvSubtypes.Name = "lvSubtypes";
            this.lvSubtypes.Size = new System.Drawing.Size(240, 200);
            this.lvSubtypes.SmallImageList = this.ilXY;
            this.lvSubtypes.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvSubtypes.TabIndex = 5;
            this.lvSubtypes.View = System.Windows.Forms.View.SmallIcon;
            this.lvSubtypes.SelectedIndexChanged += new System.EventHandler(this.lvSubtypes_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 16;
            // 
            // ilXY
            // 
            this.ilXY.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilXY.ImageSize = new System.Drawing.Size(64, 64);
            this.ilXY.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilXY.ImageStream")));
            this.ilXY.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Chart type:";
            // 
            // tpData
            // 
            this.tpData.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.pgSpecialData,
                this.btnMoveSerUp,
                this.btnMoveSerDown,
                this.btnRemSer,
                this.btnAddSer,
                this.label3,
                this.lbSer,
                this.pgSer});
            this.tpData.Location = new System.Drawing.Point(4, 22);
            this.tpData.Name = "tpData";
            this.tpData.Size = new System.Drawing.Size(376, 238);
            this.tpData.TabIndex = 2;
            this.tpData.Text = "Data";
            this.tpData.Visible = false;
            // 
            // pgSpecialData
            // 
            this.pgSpecialData.CommandsVisibleIfAvailable = true;
            this.pgSpecialData.HelpVisible = false;
            this.pgSpecialData.LargeButtons = false;
            this.pgSpecialData.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgSpecialData.Location = new System.Drawing.Point(4, 176);
            this.pgSpecialData.Name = "pgSpecialData";
            this.pgSpecialData.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.pgSpecialData.Size = new System.Drawing.Size(160, 60);
            this.pgSpecialData.TabIndex = 8;
            this.pgSpecialData.Text = "PropertyGrid";
            this.pgSpecialData.ToolbarVisible = false;
            this.pgSpecialData.ViewBackColor = System.Drawing.SystemColors.Window;
            this.pgSpecialData.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.pgSpecialData.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgSpecialData_PropertyValueChanged);
            // 
            // btnMoveSerUp
            // 
            this.btnMoveSerUp.ImageIndex = 0;
            this.btnMoveSerUp.ImageList = this.ilArrowButtons;
            this.btnMoveSerUp.Location = new System.Drawing.Point(116, 4);
            this.btnMoveSerUp.Name = "btnMoveSerUp";
            this.btnMoveSerUp.Size = new System.Drawing.Size(20, 20);
            this.btnMoveSerUp.TabIndex = 4;
            this.btnMoveSerUp.Text = "";
            this.btnMoveSerUp.Click += new System.EventHandler(this.btnMoveSerUp_Click);
            // 
            // btnMoveSerDown
            // 
            this.btnMoveSerDown.ImageIndex = 1;
            this.btnMoveSerDown.ImageList = this.ilArrowButtons;
            this.btnMoveSerDown.Location = new System.Drawing.Point(144, 4);
            this.btnMoveSerDown.Name = "btnMoveSerDown";
            this.btnMoveSerDown.Size = new System.Drawing.Size(20, 20);
            this.btnMoveSerDown.TabIndex = 5;
            this.btnMoveSerDown.Text = "";
            this.btnMoveSerDown.Click += new System.EventHandler(this.btnMoveSerDown_Click);
            // 
            // btnRemSer
            // 
            this.btnRemSer.Location = new System.Drawing.Point(96, 132);
            this.btnRemSer.Name = "btnRemSer";
            this.btnRemSer.Size = new System.Drawing.Size(56, 20);
            this.btnRemSer.TabIndex = 7;
            this.btnRemSer.Text = "Remove";
            this.btnRemSer.Click += new System.EventHandler(this.btnRemSer_Click);
            // 
            // btnAddSer
            // 
            this.btnAddSer.Location = new System.Drawing.Point(16, 132);
            this.btnAddSer.Name = "btnAddSer";
            this.btnAddSer.Size = new System.Drawing.Size(56, 20);
            this.btnAddSer.TabIndex = 6;
            this.btnAddSer.Text = "Add";
            this.btnAddSer.Click += new System.EventHandler(this.bntAddSer_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Data series";
            // 
            // lbSer
            // 
            this.lbSer.Location = new System.Drawing.Point(4, 28);
            this.lbSer.Name = "lbSer";
            this.lbSer.Size = new System.Drawing.Size(160, 95);
            this.lbSer.TabIndex = 2;
            this.lbSer.SelectedIndexChanged += new System.EventHandler(this.lbSer_SelectedIndexChanged);
            // 
            // pgSer
            // 
            this.pgSer.CommandsVisibleIfAvailable = true;
            this.pgSer.HelpVisible = false;
            this.pgSer.LargeButtons = false;
            this.pgSer.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgSer.Location = new System.Drawing.Point(168, 4);
            this.pgSer.Name = "pgSer";
            this.pgSer.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.pgSer.Size = new System.Drawing.Size(208, 232);
            this.pgSer.TabIndex = 1;
            this.pgSer.Text = "propertyGrid1";
            this.pgSer.ToolbarVisible = false;
            this.pgSer.ViewBackColor = System.Drawing.SystemColors.Window;
            this.pgSer.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.pgSer.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgSer_PropertyValueChanged);
            // 
            // tpView
            // 
            this.tpView.Controls.AddRange(new System.Windows.Forms.Control[] {
                this._chartPreview,
                this.tabControl2,
                this.tvElements});
            this.tpView.Location = new System.Drawing.Point(4, 22);
            this.tpView.Name = "tpView";
            this.tpView.Size = new System.Drawing.Size(376, 238);
            this.tpView.TabIndex = 1;
            this.tpView.Text = "View";
            this.tpView.Visible = false;
            // 
            // _chartPreview
            // 
            this._chartPreview.BackColor = System.Drawing.Color.White;
            this._chartPreview.Location = new System.Drawing.Point(180, 4);
            this._chartPreview.Name = "chPreview";
            this._chartPreview.Size = new System.Drawing.Size(192, 232);
            this._chartPreview.TabIndex = 6;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.tabPage1,
                this.tabPage2});
            this.tabControl2.Location = new System.Drawing.Point(0, 60);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(176, 176);
            this.tabControl2.TabIndex = 5;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.cbCompass,
                this.tbText,
                this.cbVisible});
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(168, 150);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Text";
            // 
            // cbCompass
            // 
            this.cbCompass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCompass.Items.AddRange(new object[] {
                "North",
                "South",
                "East",
                "West"});
            this.cbCompass.Location = new System.Drawing.Point(92, 12);
            this.cbCompass.MaxDropDownItems = 4;
            this.cbCompass.Name = "cbCompass";
            this.cbCompass.Size = new System.Drawing.Size(72, 21);
            this.cbCompass.TabIndex = 3;
            this.cbCompass.SelectedIndexChanged += new System.EventHandler(this.cbCompass_SelectedIndexChanged);
            // 
            // tbText
            // 
            this.tbText.Location = new System.Drawing.Point(4, 44);
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(160, 48);
            this.tbText.TabIndex = 1;
            this.tbText.Text = "";
            this.tbText.WordWrap = false;
            this.tbText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
            // 
            // cbVisible
            // 
            this.cbVisible.Location = new System.Drawing.Point(4, 8);
            this.cbVisible.Name = "cbVisible";
            this.cbVisible.Size = new System.Drawing.Size(72, 24);
            this.cbVisible.TabIndex = 2;
            this.cbVisible.Text = "Visible";
            this.cbVisible.CheckedChanged += new System.EventHandler(this.cbVisible_CheckedChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.pgStyle});
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(168, 150);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Style";
            // 
            // pgStyle
            // 
            this.pgStyle.CommandsVisibleIfAvailable = true;
            this.pgStyle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgStyle.HelpVisible = false;
            this.pgStyle.LargeButtons = false;
            this.pgStyle.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgStyle.Name = "pgStyle";
            this.pgStyle.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.pgStyle.Size = new System.Drawing.Size(168, 150);
            this.pgStyle.TabIndex = 3;
            this.pgStyle.Text = "propertyGrid1";
            this.pgStyle.ToolbarVisible = false;
            this.pgStyle.ViewBackColor = System.Drawing.SystemColors.Window;
            this.pgStyle.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.pgStyle.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgStyle_PropertyValueChanged);
            // 
            // tvElements
            // 
            this.tvElements.HideSelection = false;
            this.tvElements.ImageIndex = -1;
            this.tvElements.Location = new System.Drawing.Point(0, 4);
            this.tvElements.Name = "tvElements";
            this.tvElements.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
                new System.Windows.Forms.TreeNode("Header"),
                new System.Windows.Forms.TreeNode("Footer"),
                new System.Windows.Forms.TreeNode("Legend")});
            this.tvElements.SelectedImageIndex = -1;
            this.tvElements.Size = new System.Drawing.Size(176, 52);
            this.tvElements.TabIndex = 0;
            this.tvElements.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvElements_AfterSelect);
            // 
            // tcContent
            // 
            this.tcContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcContent.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.tpGallery,
                this.tpData,
                this.tpView});
            this.tcContent.ItemSize = new System.Drawing.Size(44, 18);
            this.tcContent.Location = new System.Drawing.Point(4, 6);
            this.tcContent.Name = "tabControl1";
            this.tcContent.SelectedIndex = 0;
            this.tcContent.Size = new System.Drawing.Size(384, 264);
            this.tcContent.TabIndex = 15;
            this.tcContent.SelectedIndexChanged += new System.EventHandler(this.tcContent_SelectedIndexChanged);
            // 
            // tbInfo
            // 
            this.tbInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbInfo.Location = new System.Drawing.Point(8, 280);
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.ReadOnly = true;
            this.tbInfo.Size = new System.Drawing.Size(376, 13);
            this.tbInfo.TabIndex = 17;
            this.tbInfo.TabStop = false;
            this.tbInfo.Text = "textBox1";
            // 
            // ilLine
            // 
            this.ilLine.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilLine.ImageSize = new System.Drawing.Size(64, 64);
            this.ilLine.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLine.ImageStream")));
            this.ilLine.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ilBar
            // 
            this.ilBar.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilBar.ImageSize = new System.Drawing.Size(64, 64);
            this.ilBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilBar.ImageStream")));
            this.ilBar.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ilArea
            // 
            this.ilArea.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilArea.ImageSize = new System.Drawing.Size(64, 64);
            this.ilArea.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilArea.ImageStream")));
            this.ilArea.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ilPie
            // 
            this.ilPie.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilPie.ImageSize = new System.Drawing.Size(64, 64);
            this.ilPie.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilPie.ImageStream")));
            this.ilPie.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ilStock
            // 
            this.ilStock.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilStock.ImageSize = new System.Drawing.Size(64, 64);
            this.ilStock.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilStock.ImageStream")));
            this.ilStock.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ilPolar
            // 
            this.ilPolar.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilPolar.ImageSize = new System.Drawing.Size(64, 64);
            this.ilPolar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilPolar.ImageStream")));
            this.ilPolar.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ilArrowButtons
            // 
            this.ilArrowButtons.ImageSize = new System.Drawing.Size(11, 11);
            this.ilArrowButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilArrowButtons.ImageStream")));
            this.ilArrowButtons.TransparentColor = System.Drawing.Color.White;
            // 
            // ChartWizard
            // 
            this.ClientSize = new System.Drawing.Size(392, 343);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.tbInfo,
                this.btnApply,
                this.tcContent,
                this.panel1,
                this.btnCancel,
                this.btnNext,
                this.btnBack});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = true;
            this.MinimizeBox = false;
            this.Name = "ChartWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chart Properties";
            this.ShowIcon = false;
            this.tpGallery.ResumeLayout(false);
            this.tpData.ResumeLayout(false);
            this.tpView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._chartPreview)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tcContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The subtype click is turned into the image highlight first, because
        /// UpdateSelectedGallery reads that marker and not the list selection.
        /// </summary>
        private void lvSubtypes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ResetChartImages(lvSubtypes);
            UpdateInfoLabel();
            UpdateApplyButtonState();
        }

        /// <summary>
        /// Each type swaps the subtype image list and reloads its numbered items. When the type is
        /// deselected, the subtype selection and all highlights are cleared, so no gallery entry
        /// stays chosen.
        /// </summary>
        private void lvTypes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvTypes.SelectedIndices.Count != 0)
            {
                switch (lvTypes.SelectedIndices[0])
                {
                    case 0:
                        lvSubtypes.SmallImageList = ilLine;
                        LoadChartTypes(lvSubtypes, ilLine);
                        break;
                    case 1:
                        lvSubtypes.SmallImageList = ilXY;
                        LoadChartTypes(lvSubtypes, ilXY);
                        break;
                    case 2:
                        lvSubtypes.SmallImageList = ilBar;
                        LoadChartTypes(lvSubtypes, ilBar);
                        break;
                    case 3:
                        lvSubtypes.SmallImageList = ilArea;
                        LoadChartTypes(lvSubtypes, ilArea);
                        break;
                    case 4:
                        lvSubtypes.SmallImageList = ilPie;
                        LoadChartTypes(lvSubtypes, ilPie);
                        break;
                    case 5:
                        lvSubtypes.SmallImageList = ilStock;
                        LoadChartTypes(lvSubtypes, ilStock);
                        break;
                    case 6:
                        lvSubtypes.SmallImageList = ilPolar;
                        LoadChartTypes(lvSubtypes, ilPolar);
                        break;
                }
            }
            else
            {
                if (lvSubtypes.SelectedIndices.Count > 0)
                {
                    lvSubtypes.Items[lvSubtypes.SelectedIndices[0]].Selected = false;
                }
                for (int i = 0; i < lvSubtypes.Items.Count; i++)
                {
                    lvSubtypes.Items[i].ImageIndex = i;
                }
            }
            UpdateInfoLabel();
            UpdateApplyButtonState();
        }

        /// <summary>
        /// Outside the gallery page, the type list is first resynced from the live chart. On those
        /// pages, Apply therefore re-applies the entry that matches the chart rather than a stale
        /// selection. The gallery and the element values are then written to the live chart, and
        /// the pending flag is cleared.
        /// </summary>
        private void btnApply_Click(object sender, System.EventArgs e)
        {
            if (!tpGallery.Equals(tcContent.SelectedTab))
            {
                if (lvTypes.SelectedIndices.Count > 0)
                {
                    lvTypes.Items[lvTypes.SelectedIndices[0]].Selected = false;
                }
                MakeDefaultSel();
            }

            ((C1.Win.C1ChartBase.baseChart)_chart).IncrementUpdateDepth();
            UpdateSelectedGallery();
            if (_selGallery != null)
            {
                _selGallery.Apply(_chart);
            }
            AdjustOriginalElementValues();
            PendingChanges = false;
            // When reached through btnNext_Click the sender is btnApply, so this branch also runs
            // for the dialog-mode OK button.
            if (sender != btnNext) // note: btnApply used in Wizard mode
            {
                if (!_chart.m_isWeb)
                {
                    if (previewImage != null)
                    {
                        previewImage.Dispose();
                        previewImage = null;
                    }
                    // Re-captures the bitmap after applying. Repaint is then lifted and set again
                    // so the frozen chart takes the applied settings and is frozen anew.
                    previewImage = _chart.GetImage(ImageFormat.Bmp);
                    _chart.Repaint = true; //allow changes
                    _chart.Repaint = false; //freeze chart   
                }
                else
                {
                    ((C1.Win.C1ChartBase.baseChart)_chart).DecrementUpdateAndInvalidate();
                }
            }
        }

        /// <summary>
        /// Paging only happens in wizard mode. In dialog mode Back is hidden.
        /// </summary>
        private void btnBack_Click(object sender, System.EventArgs e)
        {
            if (_designTime)
            {
                _curTab--;
                UpdateWizardTabs();
            }
        }

        /// <summary>
        /// In dialog mode this button is the OK button: it applies here, and its DialogResult then
        /// closes the form.
        /// </summary>
        private void btnNext_Click(object sender, System.EventArgs e)
        {
            if (_designTime)
            {
                _curTab++;
                UpdateWizardTabs();
            }
            else
            {
                btnApply_Click(btnApply, e);
            }
        }

        private void tvElements_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateElementInfo();
        }

        private void cbVisible_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateChartElement();
        }

        private void tbText_TextChanged(object sender, System.EventArgs e)
        {
            UpdateChartElement();
        }

        private void tcContent_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateTabPages();
        }

        private void cbCompass_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateChartElement();
        }

        /// <summary>
        /// The grid edits the live chart's series object itself, so grid changes take effect on the
        /// chart immediately. Remove is enabled only while a series is selected.
        /// </summary>
        private void lbSer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbSer.SelectedIndex != -1)
            {
                pgSer.SelectedObject = _chart.ChartGroups[0].ChartData.SeriesList[lbSer.SelectedIndex];
                btnRemSer.Enabled = true;
            }
            else
            {
                btnRemSer.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the selected series one place up by removing it and inserting it at index - 1. The
        /// list box index is decremented before the rebuild so the selection follows the moved
        /// series. Example: the series at 2 moves to 1 and stays selected.
        /// </summary>
        private void btnMoveSerUp_Click(object sender, System.EventArgs e)
        {
            if (lbSer.SelectedIndex != -1)
            {
                if (lbSer.SelectedIndex > 0)
                {
                    ChartDataSeriesCollection list = _chart.ChartGroups[0].ChartData.SeriesList;
                    ChartDataSeries tmp = list[lbSer.SelectedIndex];
                    list.RemoveAt(lbSer.SelectedIndex);
                    list.Insert(lbSer.SelectedIndex - 1, tmp);
                    lbSer.SelectedIndex--;
                    UpdateTabPages();
                    PendingChanges = true;
                }
            }
        }

        /// <summary>
        /// Mirror of the move-up handler: the series is reinserted at index + 1, and the last item
        /// cannot move down.
        /// </summary>
        private void btnMoveSerDown_Click(object sender, System.EventArgs e)
        {
            if (lbSer.SelectedIndex != -1)
            {
                if (lbSer.SelectedIndex < lbSer.Items.Count - 1)
                {
                    ChartDataSeriesCollection list = _chart.ChartGroups[0].ChartData.SeriesList;
                    ChartDataSeries tmp = list[lbSer.SelectedIndex];
                    list.RemoveAt(lbSer.SelectedIndex);
                    list.Insert(lbSer.SelectedIndex + 1, tmp);
                    lbSer.SelectedIndex++;
                    UpdateTabPages();
                    PendingChanges = true;
                }
            }
        }

        /// <summary>
        /// The new series is added to the live chart. The rebuild keeps the current selection,
        /// clamped to the list.
        /// </summary>
        private void bntAddSer_Click(object sender, System.EventArgs e)
        {
            _chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            UpdateTabPages();
            PendingChanges = true;
        }

        /// <summary>
        /// After removal, UpdateTabPages clamps the selection to the shorter list, or clears it
        /// when the list becomes empty.
        /// </summary>
        private void btnRemSer_Click(object sender, System.EventArgs e)
        {
            if (lbSer.SelectedIndex != -1)
            {
                _chart.ChartGroups[0].ChartData.SeriesList.RemoveAt(lbSer.SelectedIndex);
                UpdateTabPages();
                PendingChanges = true;
            }
        }

        /// <summary>
        /// A Label edit is mirrored into the list box entry in place, so the list shows the new
        /// name without a full rebuild.
        /// </summary>
        private void pgSer_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            PendingChanges = true;
            if (e.ChangedItem.Label.Equals("Label"))
            {
                if (lbSer.SelectedIndex != -1)
                {
                    lbSer.Items[lbSer.SelectedIndex] = e.ChangedItem.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Style edits are not covered by the text/visibility comparison in UpdateApplyButtonState,
        /// so they set the pending flag instead.
        /// </summary>
        private void pgStyle_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            PendingChanges = true;
        }

        private void pgSpecialData_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            PendingChanges = true;
        }
       
    }
}
