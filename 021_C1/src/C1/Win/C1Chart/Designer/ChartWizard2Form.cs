/*
 * Implements a modal chart editor that runs either as a three-step wizard or as a property sheet
 * whose pages are chosen from a tree. The constructor serializes the caller's chart into a private
 * working copy (_c), and every page edits only that copy. ApplyChanges copies the serialized
 * result back when OK, Finish or Apply is pressed, so Cancel leaves the original untouched.
 * Selecting a tree node first commits the page set that was showing (BeforeSelect), then builds a
 * new set of tab pages for the node (AfterSelect); each page's controls are filled by a setup pass
 * and written back by an apply pass. Re-entrancy flags keep setup passes from triggering their own
 * change handlers, and UpdatePreview renders the working copy into the preview images after most
 * edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace C1.Win.C1Chart.Designer
{
	/// <summary>
	/// All designer layout lives in InitializeComponent below. Tree node indices and gallery item
	/// positions set there are used by number throughout the handlers, so reordering them there
	/// needs matching edits elsewhere.
	/// </summary>
	internal class ChartWizard2Form : System.Windows.Forms.Form
	{
		/// <summary>
		/// True when the caller passed data sources or the chart is hosted for the web. The
		/// constructor then sets isLoadingChart on the working copy, and OnFormLoad passes the
		/// value to the binding editor's suppressNotify.
		/// </summary>
		private bool _hasDataSources;
		/// <summary>
		/// Working copy that every page edits. It is built from the original's serialized string,
		/// so edits stay private until ApplyChanges.
		/// </summary>
		private C1Chart _c;
		/// <summary>
		/// Chart the dialog was opened for. Only ApplyChanges writes to it; other code reads its
		/// data source, images and flags.
		/// </summary>
		private C1Chart _cOriginal;
		/// <summary>
		/// Bitmap rendered at preview-panel size for the Preview tab; UpdatePreview disposes and
		/// replaces it on each call.
		/// </summary>
		private System.Drawing.Image _image;
		/// <summary>
		/// Antialiased rendering at tab-control size, shown in the small preview, the complex-types
		/// sample and the 3D view picture.
		/// </summary>
		private System.Drawing.Image _image_a;

		// axis page
		private Axis _axis;

		// style page
		private Style _style;

		/// <summary>
		/// Kept so that nodes removed from the tree (for pie charts or an empty Group1) can be
		/// reinserted later. They are captured in OnFormLoad in property mode only.
		/// </summary>
		private System.Windows.Forms.TreeNode _node_x, _node_y, _node_y2, _node_data, _node_data_group1;
		/// <summary>
		/// Fixed at construction. Wizard mode replaces the page tree with three step nodes and
		/// turns Next/Back into step navigation; otherwise Next serves as Apply.
		/// </summary>
		private bool _wizardMode;
		/// <summary>
		/// Null means group 0; see CurrentGroup.
		/// </summary>
		private ChartGroup _chart_group;
		/// <summary>
		/// Read by WndProc to decide whether one window message is swallowed; see
		/// SuppressActivation.
		/// </summary>
		private bool _suppressActivation;
		/// <summary>
		/// Serialized state last pushed to the original chart. ApplyChanges compares against it to
		/// detect edits.
		/// </summary>
		private string _savedChart;
		/// <summary>
		/// Re-entrancy guard for UpdatePreview.
		/// </summary>
		private bool _updating;
		/// <summary>
		/// Tree panel width as a fraction of the client width, measured once in the constructor;
		/// OnFormResize keeps this proportion.
		/// </summary>
		private double _pcSplit;
		private IChartDesigner _chartDesigner;
		/// <summary>
		/// Layout helpers created at the end of the constructor and released in Dispose.
		/// </summary>
		private TabSelectionHelper _tabLayout;
		private TabSelectionHelper _panelLayout;

		private System.Windows.Forms.TreeView wTV;
		private System.Windows.Forms.TabControl _page_wizard;
		private System.Windows.Forms.TabPage _page_gallery;
		private System.Windows.Forms.TabPage _page_preview;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button _btn_ok;
		private System.Windows.Forms.Button _btn_cancel;
		private System.Windows.Forms.TabPage _page_data;
		private System.Windows.Forms.Panel _pnl_preview;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox _pb_preview;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox _cb_LineSmoothed;
		private System.Windows.Forms.TabPage _page_data_binding;
		private System.Windows.Forms.Button _bt_RemoveSeries;
		private System.Windows.Forms.Button _bt_AddSeries;
		private System.Windows.Forms.TabPage _tpAxis;
		private System.Windows.Forms.CheckBox _cb_AxVisible;
		private CompassButton _cb_AxCompass;
		private ImageListBox _lb_ChartTypes;
		private System.Windows.Forms.TabPage _tpGridLines;
		private System.Windows.Forms.Label label8;
		private NumericTextBox _tbAxXMajorGridSpacing;
		private System.Windows.Forms.CheckBox _cbAxXMajorGridSpacingAuto;
		private System.Windows.Forms.CheckBox _cbAxXMajorGridVisible;
		private LinePatternSwatch _btnAxXMajorLine;
		private ColorButton _cb_AxFill;
		private System.Windows.Forms.Label label4;
		private LinePatternSwatch _btnAxXMinorLine;
		private System.Windows.Forms.CheckBox _cbAxXMinorGridVisible;
		private System.Windows.Forms.CheckBox _cbAxXMinorGridSpacingAuto;
		private NumericTextBox _tbAxXMinorGridSpacing;
		private System.Windows.Forms.ComboBox _cboxDataSource;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ImageList ilSeries;
		private System.Windows.Forms.ComboBox _cboxAxFmt;
		private System.Windows.Forms.Label _lbl_Title;
		private System.Windows.Forms.TextBox _tb_AxTitle;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TabPage _page_style;
		private ColorButton _cb_StyleFC;
		private System.Windows.Forms.TabPage _page_annotation;
		private System.Windows.Forms.TextBox _tb_AxFMT;
		/// <summary>
		/// Spinner that folds typed values outside its range back by modulo 360; see
		/// RotationUpDown.
		/// </summary>
		private ChartWizard2Form.RotationUpDown _udAxAnnoRot;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.CheckBox _cb_AxOnTop;
		private System.Windows.Forms.ImageList ilChartTypes;
		private System.Windows.Forms.ImageList ilLine;
		/// <summary>
		/// Items are the ChartDataSeries objects themselves, so SelectedItem can be set to a
		/// series.
		/// </summary>
		private ImageListBox _lbDataSeries;
		private System.Windows.Forms.TextBox _tb_StyleText;
		private System.Windows.Forms.CheckBox _chkbox_StyleVisible;
		private CompassButton _cb_StyleCompass;
		private System.Windows.Forms.Label lblStyleText;
		private FillSwatch _cb_StyleFill;
		private BorderEditor _cb_StyleBorder;
		private System.Windows.Forms.TabPage _page_style2;
		private System.Windows.Forms.CheckBox _cbPABoxed;
		private FontPickerButton _btn_StyleFont;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Panel panel12;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Panel panel13;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.ImageList ilXY;
		private ImageListBox _lb_SubTypes;
		private System.Windows.Forms.ImageList ilBar;
		private System.Windows.Forms.ImageList ilArea;
		private System.Windows.Forms.ImageList ilPie;
		private System.Windows.Forms.ImageList ilStock;
		private System.Windows.Forms.ImageList ilPolar;
		private FillSwatch _btnPAFill;
		private SymbolSwatch _cb_Symbol;
		private ColorGenerationPicker _cb_ColorGen;
		private LinePatternSwatch _cbLine;
		private System.Windows.Forms.TextBox _tb_SerLabel;
		private FillSwatch _cbSerColor;
		private System.Windows.Forms.CheckBox _cbAntialias;
		private System.Windows.Forms.Button _btn_AxLabels;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ComboBox _cboxAxMethod;
		private System.Windows.Forms.Label lblAxFmtStr;
		private System.Windows.Forms.Label lblAxFmt;
		private System.Windows.Forms.TabPage _page_datable;
		private ChartDataEditor _chartDataEditor;
		private System.Windows.Forms.ComboBox _cboxStyleOrientation;
		private System.Windows.Forms.Label lblStyleOrientation;
		private System.Windows.Forms.Button _btnBack;
		private System.Windows.Forms.Button _btnNext;
		private RollPictureBox pbSmallPreview;
		private System.Windows.Forms.TabPage tpWiz2;
		private System.Windows.Forms.Panel panel15;
		private System.Windows.Forms.CheckBox _cbWizHeader;
		private System.Windows.Forms.TextBox _tbWizHeader;
		private System.Windows.Forms.TextBox _tbWizFooter;
		private System.Windows.Forms.CheckBox _cbWizFooter;
		private System.Windows.Forms.TextBox _tbWizLegend;
		private System.Windows.Forms.CheckBox _cbWizLegend;
		private System.Windows.Forms.TextBox _tbWizAxisX;
		private System.Windows.Forms.CheckBox _cbWizAxisX;
		private System.Windows.Forms.TextBox _tbWizAxisY;
		private System.Windows.Forms.CheckBox _cbWizAxisY;
		private System.Windows.Forms.CheckBox _cbWizDB;
		private System.Windows.Forms.CheckBox _cb_Stacked;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TabPage tpComplexType;
		private System.Windows.Forms.ComboBox _cboxChartType0;
		private System.Windows.Forms.PictureBox _pbComplexTypes;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ComboBox _cboxChartType1;
		/// <summary>
		/// Shows the missing-data and missing-source hints through SetError.
		/// </summary>
		private System.Windows.Forms.ErrorProvider _errorProvider;
		private System.Windows.Forms.CheckBox _cbG1Stacked;
		private System.Windows.Forms.CheckBox _cbG0Stacked;
		private System.Windows.Forms.CheckBox _cbG13D;
		private System.Windows.Forms.CheckBox _cbG03D;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label _lblSerText;
		private System.Windows.Forms.TabPage _page_scale;
		private System.Windows.Forms.CheckBox _cb_AxOriginAuto;
		private System.Windows.Forms.Label label7;
		private NumericTextBox _tb_AxOrigin;
		private System.Windows.Forms.CheckBox _cb_AxMinorAuto;
		private System.Windows.Forms.Label label6;
		private NumericTextBox _tb_AxMinor;
		private System.Windows.Forms.CheckBox _cb_AxMajorAuto;
		private System.Windows.Forms.Label label5;
		private NumericTextBox _tb_AxMajor;
		private System.Windows.Forms.CheckBox _cb_AxMaxAuto;
		private System.Windows.Forms.Label label3;
		private NumericTextBox _tb_AxMax;
		private System.Windows.Forms.CheckBox _cb_AxMinAuto;
		private System.Windows.Forms.Label label2;
		private NumericTextBox _tb_AxMin;
		private System.Windows.Forms.Panel panel17;
		private System.Windows.Forms.CheckBox _cb_AxReversed;
		private System.Windows.Forms.CheckBox _cb_LogAxis;
		private System.Windows.Forms.Panel panel18;
		private FontPickerButton _btn_AxFont;
		private System.Windows.Forms.ImageList ilTree;
		private System.Windows.Forms.CheckBox _cb_DBSeriesLabels;
		private System.Windows.Forms.CheckBox _cb_DBAxisTitles;
		private System.Windows.Forms.CheckBox _cbHideText;
		private System.Windows.Forms.CheckBox _cbGrayscale;
		private System.Windows.Forms.NumericUpDown _udDepth;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.NumericUpDown _udElev;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.NumericUpDown _udRotation;
		private System.Windows.Forms.PictureBox _pbView3D;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Panel _pnl3DView;
		private System.Windows.Forms.Button _btn3DViewDef;
		private BindingEditor _bindingEditor;
		private System.Windows.Forms.Label lblTypeInfo;
		private System.Windows.Forms.ImageList ilGantt;
		private System.Windows.Forms.ImageList ilColumn;
		private System.Windows.Forms.ImageList ilStep;
		private System.Windows.Forms.ImageList ilDoughnut;
		private System.Windows.Forms.ImageList ilCylindric;
		private System.Windows.Forms.ImageList ilCone;
		private System.Windows.Forms.ImageList ilPyramid;
		/// <summary>
		/// Holds the tree view and the small preview; its hidden state drives the resize logic.
		/// </summary>
		private CollapsiblePanel _treePanel;
		/// <summary>
		/// Nesting counter behind IsLoaded: each IsLoaded = false adds one and each IsLoaded = true
		/// removes one.
		/// </summary>
		private int _hideCount;
		/// <summary>
		/// Last window state seen by OnFormResize, used to detect a restore from maximized.
		/// </summary>
		private System.Windows.Forms.FormWindowState _prevWindowState;
		/// <summary>
		/// Whether the tree panel was collapsed when the form was maximized.
		/// </summary>
		private bool _isMaxHidden;
		/// <summary>
		/// Created on first use by PendingSize and owned by components.
		/// </summary>
		private System.Windows.Forms.Timer _timer;
		/// <summary>
		/// Window message number that WndProc compares against while SuppressActivation is on.
		/// </summary>
		internal const int ImageResources = 134;
		/// <summary>
		/// Grayscale color settings, built lazily by the preview paint handler and reused
		/// afterwards.
		/// </summary>
		private System.Drawing.Imaging.ImageAttributes _imageAttrGrayscale;
		/// <summary>
		/// Per-page re-entrancy guards. Each setup pass writes controls whose change events call
		/// back into the same routine, and that routine returns at once while its flag is set.
		/// </summary>
		private bool _updatingAxis;
		private bool _updatingGrid;
		private bool _updatingStyle;
		private bool _updatingSeries;
		private bool _updatingTable;
		private bool _updatingBinding;
		/// <summary>
		/// Cached DataSource descriptor of the web chart; see DataSourceProperty.
		/// </summary>
		private System.ComponentModel.PropertyDescriptor _dataSourceProperty;
		private bool _updatingPlotArea;
		private bool _updatingComplex;

		#region public properties

		/// <summary>
		/// The designer interface reference
		/// </summary>
		internal IChartDesigner Designer
		{
			get { return _chartDesigner; }
			set { _chartDesigner = value; }
		}

		/// <summary>
		/// True when any bit of page is also set in _pageFlags, so a combined mask counts as
		/// included if any one of its pages is.
		/// </summary>
		private bool bIncludeProperty(PropertyPageFlags page)
		{
			return ((int)_pageFlags & (int)page) > 0;
		}

		/// <summary>
		/// Get/set the pages shown by the dialog
		/// </summary>
		public PropertyPageFlags PageFlags
		{
			get { return _pageFlags; }
			set
			{
				_pageFlags = value;
				// The raw value is kept so that OnFormLoad can still tell when only Preview was
				// requested and open that tab.
				_initialPageFlags = value;
				// Preview alone still needs a tree node to hang on, so the simple gallery page is
				// added. A value of 0 falls back to the gallery alone.
				if (_pageFlags == PropertyPageFlags.Preview)
				{
					_pageFlags = PropertyPageFlags.GallerySimple | PropertyPageFlags.Preview;
				}
				else if (_pageFlags == 0)
				{
					_pageFlags = PropertyPageFlags.GallerySimple;
				}
			}
		}

		/// <summary>
		/// Get/set if the pane is hidden
		/// </summary>
		public bool IsTreeHidden
		{
			// Delegates to the collapsible panel that holds the tree and the small preview.
			get { return _treePanel.IsHidden; }
			set { _treePanel.IsHidden = value; }
		}

		/// <summary>
		/// Get/set the series to select when the data page is shown
		/// </summary>
		public int PendingSeriesIndex
		{
			// Consumed once: the first data page shown selects this series and resets the value to
			// -1.
			get { return _pendingSeriesIndex; }
			set { _pendingSeriesIndex = value; }
		}

		#endregion public properties

		#region public interface
		/// <summary>
		/// Opens the wizard. The boolean false passed as the data-field provider fails the
		/// IDataFieldProvider test, so the binding editor takes its provider from the chart if the
		/// chart implements it.
		/// </summary>
		internal static System.Windows.Forms.DialogResult ShowWizard(C1Chart c, object[] rgov)
		{
			return ShowWizardWithContext(c, rgov, false);
		}

		internal static System.Windows.Forms.DialogResult ShowWizardWithContext(C1Chart c, object[] rgov, object dataFieldProvider)
		{
			ChartWizard2Form f = new ChartWizard2Form(c, rgov, true, dataFieldProvider);
			return f.ShowDialog();
		}

		/// <summary>
		/// An empty rectangle leaves the designer's CenterParent placement; otherwise the form
		/// opens at the remembered bounds.
		/// </summary>
		private static void ApplySizeAndPosition(ChartWizard2Form f, System.Drawing.Rectangle rect)
		{
			if (rect.IsEmpty == false)
			{
				f.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
				f.Location = rect.Location;
				f.Size = rect.Size;
			}
		}

		/// <summary>
		/// Property-sheet mode with every page. rect is read for placement and overwritten with the
		/// final bounds, so the caller can reopen the dialog where the user left it.
		/// </summary>
		internal static System.Windows.Forms.DialogResult ShowPropertiesDialog(C1Chart c, object[] rgov, ref System.Drawing.Rectangle rect)
		{
			ChartWizard2Form f = new ChartWizard2Form(c, rgov, false);
			ApplySizeAndPosition(f, rect);
			f.PageFlags = PropertyPageFlags.All;
			System.Windows.Forms.DialogResult ret = f.ShowDialog();
			rect = new System.Drawing.Rectangle(f.Location, f.Size);
			return ret;
		}

		/// <summary>
		/// Display ChartWizard dialog with restricted pages.
		/// </summary>
		internal static System.Windows.Forms.DialogResult ShowPropertiesPage(C1Chart c, PropertyPageFlags pageFlags, ref System.Drawing.Rectangle rect)
		{
			// Passing null data sources lets the constructor gather them from a web chart or from
			// the chart's own DataSource.
			ChartWizard2Form f = new ChartWizard2Form(c, null, false);
			ApplySizeAndPosition(f, rect);
			// Set after construction, so the PageFlags setter's Preview and zero defaults apply
			// before OnFormLoad prunes the tree.
			f.PageFlags = pageFlags;
			System.Windows.Forms.DialogResult ret = f.ShowDialog();
			rect = new System.Drawing.Rectangle(f.Location, f.Size);
			return ret;
		}

		internal static System.Windows.Forms.DialogResult ShowPropertiesWithContext(C1Chart c, object[] rgov, object dataFieldProvider)
		{
			// Property-sheet mode with a caller-supplied field provider, placed by CenterParent
			// and showing all pages by default.
			ChartWizard2Form f = new ChartWizard2Form(c, rgov, false, dataFieldProvider);
			return f.ShowDialog();
		}
		#endregion public interface

		/// <summary>
		/// Display text for the null data-source entry; the constructor replaces it with the
		/// localized string.
		/// </summary>
		private string _none = "None";
		/// <summary>
		/// Data-source candidates, parallel to the items of _cboxDataSource. Index 0 holds null for
		/// None, so the default is a single null entry.
		/// </summary>
		private object[] _rgov = new object[1];
		private PropertyPageFlags _pageFlags = PropertyPageFlags.All;
		/// <summary>
		/// -1 means no series selection is pending.
		/// </summary>
		private int _pendingSeriesIndex = -1;
		/// <summary>
		/// Target size applied by the resize timer.
		/// </summary>
		private System.Drawing.Size _newsize = System.Drawing.Size.Empty;
		/// <summary>
		/// Lets the first Chart elements setup choose the Use data binding default once; later
		/// visits keep the user's choice.
		/// </summary>
		private bool _updateDataBinding = true;
		private PropertyPageFlags _initialPageFlags = PropertyPageFlags.All;

		/// <summary>
		/// Parameterless constructor that runs no setup at all, not even InitializeComponent.
		/// </summary>
		internal ChartWizard2Form()
		{
		}

		internal ChartWizard2Form(C1Chart c, object[] rgov, bool wizardMode) : this(c, rgov, wizardMode, null)
		{
		}

		/// <summary>
		/// The order of steps matters. Data sources are gathered before InitializeComponent, and
		/// the working copy is built before the wizard/apply setup that hooks its events.
		/// Localization runs before node texts and tags are set by fixed tree indices.
		/// </summary>
		internal ChartWizard2Form(C1Chart c, object[] rgov, bool wizardMode, object dataFieldProvider)
		{
			// The wait cursor stays until OnFormLoad resets it.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			_cOriginal = c;
			// Caller-supplied sources win. Otherwise sources come from the web chart's DataSource
			// converter, and then from the chart's own DataSource.
			if (rgov != null && rgov.Length != 0)
			{
				_hasDataSources = true;
				_rgov = rgov;
			}
			else
			{
				if (c.m_webChart != null)
				{
					_hasDataSources = true;
					try
					{
						// Standard values of the web chart's DataSource property, resolved through
						// a designer context for that component.
						System.ComponentModel.TypeConverter.StandardValuesCollection values = DataSourceProperty.Converter.GetStandardValues(new DesignerContext((System.ComponentModel.IComponent)c.m_webChart));
						if (values != null && values.Count > 0)
						{
							// Slot 0 stays null for None; for example, two standard values give
							// [null, v0, v1].
							_rgov = new object[values.Count + 1];
							_rgov[0] = null;
							for (int i = 0; i < values.Count; i++)
							{
								_rgov[i + 1] = values[i];
							}
						}
					}
					catch
					{
						// If the converter throws, fall back to whatever the web chart's
						// DataSource currently holds.
						object webSource = WebDataSource;
						if (webSource != null)
						{
							_rgov = new object[] { null, webSource };
						}
					}
				}
				// A length of 1 means nothing was found above (the default single null), so the
				// chart's own source becomes the one choice after None.
				if (c.DataSource != null && _rgov.Length == 1)
				{
					_rgov = new object[] { null, c.DataSource };
				}
			}
			_wizardMode = wizardMode;
			InitializeComponent();
			// Makes the panel fill the preview page below its top offset, leaving room for the
			// Hide text and grayscale check boxes.
			_pnl_preview.Size = new System.Drawing.Size(_page_preview.Size.Width, _page_preview.Size.Height - _pnl_preview.Location.Y);
			// Sizes the working chart to the preview box so the first render matches it.
			_c = new C1Chart();
			_c.handlesArrowKeys = _cOriginal.IsDesignMode;
			_c.Size = _pb_preview.ClientSize;
			_c.DataSource = c.DataSource;
			// _savedChart doubles as the baseline that ApplyChanges compares with.
			_savedChart = c.SaveChartToString();
			_c.LoadChartFromString(_savedChart);
			// Antialias flags and chart images are copied separately from the serialized layout.
			_c.UseAntiAliasedText = c.UseAntiAliasedText;
			_c.UseAntiAliasedGraphics = c.UseAntiAliasedGraphics;
			ChartHelpers.SetChartImages(_c, ChartHelpers.GetChartImages(_cOriginal));
			// Wizard mode rebuilds the tree and shows Back/Next. Otherwise Next becomes Apply and
			// starts watching _c for changes.
			if (wizardMode)
			{
				SetupWizard();
			}
			else
			{
				SetupApplyButton();
			}
			Localizer.ApplyFormLocalization(this, components);
			pbSmallPreview.Caption = Localizer.GetString("Show small chart");
			_none = Localizer.GetString("None");
			// Texts are addressed by position, matching the node order built in
			// InitializeComponent: Gallery, Data, Data [Group1], AxisX, AxisY, AxisY2, Appearance.
			if (!_wizardMode)
			{
				wTV.Nodes[0].Text = Localizer.GetString("Gallery");
				wTV.Nodes[1].Text = Localizer.GetString("Data");
				wTV.Nodes[1].Nodes[0].Text = Localizer.GetString("Binding");
				wTV.Nodes[1].Nodes[1].Text = Localizer.GetString("DataTable");
				wTV.Nodes[2].Text = Localizer.GetString("Data [Group1]");
				wTV.Nodes[2].Nodes[0].Text = Localizer.GetString("Binding");
				wTV.Nodes[2].Nodes[1].Text = Localizer.GetString("DataTable");
				wTV.Nodes[3].Text = Localizer.GetString("Axis") + "X";
				wTV.Nodes[3].Nodes[0].Text = Localizer.GetString("Gridlines");
				wTV.Nodes[4].Text = Localizer.GetString("Axis") + "Y";
				wTV.Nodes[4].Nodes[0].Text = Localizer.GetString("Gridlines");
				wTV.Nodes[5].Text = Localizer.GetString("Axis") + "Y2";
				wTV.Nodes[5].Nodes[0].Text = Localizer.GetString("Gridlines");
				wTV.Nodes[6].Text = Localizer.GetString("Appearance");
				wTV.Nodes[6].Nodes[0].Text = Localizer.GetString("Header");
				wTV.Nodes[6].Nodes[1].Text = Localizer.GetString("Footer");
				wTV.Nodes[6].Nodes[2].Text = Localizer.GetString("Legend");
				wTV.Nodes[6].Nodes[3].Text = Localizer.GetString("ChartArea");
				wTV.Nodes[6].Nodes[3].Nodes[0].Text = Localizer.GetString("PlotArea");
			}
			// Each tab page is tagged with one member of fd.
			_tpAxis.Tag = global::fd.d;
			_page_annotation.Tag = global::fd.e;
			tpComplexType.Tag = global::fd.b;
			_page_data.Tag = global::fd.i;
			_page_data_binding.Tag = global::fd.j;
			_page_datable.Tag = global::fd.k;
			_tpGridLines.Tag = global::fd.f;
			_page_style2.Tag = global::fd.m;
			_page_preview.Tag = global::fd.c;
			_page_scale.Tag = global::fd.g;
			_page_style.Tag = global::fd.l;
			_page_gallery.Tag = global::fd.a;
			tpWiz2.Tag = global::fd.h;
			// Node tags carry the PropertyPageFlags value that treeView1_AfterSelect switches on
			// and FindNode searches for; the wizard tree has no tags.
			if (!_wizardMode)
			{
				wTV.Nodes[0].Tag = PropertyPageFlags.GallerySimple;
				wTV.Nodes[1].Tag = PropertyPageFlags.Group0Data;
				wTV.Nodes[1].Nodes[0].Tag = PropertyPageFlags.Group0DataBinding;
				wTV.Nodes[1].Nodes[1].Tag = PropertyPageFlags.Group0DataTable;
				wTV.Nodes[2].Tag = PropertyPageFlags.Group1Data;
				wTV.Nodes[2].Nodes[0].Tag = PropertyPageFlags.Group1DataBinding;
				wTV.Nodes[2].Nodes[1].Tag = PropertyPageFlags.Group1DataTable;
				wTV.Nodes[3].Tag = PropertyPageFlags.AxisX;
				wTV.Nodes[3].Nodes[0].Tag = PropertyPageFlags.AxisXGridLines;
				wTV.Nodes[4].Tag = PropertyPageFlags.AxisY;
				wTV.Nodes[4].Nodes[0].Tag = PropertyPageFlags.AxisYGridLines;
				wTV.Nodes[5].Tag = PropertyPageFlags.AxisY2;
				wTV.Nodes[5].Nodes[0].Tag = PropertyPageFlags.AxisY2GridLines;
				wTV.Nodes[6].Tag = PropertyPageFlags.Appearance;
				wTV.Nodes[6].Nodes[0].Tag = PropertyPageFlags.AppearanceHeader;
				wTV.Nodes[6].Nodes[1].Tag = PropertyPageFlags.AppearanceFooter;
				wTV.Nodes[6].Nodes[2].Tag = PropertyPageFlags.AppearanceLegend;
				wTV.Nodes[6].Nodes[3].Tag = PropertyPageFlags.AppearanceChartArea;
				wTV.Nodes[6].Nodes[3].Nodes[0].Tag = PropertyPageFlags.AppearancePlotArea;
			}
			_lb_ChartTypes.DrawImages = false;
			_lb_SubTypes.DrawImages = false;
			_c.isLoadingChart = _hasDataSources;
			// The two binding check boxes stay hidden in both modes.
			_cb_DBSeriesLabels.Visible = false;
			_cb_DBAxisTitles.Visible = false;
			// Wizard mode keeps the tree panel open: there is no collapse button, the panel is 8
			// pixels narrower, the tree and small preview shift to x=8, and the preview is 12
			// pixels taller.
			if (_wizardMode)
			{
				this.DockPadding.Right = 8;
				_treePanel.ButtonVisible = false;
				_treePanel.Width -= 8;
				wTV.Location = new System.Drawing.Point(8, 0);
				pbSmallPreview.Location = new System.Drawing.Point(8, 180);
				pbSmallPreview.Size = new System.Drawing.Size(pbSmallPreview.Width, pbSmallPreview.Height + 12);
			}
			// Example: a 160-pixel panel in a 506-pixel client gives a split of about 0.316, the
			// proportion OnFormResize restores.
			_pcSplit = (double)_treePanel.Width / (double)ClientSize.Width;
			// System flat style is used for standard buttons and check boxes, and Standard for the
			// custom swatch and picker buttons, overriding the Flat values set in
			// InitializeComponent.
			_btn_ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_bt_AddSeries.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_bt_RemoveSeries.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_btn3DViewDef.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbAntialias.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_LogAxis.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_AxMajorAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_AxMaxAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_AxMinAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_AxMinorAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_AxOnTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_AxOriginAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_AxReversed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_AxVisible.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbAxXMajorGridSpacingAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbAxXMajorGridVisible.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbAxXMinorGridSpacingAuto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbAxXMinorGridVisible.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_DBAxisTitles.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_DBSeriesLabels.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbG03D.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbG0Stacked.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbG13D.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbG1Stacked.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbHideText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbGrayscale.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_LineSmoothed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbPABoxed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cb_Stacked.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_chkbox_StyleVisible.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbWizAxisX.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbWizAxisY.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbWizDB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbWizFooter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbWizHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbWizLegend.FlatStyle = System.Windows.Forms.FlatStyle.System;
			_cbSerColor.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_cb_StyleBorder.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_cb_StyleFC.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_cb_StyleFill.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_btn_StyleFont.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_cb_Symbol.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_btnPAFill.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_cb_ColorGen.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_cb_AxFill.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_cb_AxCompass.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_btnAxXMajorLine.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_btnAxXMinorLine.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_cbLine.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_cb_StyleCompass.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_btn_AxFont.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			_btn_AxLabels.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			// An explicit provider wins. Otherwise the original chart is used if it implements the
			// interface; failing both, the editor's provider is left unchanged.
			if (dataFieldProvider is IDataFieldProvider)
			{
				_bindingEditor.DataFieldProvider = (IDataFieldProvider)dataFieldProvider;
			}
			else if (_cOriginal is IDataFieldProvider)
			{
				_bindingEditor.DataFieldProvider = (IDataFieldProvider)_cOriginal;
			}
			// The fill swatch and line swatch share one spot; UpdateSeriesList shows only one of
			// them.
			_cbSerColor.Location = _cbLine.Location;
			// The form cannot be made smaller than its initial size.
			this.MinimumSize = Size;
			// The helpers are created last, after every page and control exists.
			_tabLayout = TabSelectionHelper.a(_page_wizard, true, new System.Windows.Forms.Control[] { _chartDataEditor });
			_panelLayout = TabSelectionHelper.b(_treePanel, true);
			_panelLayout.n = true;
		}

		#region windows stuff
		/// <summary>
		/// Releases the two helpers and clears their fields, so a repeated Dispose skips them. Then
		/// it disposes the designer components, both cached preview images and the working chart;
		/// the original chart is not disposed here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_tabLayout != null)
				{
					_tabLayout.h();
					_tabLayout = null;
				}
				if (_panelLayout != null)
				{
					_panelLayout.h();
					_panelLayout = null;
				}
				if (components != null)
				{
					components.Dispose();
				}
				if (_image != null)
				{
					_image.Dispose();
					_image = null;
				}
				if (_image_a != null)
				{
					_image_a.Dispose();
					_image_a = null;
				}
				if (_c != null)
				{
					_c.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Tree node order and gallery chart-type order are used by index in the
		/// constructor, OnFormLoad, treeView1_AfterSelect and the gallery handlers. Every tab page
		/// is created here, but a page is shown only when a tree selection adds it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChartWizard2Form));
			this._treePanel = new CollapsiblePanel();
			this._treePanel.Width = 160;
			this.wTV = new System.Windows.Forms.TreeView();
			this.ilTree = new System.Windows.Forms.ImageList(this.components);
			this._page_wizard = new System.Windows.Forms.TabControl();
			this._page_gallery = new System.Windows.Forms.TabPage();
			this.lblTypeInfo = new System.Windows.Forms.Label();
			this._lb_ChartTypes = new ImageListBox();
			this.ilChartTypes = new System.Windows.Forms.ImageList(this.components);
			this._lb_SubTypes = new ImageListBox();
			this.ilLine = new System.Windows.Forms.ImageList(this.components);
			this._tpAxis = new System.Windows.Forms.TabPage();
			this._btn_AxFont = new FontPickerButton();
			this._cb_AxOnTop = new System.Windows.Forms.CheckBox();
			this.label17 = new System.Windows.Forms.Label();
			this._tb_AxTitle = new System.Windows.Forms.TextBox();
			this._lbl_Title = new System.Windows.Forms.Label();
			this._cb_AxFill = new ColorButton();
			this._cb_AxCompass = new CompassButton();
			this._cb_AxVisible = new System.Windows.Forms.CheckBox();
			this._page_style2 = new System.Windows.Forms.TabPage();
			this._pnl3DView = new System.Windows.Forms.Panel();
			this._btn3DViewDef = new System.Windows.Forms.Button();
			this.label28 = new System.Windows.Forms.Label();
			this._udDepth = new System.Windows.Forms.NumericUpDown();
			this.label25 = new System.Windows.Forms.Label();
			this._udRotation = new System.Windows.Forms.NumericUpDown();
			this.label26 = new System.Windows.Forms.Label();
			this._udElev = new System.Windows.Forms.NumericUpDown();
			this.label27 = new System.Windows.Forms.Label();
			this._pbView3D = new System.Windows.Forms.PictureBox();
			this._btnPAFill = new FillSwatch();
			this._cbPABoxed = new System.Windows.Forms.CheckBox();
			this._page_data = new System.Windows.Forms.TabPage();
			this._bindingEditor = new BindingEditor();
			this._cb_Stacked = new System.Windows.Forms.CheckBox();
			this._cbSerColor = new FillSwatch();
			this._tb_SerLabel = new System.Windows.Forms.TextBox();
			this._lblSerText = new System.Windows.Forms.Label();
			this._lbDataSeries = new ImageListBox();
			this.ilSeries = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this._bt_RemoveSeries = new System.Windows.Forms.Button();
			this._bt_AddSeries = new System.Windows.Forms.Button();
			this._cb_LineSmoothed = new System.Windows.Forms.CheckBox();
			this._cbLine = new LinePatternSwatch();
			this._cb_Symbol = new SymbolSwatch();
			this._cb_ColorGen = new ColorGenerationPicker();
			this._page_annotation = new System.Windows.Forms.TabPage();
			this._cboxAxMethod = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this._btn_AxLabels = new System.Windows.Forms.Button();
			this.label19 = new System.Windows.Forms.Label();
			this._udAxAnnoRot = new ChartWizard2Form.RotationUpDown();
			this._tb_AxFMT = new System.Windows.Forms.TextBox();
			this.lblAxFmtStr = new System.Windows.Forms.Label();
			this.lblAxFmt = new System.Windows.Forms.Label();
			this._cboxAxFmt = new System.Windows.Forms.ComboBox();
			this._page_data_binding = new System.Windows.Forms.TabPage();
			this._cb_DBSeriesLabels = new System.Windows.Forms.CheckBox();
			this._cb_DBAxisTitles = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this._cboxDataSource = new System.Windows.Forms.ComboBox();
			this._tpGridLines = new System.Windows.Forms.TabPage();
			this.panel13 = new System.Windows.Forms.Panel();
			this.label24 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this._cbAxXMajorGridSpacingAuto = new System.Windows.Forms.CheckBox();
			this._cbAxXMajorGridVisible = new System.Windows.Forms.CheckBox();
			this._tbAxXMajorGridSpacing = new NumericTextBox();
			this._btnAxXMajorLine = new LinePatternSwatch();
			this.panel12 = new System.Windows.Forms.Panel();
			this.label23 = new System.Windows.Forms.Label();
			this._cbAxXMinorGridSpacingAuto = new System.Windows.Forms.CheckBox();
			this._tbAxXMinorGridSpacing = new NumericTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this._cbAxXMinorGridVisible = new System.Windows.Forms.CheckBox();
			this._btnAxXMinorLine = new LinePatternSwatch();
			this._page_scale = new System.Windows.Forms.TabPage();
			this.panel18 = new System.Windows.Forms.Panel();
			this._cb_AxReversed = new System.Windows.Forms.CheckBox();
			this._cb_LogAxis = new System.Windows.Forms.CheckBox();
			this.panel17 = new System.Windows.Forms.Panel();
			this._cb_AxOriginAuto = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this._tb_AxOrigin = new NumericTextBox();
			this._cb_AxMinorAuto = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this._tb_AxMinor = new NumericTextBox();
			this._cb_AxMajorAuto = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this._tb_AxMajor = new NumericTextBox();
			this._cb_AxMaxAuto = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this._tb_AxMax = new NumericTextBox();
			this._cb_AxMinAuto = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this._tb_AxMin = new NumericTextBox();
			this.tpWiz2 = new System.Windows.Forms.TabPage();
			this._cbWizDB = new System.Windows.Forms.CheckBox();
			this._tbWizAxisY = new System.Windows.Forms.TextBox();
			this._cbWizAxisY = new System.Windows.Forms.CheckBox();
			this._tbWizAxisX = new System.Windows.Forms.TextBox();
			this._cbWizAxisX = new System.Windows.Forms.CheckBox();
			this._tbWizLegend = new System.Windows.Forms.TextBox();
			this._cbWizLegend = new System.Windows.Forms.CheckBox();
			this._tbWizFooter = new System.Windows.Forms.TextBox();
			this._cbWizFooter = new System.Windows.Forms.CheckBox();
			this._tbWizHeader = new System.Windows.Forms.TextBox();
			this._cbWizHeader = new System.Windows.Forms.CheckBox();
			this.panel15 = new System.Windows.Forms.Panel();
			this.tpComplexType = new System.Windows.Forms.TabPage();
			this.label18 = new System.Windows.Forms.Label();
			this._cbG1Stacked = new System.Windows.Forms.CheckBox();
			this._cbG0Stacked = new System.Windows.Forms.CheckBox();
			this._cbG13D = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this._cboxChartType1 = new System.Windows.Forms.ComboBox();
			this._pbComplexTypes = new System.Windows.Forms.PictureBox();
			this._cbG03D = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this._cboxChartType0 = new System.Windows.Forms.ComboBox();
			this._page_style = new System.Windows.Forms.TabPage();
			this.lblStyleOrientation = new System.Windows.Forms.Label();
			this._cboxStyleOrientation = new System.Windows.Forms.ComboBox();
			this._cbAntialias = new System.Windows.Forms.CheckBox();
			this.label20 = new System.Windows.Forms.Label();
			this._btn_StyleFont = new FontPickerButton();
			this._cb_StyleBorder = new BorderEditor();
			this._cb_StyleCompass = new CompassButton();
			this.lblStyleText = new System.Windows.Forms.Label();
			this._chkbox_StyleVisible = new System.Windows.Forms.CheckBox();
			this._tb_StyleText = new System.Windows.Forms.TextBox();
			this._cb_StyleFill = new FillSwatch();
			this._cb_StyleFC = new ColorButton();
			this._page_datable = new System.Windows.Forms.TabPage();
			this._chartDataEditor = new ChartDataEditor();
			this._page_preview = new System.Windows.Forms.TabPage();
			this._pnl_preview = new System.Windows.Forms.Panel();
			this._pb_preview = new System.Windows.Forms.PictureBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this._btn_ok = new System.Windows.Forms.Button();
			this._btn_cancel = new System.Windows.Forms.Button();
			this.ilXY = new System.Windows.Forms.ImageList(this.components);
			this.ilBar = new System.Windows.Forms.ImageList(this.components);
			this.ilArea = new System.Windows.Forms.ImageList(this.components);
			this.ilPie = new System.Windows.Forms.ImageList(this.components);
			this.ilStock = new System.Windows.Forms.ImageList(this.components);
			this.ilPolar = new System.Windows.Forms.ImageList(this.components);
			this._btnBack = new System.Windows.Forms.Button();
			this._btnNext = new System.Windows.Forms.Button();
			this.pbSmallPreview = new RollPictureBox();
			this._errorProvider = new System.Windows.Forms.ErrorProvider();
			this._cbHideText = new System.Windows.Forms.CheckBox();
			this._cbGrayscale = new System.Windows.Forms.CheckBox();
			this.ilGantt = new System.Windows.Forms.ImageList(this.components);
			this.ilColumn = new System.Windows.Forms.ImageList(this.components);
			this.ilStep = new System.Windows.Forms.ImageList(this.components);
			this.ilDoughnut = new System.Windows.Forms.ImageList(this.components);
			this.ilCylindric = new System.Windows.Forms.ImageList(this.components);
			this.ilCone = new System.Windows.Forms.ImageList(this.components);
			this.ilPyramid = new System.Windows.Forms.ImageList(this.components);
			this._page_wizard.SuspendLayout();
			this._page_gallery.SuspendLayout();
			this._tpAxis.SuspendLayout();
			this._page_style2.SuspendLayout();
			this._pnl3DView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._udDepth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._udRotation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._udElev)).BeginInit();
			this._page_data.SuspendLayout();
			this._page_annotation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._udAxAnnoRot)).BeginInit();
			this._page_data_binding.SuspendLayout();
			this._tpGridLines.SuspendLayout();
			this.panel13.SuspendLayout();
			this.panel12.SuspendLayout();
			this._page_scale.SuspendLayout();
			this.tpWiz2.SuspendLayout();
			this.tpComplexType.SuspendLayout();
			this._page_style.SuspendLayout();
			this._page_datable.SuspendLayout();
			this._page_preview.SuspendLayout();
			this._pnl_preview.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.wTV.BackColor = System.Drawing.SystemColors.Window;
			this.wTV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.wTV.HideSelection = false;
			this.wTV.HotTracking = true;
			this.wTV.ImageList = this.ilTree;
			this.wTV.Location = new System.Drawing.Point(18, 0);
			this.wTV.Name = "treeView1";
			this.wTV.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
				new System.Windows.Forms.TreeNode("Gallery", 0, 0),
				new System.Windows.Forms.TreeNode("Data", 3, 3, new System.Windows.Forms.TreeNode[] {
					new System.Windows.Forms.TreeNode("Binding", 1, 1),
					new System.Windows.Forms.TreeNode("DataTable", 2, 2)
				}),
				new System.Windows.Forms.TreeNode("Data [Group1]", 3, 3, new System.Windows.Forms.TreeNode[] {
					new System.Windows.Forms.TreeNode("Binding", 1, 1),
					new System.Windows.Forms.TreeNode("DataTable", 2, 2)
				}),
				new System.Windows.Forms.TreeNode("AxisX", 4, 4, new System.Windows.Forms.TreeNode[] {
					new System.Windows.Forms.TreeNode("Gridlines", 13, 13)
				}),
				new System.Windows.Forms.TreeNode("AxisY", 5, 5, new System.Windows.Forms.TreeNode[] {
					new System.Windows.Forms.TreeNode("Gridlines", 14, 14)
				}),
				new System.Windows.Forms.TreeNode("AxisY2", 6, 6, new System.Windows.Forms.TreeNode[] {
					new System.Windows.Forms.TreeNode("Gridlines", 14, 14)
				}),
				new System.Windows.Forms.TreeNode("Appearance", 7, 7, new System.Windows.Forms.TreeNode[] {
					new System.Windows.Forms.TreeNode("Header", 8, 8),
					new System.Windows.Forms.TreeNode("Footer", 9, 9),
					new System.Windows.Forms.TreeNode("Legend", 10, 10),
					new System.Windows.Forms.TreeNode("ChartArea", 11, 11, new System.Windows.Forms.TreeNode[] {
						new System.Windows.Forms.TreeNode("PlotArea", 12, 12)})})});
			this.wTV.ShowPlusMinus = false;
			this.wTV.ShowRootLines = false;
			this.wTV.Size = new System.Drawing.Size(140, 188);
			this.wTV.TabIndex = 0;
			this.wTV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.wTV.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
			// 
			// ilTree
			// 
			this.ilTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilTree.ImageSize = new System.Drawing.Size(24, 24);
			this.ilTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTree.ImageStream")));
			this.ilTree.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// page_wizard
			// 
			this._page_wizard.Appearance = System.Windows.Forms.TabAppearance.Normal;
			this._page_wizard.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._page_gallery,
				this._page_data_binding,
				this._tpAxis,
				this._page_style2,
				this._page_data,
				this._page_annotation,
				this._tpGridLines,
				this._page_scale,
				this.tpWiz2,
				this.tpComplexType,
				this._page_style,
				this._page_datable,
				this._page_preview});
			this._page_wizard.HotTrack = true;
			this._page_wizard.Location = new System.Drawing.Point(162, 8);
			this._page_wizard.Name = "tabControl1";
			this._page_wizard.SelectedIndex = 0;
			this._page_wizard.Size = new System.Drawing.Size(340, 300);
			this._page_wizard.TabIndex = 1;
			this._page_wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this._page_wizard.SelectedIndexChanged += new System.EventHandler(this._page_wizard_SelectedIndexChanged);
			// 
			// page_gallery
			// 
			this._page_gallery.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lblTypeInfo,
				this._lb_ChartTypes,
				this._lb_SubTypes});
			this._page_gallery.Location = new System.Drawing.Point(4, 25);
			this._page_gallery.Name = "tpType";
			this._page_gallery.Size = new System.Drawing.Size(336, 271);
			this._page_gallery.TabIndex = 0;
			this._page_gallery.Text = "Simple Types";
			// 
			// lblTypeInfo
			// 
			this.lblTypeInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTypeInfo.Location = new System.Drawing.Point(112, 240);
			this.lblTypeInfo.Name = "lblTypeInfo";
			this.lblTypeInfo.Size = new System.Drawing.Size(224, 30);
			this.lblTypeInfo.TabIndex = 5;
			this.lblTypeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblTypeInfo.Click += new System.EventHandler(this.lblTypeInfo_Click);
			// 
			// _lb_ChartTypes
			// 
			this._lb_ChartTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lb_ChartTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._lb_ChartTypes.ItemImages = this.ilChartTypes;
			this._lb_ChartTypes.IntegralHeight = false;
			this._lb_ChartTypes.ItemHeight = 40;
			this._lb_ChartTypes.Items.AddRange(new object[] {
			"Line",
			"Scatter",
			"Step",
			"Column",
			"Bar",
			"Area",
			"Pie",
			"Dough-\nnut",
			"Stock",
			"Polar\nRadar",
			"Gantt",
			"Cylinder",
			"Cone",
			"Pyramid"});
			this._lb_ChartTypes.Location = new System.Drawing.Point(0, 16);
			this._lb_ChartTypes.Name = "lbChartTypes";
			this._lb_ChartTypes.Size = new System.Drawing.Size(104, 254);
			this._lb_ChartTypes.TabIndex = 0;
			this._lb_ChartTypes.SelectedIndexChanged += new System.EventHandler(this._lb_ChartTypes_SelectedIndexChanged);
			this._lb_ChartTypes.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._lb_ChartTypes_DrawItem);
			// 
			// ilChartTypes
			// 
			this.ilChartTypes.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilChartTypes.ImageSize = new System.Drawing.Size(32, 32);
			this.ilChartTypes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilChartTypes.ImageStream")));
			this.ilChartTypes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _lb_SubTypes
			// 
			this._lb_SubTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lb_SubTypes.ColumnWidth = 72;
			this._lb_SubTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._lb_SubTypes.ItemImages = this.ilLine;
			this._lb_SubTypes.ItemHeight = 72;
			this._lb_SubTypes.Items.AddRange(new object[] {
			"1",
			"2",
			"3",
			"4",
			"5",
			"6"});
			this._lb_SubTypes.Location = new System.Drawing.Point(112, 16);
			this._lb_SubTypes.MultiColumn = true;
			this._lb_SubTypes.Name = "lbSubTypes";
			this._lb_SubTypes.Size = new System.Drawing.Size(224, 218);
			this._lb_SubTypes.TabIndex = 1;
			this._lb_SubTypes.SelectedIndexChanged += new System.EventHandler(this._lb_SubTypes_SelectedIndexChanged);
			this._lb_SubTypes.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._lb_SubTypes_DrawItem);
			this._lb_SubTypes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._lb_SubTypes_KeyPress);
			// 
			// ilLine
			// 
			this.ilLine.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilLine.ImageSize = new System.Drawing.Size(64, 64);
			this.ilLine.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLine.ImageStream")));
			this.ilLine.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tpAxis
			// 
			this._tpAxis.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._btn_AxFont,
				this._cb_AxOnTop,
				this.label17,
				this._tb_AxTitle,
				this._lbl_Title,
				this._cb_AxFill,
				this._cb_AxCompass,
				this._cb_AxVisible});
			this._tpAxis.Location = new System.Drawing.Point(4, 25);
			this._tpAxis.Name = "tpAxis";
			this._tpAxis.Size = new System.Drawing.Size(336, 271);
			this._tpAxis.TabIndex = 4;
			this._tpAxis.Text = "Axis";
			// 
			// btnAxFont
			// 
			this._btn_AxFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btn_AxFont.Location = new System.Drawing.Point(8, 104);
			this._btn_AxFont.Name = "btnAxFont";
			this._btn_AxFont.Size = new System.Drawing.Size(120, 40);
			this._btn_AxFont.TabIndex = 5;
			this._btn_AxFont.Text = "button1";
			this._btn_AxFont.SelectedFont = null;
			this._btn_AxFont.Click += new System.EventHandler(this._tb_Axo_Changed);
			// 
			// cbAxOnTop
			// 
			this._cb_AxOnTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxOnTop.Location = new System.Drawing.Point(216, 56);
			this._cb_AxOnTop.Name = "cbAxOnTop";
			this._cb_AxOnTop.Size = new System.Drawing.Size(100, 20);
			this._cb_AxOnTop.TabIndex = 3;
			this._cb_AxOnTop.Text = "On top";
			this._cb_AxOnTop.CheckedChanged += new System.EventHandler(this._tb_Axo_Changed);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 88);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(50, 20);
			this.label17.TabIndex = 4;
			this.label17.Text = "Font:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAxTitle
			// 
			this._tb_AxTitle.AcceptsReturn = true;
			this._tb_AxTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tb_AxTitle.Location = new System.Drawing.Point(8, 32);
			this._tb_AxTitle.Multiline = true;
			this._tb_AxTitle.Name = "tbAxTitle";
			this._tb_AxTitle.Size = new System.Drawing.Size(184, 48);
			this._tb_AxTitle.TabIndex = 1;
			this._tb_AxTitle.Text = "tbAxTitle";
			this._tb_AxTitle.TextChanged += new System.EventHandler(this._tb_Axo_Changed);
			// 
			// label16
			// 
			this._lbl_Title.Location = new System.Drawing.Point(8, 16);
			this._lbl_Title.Name = "label16";
			this._lbl_Title.Size = new System.Drawing.Size(60, 20);
			this._lbl_Title.TabIndex = 0;
			this._lbl_Title.Text = "Title:";
			this._lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnAxColor
			// 
			this._cb_AxFill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxFill.Location = new System.Drawing.Point(8, 160);
			this._cb_AxFill.Name = "btnAxColor";
			this._cb_AxFill.Size = new System.Drawing.Size(120, 22);
			this._cb_AxFill.TabIndex = 6;
			this._cb_AxFill.Text = "Color";
			this._cb_AxFill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cb_AxFill.Click += new System.EventHandler(this._tb_Axo_Changed);
			// 
			// btnAxCompass
			// 
			this._cb_AxCompass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxCompass.Location = new System.Drawing.Point(8, 198);
			this._cb_AxCompass.Name = "btnAxCompass";
			this._cb_AxCompass.Size = new System.Drawing.Size(120, 22);
			this._cb_AxCompass.TabIndex = 7;
			this._cb_AxCompass.Text = "East";
			this._cb_AxCompass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cb_AxCompass.Click += new System.EventHandler(this._tb_Axo_Changed);
			// 
			// cbAxVisible
			// 
			this._cb_AxVisible.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxVisible.Location = new System.Drawing.Point(216, 32);
			this._cb_AxVisible.Name = "cbAxVisible";
			this._cb_AxVisible.Size = new System.Drawing.Size(72, 20);
			this._cb_AxVisible.TabIndex = 2;
			this._cb_AxVisible.Text = "Visible";
			this._cb_AxVisible.CheckedChanged += new System.EventHandler(this._tb_Axo_Changed);
			// 
			// tpPlotArea
			// 
			this._page_style2.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._pnl3DView,
				this._pbView3D,
				this._btnPAFill,
				this._cbPABoxed});
			this._page_style2.Location = new System.Drawing.Point(4, 25);
			this._page_style2.Name = "tpPlotArea";
			this._page_style2.Size = new System.Drawing.Size(336, 271);
			this._page_style2.TabIndex = 8;
			this._page_style2.Text = "PlotArea";
			// 
			// pnl3DView
			// 
			this._pnl3DView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._pnl3DView.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._btn3DViewDef,
				this.label28,
				this._udDepth,
				this.label25,
				this._udRotation,
				this.label26,
				this._udElev,
				this.label27});
			this._pnl3DView.Location = new System.Drawing.Point(4, 112);
			this._pnl3DView.Name = "pnl3DView";
			this._pnl3DView.Size = new System.Drawing.Size(120, 156);
			this._pnl3DView.TabIndex = 24;
			this._pnl3DView.Visible = false;
			// 
			// btn3DViewDef
			// 
			this._btn3DViewDef.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btn3DViewDef.Location = new System.Drawing.Point(22, 120);
			this._btn3DViewDef.Name = "btn3DViewDef";
			this._btn3DViewDef.Size = new System.Drawing.Size(75, 22);
			this._btn3DViewDef.TabIndex = 24;
			this._btn3DViewDef.Text = "Default";
			this._btn3DViewDef.Click += new System.EventHandler(this._btn3DViewDef_Click);
			// 
			// label28
			// 
			this.label28.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label28.Dock = System.Windows.Forms.DockStyle.Top;
			this.label28.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(118, 20);
			this.label28.TabIndex = 23;
			this.label28.Text = "3D View";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// udDepth
			// 
			this._udDepth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._udDepth.Location = new System.Drawing.Point(64, 28);
			this._udDepth.Name = "udDepth";
			this._udDepth.Size = new System.Drawing.Size(44, 20);
			this._udDepth.TabIndex = 17;
			this._udDepth.ValueChanged += new System.EventHandler(this._View3D_ValueChanged);
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 28);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(40, 20);
			this.label25.TabIndex = 18;
			this.label25.Text = "Depth:";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// udRotation
			// 
			this._udRotation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._udRotation.Location = new System.Drawing.Point(64, 88);
			this._udRotation.Maximum = new decimal(new int[] {
			45,
			0,
			0,
			0});
			this._udRotation.Minimum = new decimal(new int[] {
			45,
			0,
			0,
			-2147483648});
			this._udRotation.Name = "udRotation";
			this._udRotation.Size = new System.Drawing.Size(44, 20);
			this._udRotation.TabIndex = 21;
			this._udRotation.ValueChanged += new System.EventHandler(this._View3D_ValueChanged);
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(8, 58);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(56, 20);
			this.label26.TabIndex = 20;
			this.label26.Text = "Elevation:";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// udElev
			// 
			this._udElev.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._udElev.Location = new System.Drawing.Point(64, 58);
			this._udElev.Maximum = new decimal(new int[] {
			45,
			0,
			0,
			0});
			this._udElev.Minimum = new decimal(new int[] {
			45,
			0,
			0,
			-2147483648});
			this._udElev.Name = "udElev";
			this._udElev.Size = new System.Drawing.Size(44, 20);
			this._udElev.TabIndex = 19;
			this._udElev.ValueChanged += new System.EventHandler(this._View3D_ValueChanged);
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 88);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(56, 20);
			this.label27.TabIndex = 22;
			this.label27.Text = "Rotation:";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbView3D
			// 
			this._pbView3D.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._pbView3D.Location = new System.Drawing.Point(136, 112);
			this._pbView3D.Name = "pbView3D";
			this._pbView3D.Size = new System.Drawing.Size(196, 160);
			this._pbView3D.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._pbView3D.TabIndex = 23;
			this._pbView3D.TabStop = false;
			this._pbView3D.Visible = false;
			// 
			// btnPAFill
			// 
			this._btnPAFill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btnPAFill.Location = new System.Drawing.Point(4, 64);
			this._btnPAFill.Name = "btnPAFill";
			this._btnPAFill.Size = new System.Drawing.Size(120, 40);
			this._btnPAFill.TabIndex = 16;
			this._btnPAFill.Text = "Fill";
			this._btnPAFill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnPAFill.Click += new System.EventHandler(this._PlotAreaChange);
			// 
			// cbPABoxed
			// 
			this._cbPABoxed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbPABoxed.Location = new System.Drawing.Point(4, 16);
			this._cbPABoxed.Name = "cbPABoxed";
			this._cbPABoxed.Size = new System.Drawing.Size(104, 20);
			this._cbPABoxed.TabIndex = 15;
			this._cbPABoxed.Text = "Boxed";
			this._cbPABoxed.CheckedChanged += new System.EventHandler(this._PlotAreaChange);
			// 
			// page_data
			// 
			this._page_data.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._bindingEditor,
				this._cb_Stacked,
				this._cbSerColor,
				this._tb_SerLabel,
				this._lblSerText,
				this._lbDataSeries,
				this.label1,
				this._bt_RemoveSeries,
				this._bt_AddSeries,
				this._cb_LineSmoothed,
				this._cbLine,
				this._cb_ColorGen,
				this._cb_Symbol});
			this._page_data.Location = new System.Drawing.Point(4, 25);
			this._page_data.Name = "tpData";
			this._page_data.Size = new System.Drawing.Size(336, 271);
			this._page_data.TabIndex = 2;
			this._page_data.Text = "ChartData";
			// 
			// bindingEditor1
			// 
			this._bindingEditor.Location = new System.Drawing.Point(128, 140);
			this._bindingEditor.Name = "bindingEditor1";
			this._bindingEditor.Size = new System.Drawing.Size(204, 132);
			this._bindingEditor.TabIndex = 11;
			// 
			// cbStacked
			// 
			this._cb_Stacked.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_Stacked.Location = new System.Drawing.Point(4, 10);
			this._cb_Stacked.Name = "cbStacked";
			this._cb_Stacked.Size = new System.Drawing.Size(104, 20);
			this._cb_Stacked.TabIndex = 0;
			this._cb_Stacked.Text = "Stacked";
			this._cb_Stacked.CheckedChanged += new System.EventHandler(this._cb_Stacked_CheckedChanged);
			// 
			// btnSerColor
			// 
			this._cbSerColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbSerColor.Location = new System.Drawing.Point(128, 86);
			this._cbSerColor.Name = "btnSerColor";
			this._cbSerColor.Size = new System.Drawing.Size(112, 25);
			this._cbSerColor.TabIndex = 10;
			this._cbSerColor.Text = "Fill";
			this._cbSerColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cbSerColor.Click += new System.EventHandler(this._cbSerColor_Click);
			// 
			// tbSerLabel
			// 
			this._tb_SerLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tb_SerLabel.Location = new System.Drawing.Point(128, 58);
			this._tb_SerLabel.Name = "tbSerLabel";
			this._tb_SerLabel.Size = new System.Drawing.Size(204, 20);
			this._tb_SerLabel.TabIndex = 7;
			this._tb_SerLabel.Text = "textBox1";
			this._tb_SerLabel.TextChanged += new System.EventHandler(this._tb_SerLabel_TextChanged);
			// 
			// lblSerText
			// 
			this._lblSerText.Location = new System.Drawing.Point(128, 38);
			this._lblSerText.Name = "lblSerText";
			this._lblSerText.Size = new System.Drawing.Size(40, 20);
			this._lblSerText.TabIndex = 6;
			this._lblSerText.Text = "Label:";
			this._lblSerText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbDataSeries
			// 
			this._lbDataSeries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lbDataSeries.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._lbDataSeries.ItemImages = this.ilSeries;
			this._lbDataSeries.IntegralHeight = false;
			this._lbDataSeries.ItemHeight = 32;
			this._lbDataSeries.Items.AddRange(new object[] {
			"Series 0"});
			this._lbDataSeries.Location = new System.Drawing.Point(4, 48);
			this._lbDataSeries.Name = "lbDataSeries";
			this._lbDataSeries.Size = new System.Drawing.Size(112, 184);
			this._lbDataSeries.TabIndex = 2;
			this._lbDataSeries.SelectedIndexChanged += new System.EventHandler(this._lbDataSeries_SelectedIndexChanged);
			// 
			// ilSeries
			// 
			this.ilSeries.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilSeries.ImageSize = new System.Drawing.Size(48, 24);
			this.ilSeries.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Data Series:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnRemoveSeries
			// 
			this._bt_RemoveSeries.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._bt_RemoveSeries.Location = new System.Drawing.Point(58, 242);
			this._bt_RemoveSeries.Name = "btnRemoveSeries";
			this._bt_RemoveSeries.Size = new System.Drawing.Size(58, 23);
			this._bt_RemoveSeries.TabIndex = 4;
			this._bt_RemoveSeries.Text = "Remove";
			this._bt_RemoveSeries.Click += new System.EventHandler(this._bt_RemoveSeries_Click);
			// 
			// btnAddSeries
			// 
			this._bt_AddSeries.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._bt_AddSeries.Location = new System.Drawing.Point(4, 242);
			this._bt_AddSeries.Name = "btnAddSeries";
			this._bt_AddSeries.Size = new System.Drawing.Size(48, 23);
			this._bt_AddSeries.TabIndex = 3;
			this._bt_AddSeries.Text = "Add";
			this._bt_AddSeries.Click += new System.EventHandler(this._bt_AddSeries_Click);
			// 
			// cbLineSmoothed
			// 
			this._cb_LineSmoothed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_LineSmoothed.Location = new System.Drawing.Point(128, 114);
			this._cb_LineSmoothed.Name = "cbLineSmoothed";
			this._cb_LineSmoothed.Size = new System.Drawing.Size(88, 20);
			this._cb_LineSmoothed.TabIndex = 10;
			this._cb_LineSmoothed.Text = "Smoothed";
			this._cb_LineSmoothed.CheckedChanged += new System.EventHandler(this._cb_LineSmoothed_CheckedChanged);
			// 
			// btnLine
			// 
			this._cbLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbLine.Location = new System.Drawing.Point(128, 86);
			this._cbLine.Name = "btnLine";
			this._cbLine.Size = new System.Drawing.Size(96, 23);
			this._cbLine.TabIndex = 8;
			this._cbLine.Text = "Line";
			this._cbLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cbLine.Click += new System.EventHandler(this._cbLine_Click);
			// 
			// btnSymbol
			// 
			this._cb_Symbol.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_Symbol.Location = new System.Drawing.Point(236, 86);
			this._cb_Symbol.Name = "btnSymbol";
			this._cb_Symbol.Size = new System.Drawing.Size(96, 23);
			this._cb_Symbol.TabIndex = 9;
			this._cb_Symbol.Text = "No symbol";
			this._cb_Symbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cb_Symbol.Click += new System.EventHandler(this._cb_Symbol_Click);
			// 
			// btnColorGen
			// 
			this._cb_ColorGen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_ColorGen.Location = new System.Drawing.Point(128, 10);
			this._cb_ColorGen.Name = "btnColorGen";
			this._cb_ColorGen.Size = new System.Drawing.Size(204, 23);
			this._cb_ColorGen.TabIndex = 5;
			this._cb_ColorGen.Text = "Color Generation";
			this._cb_ColorGen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cb_ColorGen.Click += new System.EventHandler(this._cb_ColorGen_Click);
			// 
			// tpAxisAnno
			// 
			this._page_annotation.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._cboxAxMethod,
				this.label12,
				this._btn_AxLabels,
				this.label19,
				this._udAxAnnoRot,
				this._tb_AxFMT,
				this.lblAxFmtStr,
				this.lblAxFmt,
				this._cboxAxFmt});
			this._page_annotation.Location = new System.Drawing.Point(4, 25);
			this._page_annotation.Name = "tpAxisAnno";
			this._page_annotation.Size = new System.Drawing.Size(336, 271);
			this._page_annotation.TabIndex = 7;
			this._page_annotation.Text = "Annotation";
			// 
			// cboxAxMethod
			// 
			this._cboxAxMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cboxAxMethod.Location = new System.Drawing.Point(62, 16);
			this._cboxAxMethod.Name = "cboxAxMethod";
			this._cboxAxMethod.Size = new System.Drawing.Size(128, 21);
			this._cboxAxMethod.TabIndex = 1;
			this._cboxAxMethod.SelectedIndexChanged += new System.EventHandler(this._cboxAxMethod_SelectedIndexChanged);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(0, 16);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(60, 20);
			this.label12.TabIndex = 0;
			this.label12.Text = "Method:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnAxLabels
			// 
			this._btn_AxLabels.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btn_AxLabels.Location = new System.Drawing.Point(192, 15);
			this._btn_AxLabels.Name = "btnAxLabels";
			this._btn_AxLabels.Size = new System.Drawing.Size(75, 22);
			this._btn_AxLabels.TabIndex = 2;
			this._btn_AxLabels.Text = "Labels...";
			this._btn_AxLabels.Click += new System.EventHandler(this._btn_AxLabels_Click);
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(0, 80);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(56, 20);
			this.label19.TabIndex = 7;
			this.label19.Text = "Rotation:";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// udAxAnnoRot
			// 
			this._udAxAnnoRot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._udAxAnnoRot.Location = new System.Drawing.Point(62, 80);
			this._udAxAnnoRot.Maximum = new decimal(new int[] {
			360,
			0,
			0,
			0});
			this._udAxAnnoRot.Minimum = new decimal(new int[] {
			360,
			0,
			0,
			-2147483648});
			this._udAxAnnoRot.Name = "udAxAnnoRot";
			this._udAxAnnoRot.Size = new System.Drawing.Size(56, 20);
			this._udAxAnnoRot.TabIndex = 8;
			this._udAxAnnoRot.ValueChanged += new System.EventHandler(this._tb_Axo_Changed);
			// 
			// tbAxFMT
			// 
			this._tb_AxFMT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tb_AxFMT.Location = new System.Drawing.Point(270, 48);
			this._tb_AxFMT.Name = "tbAxFMT";
			this._tb_AxFMT.Size = new System.Drawing.Size(66, 20);
			this._tb_AxFMT.TabIndex = 6;
			this._tb_AxFMT.Text = "textBox1";
			this._tb_AxFMT.TextChanged += new System.EventHandler(this._tb_Axo_Changed);
			// 
			// lblAxFmtStr
			// 
			this.lblAxFmtStr.Location = new System.Drawing.Point(198, 48);
			this.lblAxFmtStr.Name = "lblAxFmtStr";
			this.lblAxFmtStr.Size = new System.Drawing.Size(80, 20);
			this.lblAxFmtStr.TabIndex = 5;
			this.lblAxFmtStr.Text = "Format string:";
			this.lblAxFmtStr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAxFmt
			// 
			this.lblAxFmt.Location = new System.Drawing.Point(0, 48);
			this.lblAxFmt.Name = "lblAxFmt";
			this.lblAxFmt.Size = new System.Drawing.Size(48, 20);
			this.lblAxFmt.TabIndex = 3;
			this.lblAxFmt.Text = "Format:";
			this.lblAxFmt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboxAxFmt
			// 
			this._cboxAxFmt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cboxAxFmt.Location = new System.Drawing.Point(62, 48);
			this._cboxAxFmt.Name = "cboxAxFmt";
			this._cboxAxFmt.Size = new System.Drawing.Size(128, 21);
			this._cboxAxFmt.TabIndex = 4;
			this._cboxAxFmt.SelectedIndexChanged += new System.EventHandler(this._tb_Axo_Changed);
			// 
			// tpDataBinding
			// 
			this._page_data_binding.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._cb_DBSeriesLabels,
				this._cb_DBAxisTitles,
				this.label11,
				this._cboxDataSource});
			this._page_data_binding.Location = new System.Drawing.Point(4, 25);
			this._page_data_binding.Name = "tpDataBinding";
			this._page_data_binding.Size = new System.Drawing.Size(336, 271);
			this._page_data_binding.TabIndex = 3;
			this._page_data_binding.Text = "Binding";
			// 
			// cbDBSeriesLabels
			// 
			this._cb_DBSeriesLabels.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_DBSeriesLabels.Location = new System.Drawing.Point(80, 64);
			this._cb_DBSeriesLabels.Name = "cbDBSeriesLabels";
			this._cb_DBSeriesLabels.Size = new System.Drawing.Size(200, 20);
			this._cb_DBSeriesLabels.TabIndex = 3;
			this._cb_DBSeriesLabels.Text = "Use Y-field names for series labels";
			this._cb_DBSeriesLabels.CheckedChanged += new System.EventHandler(this._cb_DBSeriesLabels_CheckedChanged);
			// 
			// cbDBAxisTitles
			// 
			this._cb_DBAxisTitles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_DBAxisTitles.Location = new System.Drawing.Point(80, 48);
			this._cb_DBAxisTitles.Name = "cbDBAxisTitles";
			this._cb_DBAxisTitles.Size = new System.Drawing.Size(176, 20);
			this._cb_DBAxisTitles.TabIndex = 2;
			this._cb_DBAxisTitles.Text = "Use field names for axis titles";
			this._cb_DBAxisTitles.CheckedChanged += new System.EventHandler(this._cb_DBAxisTitles_CheckedChanged);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(4, 16);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(72, 20);
			this.label11.TabIndex = 0;
			this.label11.Text = "Data source:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboxDataSource
			// 
			this._cboxDataSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cboxDataSource.DropDownWidth = 121;
			this._cboxDataSource.Location = new System.Drawing.Point(80, 16);
			this._cboxDataSource.Name = "cboxDataSource";
			this._cboxDataSource.Size = new System.Drawing.Size(184, 21);
			this._cboxDataSource.TabIndex = 1;
			this._cboxDataSource.SelectedIndexChanged += new System.EventHandler(this._cboxDataSource_SelectedIndexChanged);
			// 
			// tpGridLines
			// 
			this._tpGridLines.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.panel13,
				this.panel12});
			this._tpGridLines.Location = new System.Drawing.Point(4, 25);
			this._tpGridLines.Name = "tpGridLines";
			this._tpGridLines.Size = new System.Drawing.Size(336, 271);
			this._tpGridLines.TabIndex = 5;
			this._tpGridLines.Text = "GridLines";
			// 
			// panel13
			// 
			this.panel13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel13.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label24,
				this.label8,
				this._cbAxXMajorGridSpacingAuto,
				this._cbAxXMajorGridVisible,
				this._tbAxXMajorGridSpacing,
				this._btnAxXMajorLine});
			this.panel13.Location = new System.Drawing.Point(0, 16);
			this.panel13.Name = "panel13";
			this.panel13.Size = new System.Drawing.Size(336, 56);
			this.panel13.TabIndex = 0;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(16, 4);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(80, 16);
			this.label24.TabIndex = 0;
			this.label24.Text = "Major grid";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(88, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(48, 20);
			this.label8.TabIndex = 2;
			this.label8.Text = "Spacing:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbAxXMajorGridSpacingAuto
			// 
			this._cbAxXMajorGridSpacingAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbAxXMajorGridSpacingAuto.Location = new System.Drawing.Point(192, 24);
			this._cbAxXMajorGridSpacingAuto.Name = "cbAxXMajorGridSpacingAuto";
			this._cbAxXMajorGridSpacingAuto.Size = new System.Drawing.Size(48, 20);
			this._cbAxXMajorGridSpacingAuto.TabIndex = 4;
			this._cbAxXMajorGridSpacingAuto.Text = "auto";
			this._cbAxXMajorGridSpacingAuto.CheckedChanged += new System.EventHandler(this._cbAxisGridMajorOx_CheckedChanged);
			// 
			// cbAxXMajorGridVisible
			// 
			this._cbAxXMajorGridVisible.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbAxXMajorGridVisible.Location = new System.Drawing.Point(8, 24);
			this._cbAxXMajorGridVisible.Name = "cbAxXMajorGridVisible";
			this._cbAxXMajorGridVisible.Size = new System.Drawing.Size(64, 20);
			this._cbAxXMajorGridVisible.TabIndex = 1;
			this._cbAxXMajorGridVisible.Text = "Visible";
			this._cbAxXMajorGridVisible.CheckedChanged += new System.EventHandler(this._GridLineChange);
			// 
			// tbAxXMajorGridSpacing
			// 
			this._tbAxXMajorGridSpacing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tbAxXMajorGridSpacing.Location = new System.Drawing.Point(144, 24);
			this._tbAxXMajorGridSpacing.Name = "tbAxXMajorGridSpacing";
			this._tbAxXMajorGridSpacing.Size = new System.Drawing.Size(40, 20);
			this._tbAxXMajorGridSpacing.TabIndex = 3;
			this._tbAxXMajorGridSpacing.Text = "textBox1";
			this._tbAxXMajorGridSpacing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbAxXMajorGridSpacing.Enter += new System.EventHandler(this._tb_AxisOx_Enter);
			this._tbAxXMajorGridSpacing.Leave += new System.EventHandler(this._tb_AxisOx_Leave);
			this._tbAxXMajorGridSpacing.Validating += new System.ComponentModel.CancelEventHandler(this._tb_AxMax_Validating);
			this._tbAxXMajorGridSpacing.Validated += new System.EventHandler(this._cbAxisGridMajorOx_CheckedChanged);
			// 
			// btnAxXMajorLine
			// 
			this._btnAxXMajorLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btnAxXMajorLine.Location = new System.Drawing.Point(240, 23);
			this._btnAxXMajorLine.Name = "btnAxXMajorLine";
			this._btnAxXMajorLine.Size = new System.Drawing.Size(88, 22);
			this._btnAxXMajorLine.TabIndex = 5;
			this._btnAxXMajorLine.Text = "Line";
			this._btnAxXMajorLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnAxXMajorLine.Click += new System.EventHandler(this._GridLineChange);
			// 
			// panel12
			// 
			this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel12.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label23,
				this._cbAxXMinorGridSpacingAuto,
				this._tbAxXMinorGridSpacing,
				this.label4,
				this._cbAxXMinorGridVisible,
				this._btnAxXMinorLine});
			this.panel12.Location = new System.Drawing.Point(0, 80);
			this.panel12.Name = "panel12";
			this.panel12.Size = new System.Drawing.Size(336, 56);
			this.panel12.TabIndex = 1;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(16, 4);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(80, 16);
			this.label23.TabIndex = 0;
			this.label23.Text = "Minor grid";
			// 
			// cbAxXMinorGridSpacingAuto
			// 
			this._cbAxXMinorGridSpacingAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbAxXMinorGridSpacingAuto.Location = new System.Drawing.Point(192, 24);
			this._cbAxXMinorGridSpacingAuto.Name = "cbAxXMinorGridSpacingAuto";
			this._cbAxXMinorGridSpacingAuto.Size = new System.Drawing.Size(48, 20);
			this._cbAxXMinorGridSpacingAuto.TabIndex = 4;
			this._cbAxXMinorGridSpacingAuto.Text = "auto";
			this._cbAxXMinorGridSpacingAuto.CheckedChanged += new System.EventHandler(this._cbAxisGridMajorOx_CheckedChanged);
			// 
			// tbAxXMinorGridSpacing
			// 
			this._tbAxXMinorGridSpacing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tbAxXMinorGridSpacing.Location = new System.Drawing.Point(144, 24);
			this._tbAxXMinorGridSpacing.Name = "tbAxXMinorGridSpacing";
			this._tbAxXMinorGridSpacing.Size = new System.Drawing.Size(40, 20);
			this._tbAxXMinorGridSpacing.TabIndex = 3;
			this._tbAxXMinorGridSpacing.Text = "textBox1";
			this._tbAxXMinorGridSpacing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tbAxXMinorGridSpacing.Enter += new System.EventHandler(this._tb_AxisOx_Enter);
			this._tbAxXMinorGridSpacing.Leave += new System.EventHandler(this._tb_AxisOx_Leave);
			this._tbAxXMinorGridSpacing.Validating += new System.ComponentModel.CancelEventHandler(this._tb_AxMax_Validating);
			this._tbAxXMinorGridSpacing.Validated += new System.EventHandler(this._cbAxisGridMajorOx_CheckedChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(88, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 20);
			this.label4.TabIndex = 2;
			this.label4.Text = "Spacing:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbAxXMinorGridVisible
			// 
			this._cbAxXMinorGridVisible.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbAxXMinorGridVisible.Location = new System.Drawing.Point(8, 24);
			this._cbAxXMinorGridVisible.Name = "cbAxXMinorGridVisible";
			this._cbAxXMinorGridVisible.Size = new System.Drawing.Size(64, 20);
			this._cbAxXMinorGridVisible.TabIndex = 1;
			this._cbAxXMinorGridVisible.Text = "Visible";
			this._cbAxXMinorGridVisible.CheckedChanged += new System.EventHandler(this._GridLineChange);
			// 
			// btnAxXMinorLine
			// 
			this._btnAxXMinorLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btnAxXMinorLine.Location = new System.Drawing.Point(240, 23);
			this._btnAxXMinorLine.Name = "btnAxXMinorLine";
			this._btnAxXMinorLine.Size = new System.Drawing.Size(88, 22);
			this._btnAxXMinorLine.TabIndex = 5;
			this._btnAxXMinorLine.Text = "Line";
			this._btnAxXMinorLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnAxXMinorLine.Click += new System.EventHandler(this._GridLineChange);
			// 
			// tpScale
			// 
			this._page_scale.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.panel18,
				this._cb_AxReversed,
				this._cb_LogAxis,
				this.panel17,
				this._cb_AxOriginAuto,
				this.label7,
				this._tb_AxOrigin,
				this._cb_AxMinorAuto,
				this.label6,
				this._tb_AxMinor,
				this._cb_AxMajorAuto,
				this.label5,
				this._tb_AxMajor,
				this._cb_AxMaxAuto,
				this.label3,
				this._tb_AxMax,
				this._cb_AxMinAuto,
				this.label2,
				this._tb_AxMin});
			this._page_scale.Location = new System.Drawing.Point(4, 25);
			this._page_scale.Name = "tpScale";
			this._page_scale.Size = new System.Drawing.Size(336, 271);
			this._page_scale.TabIndex = 12;
			this._page_scale.Text = "Scale";
			// 
			// panel18
			// 
			this.panel18.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel18.Location = new System.Drawing.Point(0, 160);
			this.panel18.Name = "panel18";
			this.panel18.Size = new System.Drawing.Size(352, 1);
			this.panel18.TabIndex = 15;
			// 
			// cbAxReversed
			// 
			this._cb_AxReversed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxReversed.Location = new System.Drawing.Point(8, 208);
			this._cb_AxReversed.Name = "cbAxReversed";
			this._cb_AxReversed.Size = new System.Drawing.Size(92, 20);
			this._cb_AxReversed.TabIndex = 17;
			this._cb_AxReversed.Text = "Reversed";
			this._cb_AxReversed.CheckedChanged += new System.EventHandler(this._cb_AxisScale);
			// 
			// cbAxLog
			// 
			this._cb_LogAxis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_LogAxis.Location = new System.Drawing.Point(8, 176);
			this._cb_LogAxis.Name = "cbAxLog";
			this._cb_LogAxis.Size = new System.Drawing.Size(108, 24);
			this._cb_LogAxis.TabIndex = 16;
			this._cb_LogAxis.Text = "Logarithmic";
			this._cb_LogAxis.CheckedChanged += new System.EventHandler(this._cb_AxisScale);
			// 
			// panel17
			// 
			this.panel17.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel17.Location = new System.Drawing.Point(-8, 4);
			this.panel17.Name = "panel17";
			this.panel17.Size = new System.Drawing.Size(352, 1);
			this.panel17.TabIndex = 35;
			// 
			// cbAxOriginAuto
			// 
			this._cb_AxOriginAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxOriginAuto.Location = new System.Drawing.Point(158, 128);
			this._cb_AxOriginAuto.Name = "cbAxOriginAuto";
			this._cb_AxOriginAuto.Size = new System.Drawing.Size(48, 20);
			this._cb_AxOriginAuto.TabIndex = 14;
			this._cb_AxOriginAuto.Text = "auto";
			this._cb_AxOriginAuto.CheckedChanged += new System.EventHandler(this._cb_AxisScale);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 128);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 20);
			this.label7.TabIndex = 12;
			this.label7.Text = "Origin:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAxOrigin
			// 
			this._tb_AxOrigin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tb_AxOrigin.Location = new System.Drawing.Point(94, 128);
			this._tb_AxOrigin.Name = "tbAxOrigin";
			this._tb_AxOrigin.Size = new System.Drawing.Size(56, 20);
			this._tb_AxOrigin.TabIndex = 13;
			this._tb_AxOrigin.Text = "textBox1";
			this._tb_AxOrigin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tb_AxOrigin.Enter += new System.EventHandler(this._tb_AxisOx_Enter);
			this._tb_AxOrigin.Leave += new System.EventHandler(this._tb_AxisOx_Leave);
			this._tb_AxOrigin.Validating += new System.ComponentModel.CancelEventHandler(this._tb_AxMax_Validating);
			this._tb_AxOrigin.Validated += new System.EventHandler(this._tb_AxisOx_Validated);
			// 
			// cbAxMinorAuto
			// 
			this._cb_AxMinorAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxMinorAuto.Location = new System.Drawing.Point(158, 96);
			this._cb_AxMinorAuto.Name = "cbAxMinorAuto";
			this._cb_AxMinorAuto.Size = new System.Drawing.Size(48, 20);
			this._cb_AxMinorAuto.TabIndex = 11;
			this._cb_AxMinorAuto.Text = "auto";
			this._cb_AxMinorAuto.CheckedChanged += new System.EventHandler(this._cb_AxisScale);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 96);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 20);
			this.label6.TabIndex = 9;
			this.label6.Text = "Minor unit:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAxMinor
			// 
			this._tb_AxMinor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tb_AxMinor.Location = new System.Drawing.Point(94, 96);
			this._tb_AxMinor.Name = "tbAxMinor";
			this._tb_AxMinor.Size = new System.Drawing.Size(56, 20);
			this._tb_AxMinor.TabIndex = 10;
			this._tb_AxMinor.Text = "textBox1";
			this._tb_AxMinor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tb_AxMinor.Enter += new System.EventHandler(this._tb_AxisOx_Enter);
			this._tb_AxMinor.Leave += new System.EventHandler(this._tb_AxisOx_Leave);
			this._tb_AxMinor.Validating += new System.ComponentModel.CancelEventHandler(this._tb_AxMax_Validating);
			this._tb_AxMinor.Validated += new System.EventHandler(this._tb_AxisOx_Validated);
			// 
			// cbAxMajorAuto
			// 
			this._cb_AxMajorAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxMajorAuto.Location = new System.Drawing.Point(158, 72);
			this._cb_AxMajorAuto.Name = "cbAxMajorAuto";
			this._cb_AxMajorAuto.Size = new System.Drawing.Size(48, 20);
			this._cb_AxMajorAuto.TabIndex = 8;
			this._cb_AxMajorAuto.Text = "auto";
			this._cb_AxMajorAuto.CheckedChanged += new System.EventHandler(this._cb_AxisScale);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 20);
			this.label5.TabIndex = 6;
			this.label5.Text = "Major unit:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAxMajor
			// 
			this._tb_AxMajor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tb_AxMajor.Location = new System.Drawing.Point(94, 72);
			this._tb_AxMajor.Name = "tbAxMajor";
			this._tb_AxMajor.Size = new System.Drawing.Size(56, 20);
			this._tb_AxMajor.TabIndex = 7;
			this._tb_AxMajor.Text = "textBox1";
			this._tb_AxMajor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tb_AxMajor.Enter += new System.EventHandler(this._tb_AxisOx_Enter);
			this._tb_AxMajor.Leave += new System.EventHandler(this._tb_AxisOx_Leave);
			this._tb_AxMajor.Validating += new System.ComponentModel.CancelEventHandler(this._tb_AxMax_Validating);
			this._tb_AxMajor.Validated += new System.EventHandler(this._tb_AxisOx_Validated);
			// 
			// cbAxMaxAuto
			// 
			this._cb_AxMaxAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxMaxAuto.Location = new System.Drawing.Point(158, 40);
			this._cb_AxMaxAuto.Name = "cbAxMaxAuto";
			this._cb_AxMaxAuto.Size = new System.Drawing.Size(48, 20);
			this._cb_AxMaxAuto.TabIndex = 5;
			this._cb_AxMaxAuto.Text = "auto";
			this._cb_AxMaxAuto.CheckedChanged += new System.EventHandler(this._cb_AxisScale);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 20);
			this.label3.TabIndex = 3;
			this.label3.Text = "Maximum:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAxMax
			// 
			this._tb_AxMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tb_AxMax.Location = new System.Drawing.Point(94, 40);
			this._tb_AxMax.Name = "tbAxMax";
			this._tb_AxMax.Size = new System.Drawing.Size(56, 20);
			this._tb_AxMax.TabIndex = 4;
			this._tb_AxMax.Text = "textBox1";
			this._tb_AxMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tb_AxMax.Enter += new System.EventHandler(this._tb_AxisOx_Enter);
			this._tb_AxMax.Leave += new System.EventHandler(this._tb_AxisOx_Leave);
			this._tb_AxMax.Validating += new System.ComponentModel.CancelEventHandler(this._tb_AxMax_Validating);
			this._tb_AxMax.Validated += new System.EventHandler(this._tb_AxisOx_Validated);
			// 
			// cbAxMinAuto
			// 
			this._cb_AxMinAuto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_AxMinAuto.Location = new System.Drawing.Point(158, 16);
			this._cb_AxMinAuto.Name = "cbAxMinAuto";
			this._cb_AxMinAuto.Size = new System.Drawing.Size(48, 20);
			this._cb_AxMinAuto.TabIndex = 2;
			this._cb_AxMinAuto.Text = "auto";
			this._cb_AxMinAuto.CheckedChanged += new System.EventHandler(this._cb_AxisScale);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.TabIndex = 0;
			this.label2.Text = "Minimum:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAxMin
			// 
			this._tb_AxMin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tb_AxMin.Location = new System.Drawing.Point(94, 16);
			this._tb_AxMin.Name = "tbAxMin";
			this._tb_AxMin.Size = new System.Drawing.Size(56, 20);
			this._tb_AxMin.TabIndex = 1;
			this._tb_AxMin.Text = "textBox1";
			this._tb_AxMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._tb_AxMin.Enter += new System.EventHandler(this._tb_AxisOx_Enter);
			this._tb_AxMin.Leave += new System.EventHandler(this._tb_AxisOx_Leave);
			this._tb_AxMin.Validating += new System.ComponentModel.CancelEventHandler(this._tb_AxMax_Validating);
			this._tb_AxMin.Validated += new System.EventHandler(this._tb_AxisOx_Validated);
			// 
			// tpWiz2
			// 
			this.tpWiz2.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._cbWizDB,
				this._tbWizAxisY,
				this._cbWizAxisY,
				this._tbWizAxisX,
				this._cbWizAxisX,
				this._tbWizLegend,
				this._cbWizLegend,
				this._tbWizFooter,
				this._cbWizFooter,
				this._tbWizHeader,
				this._cbWizHeader,
				this.panel15});
			this.tpWiz2.Location = new System.Drawing.Point(4, 25);
			this.tpWiz2.Name = "tpWiz2";
			this.tpWiz2.Size = new System.Drawing.Size(336, 271);
			this.tpWiz2.TabIndex = 10;
			this.tpWiz2.Text = "Chart elements";
			// 
			// cbWizDB
			// 
			this._cbWizDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbWizDB.Location = new System.Drawing.Point(8, 208);
			this._cbWizDB.Name = "cbWizDB";
			this._cbWizDB.Size = new System.Drawing.Size(112, 20);
			this._cbWizDB.TabIndex = 10;
			this._cbWizDB.Text = "Use data binding";
			// 
			// tbWizAxisY
			// 
			this._tbWizAxisY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tbWizAxisY.Location = new System.Drawing.Point(96, 160);
			this._tbWizAxisY.Name = "tbWizAxisY";
			this._tbWizAxisY.TabIndex = 9;
			this._tbWizAxisY.Text = "Axis Y";
			this._tbWizAxisY.TextChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// cbWizAxisY
			// 
			this._cbWizAxisY.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbWizAxisY.Location = new System.Drawing.Point(8, 160);
			this._cbWizAxisY.Name = "cbWizAxisY";
			this._cbWizAxisY.Size = new System.Drawing.Size(72, 20);
			this._cbWizAxisY.TabIndex = 8;
			this._cbWizAxisY.Text = "Axis Y";
			this._cbWizAxisY.CheckedChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// tbWizAxisX
			// 
			this._tbWizAxisX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tbWizAxisX.Location = new System.Drawing.Point(96, 125);
			this._tbWizAxisX.Name = "tbWizAxisX";
			this._tbWizAxisX.TabIndex = 7;
			this._tbWizAxisX.Text = "Axis X";
			this._tbWizAxisX.TextChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// cbWizAxisX
			// 
			this._cbWizAxisX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbWizAxisX.Location = new System.Drawing.Point(8, 125);
			this._cbWizAxisX.Name = "cbWizAxisX";
			this._cbWizAxisX.Size = new System.Drawing.Size(72, 20);
			this._cbWizAxisX.TabIndex = 6;
			this._cbWizAxisX.Text = "Axis X";
			this._cbWizAxisX.CheckedChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// tbWizLegend
			// 
			this._tbWizLegend.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tbWizLegend.Location = new System.Drawing.Point(96, 80);
			this._tbWizLegend.Name = "tbWizLegend";
			this._tbWizLegend.TabIndex = 5;
			this._tbWizLegend.Text = "Legend";
			this._tbWizLegend.TextChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// cbWizLegend
			// 
			this._cbWizLegend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbWizLegend.Location = new System.Drawing.Point(8, 80);
			this._cbWizLegend.Name = "cbWizLegend";
			this._cbWizLegend.Size = new System.Drawing.Size(72, 20);
			this._cbWizLegend.TabIndex = 4;
			this._cbWizLegend.Text = "Legend";
			this._cbWizLegend.CheckedChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// tbWizFooter
			// 
			this._tbWizFooter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tbWizFooter.Location = new System.Drawing.Point(96, 48);
			this._tbWizFooter.Name = "tbWizFooter";
			this._tbWizFooter.TabIndex = 3;
			this._tbWizFooter.Text = "Footer";
			this._tbWizFooter.TextChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// cbWizFooter
			// 
			this._cbWizFooter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbWizFooter.Location = new System.Drawing.Point(8, 48);
			this._cbWizFooter.Name = "cbWizFooter";
			this._cbWizFooter.Size = new System.Drawing.Size(72, 20);
			this._cbWizFooter.TabIndex = 2;
			this._cbWizFooter.Text = "Footer";
			this._cbWizFooter.CheckedChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// tbWizHeader
			// 
			this._tbWizHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tbWizHeader.Location = new System.Drawing.Point(96, 16);
			this._tbWizHeader.Name = "tbWizHeader";
			this._tbWizHeader.TabIndex = 1;
			this._tbWizHeader.Text = "Header";
			this._tbWizHeader.TextChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// cbWizHeader
			// 
			this._cbWizHeader.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbWizHeader.Location = new System.Drawing.Point(8, 16);
			this._cbWizHeader.Name = "cbWizHeader";
			this._cbWizHeader.Size = new System.Drawing.Size(72, 20);
			this._cbWizHeader.TabIndex = 0;
			this._cbWizHeader.Text = "Header";
			this._cbWizHeader.CheckedChanged += new System.EventHandler(this._ChartElementsChange);
			// 
			// panel15
			// 
			this.panel15.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel15.Location = new System.Drawing.Point(0, 4);
			this.panel15.Name = "panel15";
			this.panel15.Size = new System.Drawing.Size(352, 4);
			this.panel15.TabIndex = 14;
			// 
			// tpComplexType
			// 
			this.tpComplexType.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label18,
				this._cbG1Stacked,
				this._cbG0Stacked,
				this._cbG13D,
				this.label15,
				this._cboxChartType1,
				this._pbComplexTypes,
				this._cbG03D,
				this.label14,
				this._cboxChartType0});
			this.tpComplexType.Location = new System.Drawing.Point(4, 25);
			this.tpComplexType.Name = "tpComplexType";
			this.tpComplexType.Size = new System.Drawing.Size(336, 271);
			this.tpComplexType.TabIndex = 11;
			this.tpComplexType.Text = "Complex Types";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(0, 80);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(96, 23);
			this.label18.TabIndex = 8;
			this.label18.Text = "Sample chart:";
			this.label18.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cbG1Stacked
			// 
			this._cbG1Stacked.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbG1Stacked.Location = new System.Drawing.Point(224, 48);
			this._cbG1Stacked.Name = "cbG1Stacked";
			this._cbG1Stacked.Size = new System.Drawing.Size(64, 21);
			this._cbG1Stacked.TabIndex = 6;
			this._cbG1Stacked.Text = "Stacked";
			this._cbG1Stacked.CheckedChanged += new System.EventHandler(this._ComplexOptionsChange);
			// 
			// cbG0Stacked
			// 
			this._cbG0Stacked.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbG0Stacked.Location = new System.Drawing.Point(224, 16);
			this._cbG0Stacked.Name = "cbG0Stacked";
			this._cbG0Stacked.Size = new System.Drawing.Size(64, 21);
			this._cbG0Stacked.TabIndex = 2;
			this._cbG0Stacked.Text = "Stacked";
			this._cbG0Stacked.CheckedChanged += new System.EventHandler(this._ComplexOptionsChange);
			// 
			// cbG13D
			// 
			this._cbG13D.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbG13D.Location = new System.Drawing.Point(296, 48);
			this._cbG13D.Name = "cbG13D";
			this._cbG13D.Size = new System.Drawing.Size(40, 21);
			this._cbG13D.TabIndex = 7;
			this._cbG13D.Text = "3D";
			this._cbG13D.CheckedChanged += new System.EventHandler(this._ComplexOptionsChange);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(0, 48);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(96, 20);
			this.label15.TabIndex = 4;
			this.label15.Text = "Group1 on AxisY2";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboxChartType1
			// 
			this._cboxChartType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cboxChartType1.Items.AddRange(new object[] {
			"None",
			"XYPlot",
			"Pie",
			"Bar",
			"Area",
			"Bubble",
			"HiLo",
			"HiLoOpenClose",
			"Step",
			"Candle"});
			this._cboxChartType1.Location = new System.Drawing.Point(96, 48);
			this._cboxChartType1.Name = "cboxChartType1";
			this._cboxChartType1.Size = new System.Drawing.Size(104, 21);
			this._cboxChartType1.TabIndex = 5;
			this._cboxChartType1.SelectedIndexChanged += new System.EventHandler(this._cboxChartType1_SelectedIndexChanged);
			// 
			// pbComplexTypes
			// 
			this._pbComplexTypes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._pbComplexTypes.Location = new System.Drawing.Point(96, 80);
			this._pbComplexTypes.Name = "pbComplexTypes";
			this._pbComplexTypes.Size = new System.Drawing.Size(240, 190);
			this._pbComplexTypes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._pbComplexTypes.TabIndex = 3;
			this._pbComplexTypes.TabStop = false;
			// 
			// cbG03D
			// 
			this._cbG03D.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbG03D.Location = new System.Drawing.Point(296, 16);
			this._cbG03D.Name = "cbG03D";
			this._cbG03D.Size = new System.Drawing.Size(40, 21);
			this._cbG03D.TabIndex = 3;
			this._cbG03D.Text = "3D";
			this._cbG03D.CheckedChanged += new System.EventHandler(this._ComplexOptionsChange);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(0, 16);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(96, 20);
			this.label14.TabIndex = 0;
			this.label14.Text = "Group0 on AxisY";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboxChartType0
			// 
			this._cboxChartType0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cboxChartType0.Items.AddRange(new object[] {
			"XYPlot",
			"Pie",
			"Bar",
			"Area",
			"Bubble",
			"HiLo",
			"HiLoOpenClose",
			"Candle",
			"Gantt",
			"Step",
			"Polar",
			"Radar"});
			this._cboxChartType0.Location = new System.Drawing.Point(96, 16);
			this._cboxChartType0.Name = "cboxChartType0";
			this._cboxChartType0.Size = new System.Drawing.Size(104, 21);
			this._cboxChartType0.TabIndex = 1;
			this._cboxChartType0.SelectedIndexChanged += new System.EventHandler(this._cboxChartType0_SelectedIndexChanged);
			// 
			// tpStyle
			// 
			this._page_style.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lblStyleOrientation,
				this._cboxStyleOrientation,
				this._cbAntialias,
				this.label20,
				this._btn_StyleFont,
				this._cb_StyleBorder,
				this._cb_StyleCompass,
				this.lblStyleText,
				this._chkbox_StyleVisible,
				this._tb_StyleText,
				this._cb_StyleFill,
				this._cb_StyleFC});
			this._page_style.Location = new System.Drawing.Point(4, 25);
			this._page_style.Name = "tpStyle";
			this._page_style.Size = new System.Drawing.Size(336, 271);
			this._page_style.TabIndex = 6;
			this._page_style.Text = "Appearance";
			// 
			// lblStyleOrientation
			// 
			this.lblStyleOrientation.Location = new System.Drawing.Point(144, 182);
			this.lblStyleOrientation.Name = "lblStyleOrientation";
			this.lblStyleOrientation.Size = new System.Drawing.Size(64, 21);
			this.lblStyleOrientation.TabIndex = 10;
			this.lblStyleOrientation.Text = "Orientation:";
			this.lblStyleOrientation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboxStyleOrientation
			// 
			this._cboxStyleOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cboxStyleOrientation.Location = new System.Drawing.Point(208, 182);
			this._cboxStyleOrientation.Name = "cboxStyleOrientation";
			this._cboxStyleOrientation.Size = new System.Drawing.Size(124, 21);
			this._cboxStyleOrientation.TabIndex = 11;
			this._cboxStyleOrientation.SelectedIndexChanged += new System.EventHandler(this._ConvStyleChange);
			// 
			// cbAA
			// 
			this._cbAntialias.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbAntialias.Location = new System.Drawing.Point(4, 230);
			this._cbAntialias.Name = "cbAA";
			this._cbAntialias.Size = new System.Drawing.Size(100, 24);
			this._cbAntialias.TabIndex = 5;
			this._cbAntialias.Text = "Antialiasing";
			this._cbAntialias.CheckedChanged += new System.EventHandler(this.cbAA_CheckedChanged);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(4, 160);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(100, 20);
			this.label20.TabIndex = 3;
			this.label20.Text = "Font:";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnStyleFont
			// 
			this._btn_StyleFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btn_StyleFont.Location = new System.Drawing.Point(4, 182);
			this._btn_StyleFont.Name = "btnStyleFont";
			this._btn_StyleFont.Size = new System.Drawing.Size(120, 40);
			this._btn_StyleFont.TabIndex = 4;
			this._btn_StyleFont.Text = "button1";
			this._btn_StyleFont.SelectedFont = null;
			this._btn_StyleFont.Click += new System.EventHandler(this._ConvStyleChange);
			// 
			// btnStyleBorder
			// 
			this._cb_StyleBorder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_StyleBorder.Location = new System.Drawing.Point(4, 112);
			this._cb_StyleBorder.Name = "btnStyleBorder";
			this._cb_StyleBorder.Size = new System.Drawing.Size(120, 40);
			this._cb_StyleBorder.TabIndex = 2;
			this._cb_StyleBorder.Text = "Border";
			this._cb_StyleBorder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cb_StyleBorder.Click += new System.EventHandler(this._ConvStyleChange);
			// 
			// btnStyleCompass
			// 
			this._cb_StyleCompass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_StyleCompass.Location = new System.Drawing.Point(208, 16);
			this._cb_StyleCompass.Name = "btnStyleCompass";
			this._cb_StyleCompass.Size = new System.Drawing.Size(124, 40);
			this._cb_StyleCompass.TabIndex = 7;
			this._cb_StyleCompass.Text = "East";
			this._cb_StyleCompass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cb_StyleCompass.Click += new System.EventHandler(this._ConvStyleChange);
			// 
			// lblStyleText
			// 
			this.lblStyleText.Location = new System.Drawing.Point(144, 64);
			this.lblStyleText.Name = "lblStyleText";
			this.lblStyleText.Size = new System.Drawing.Size(56, 20);
			this.lblStyleText.TabIndex = 8;
			this.lblStyleText.Text = "Text:";
			this.lblStyleText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbStyleVisible
			// 
			this._chkbox_StyleVisible.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._chkbox_StyleVisible.Location = new System.Drawing.Point(144, 16);
			this._chkbox_StyleVisible.Name = "cbStyleVisible";
			this._chkbox_StyleVisible.Size = new System.Drawing.Size(64, 20);
			this._chkbox_StyleVisible.TabIndex = 6;
			this._chkbox_StyleVisible.Text = "Visible";
			this._chkbox_StyleVisible.CheckedChanged += new System.EventHandler(this._ConvStyleChange);
			// 
			// tbStyleText
			// 
			this._tb_StyleText.AcceptsReturn = true;
			this._tb_StyleText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._tb_StyleText.Location = new System.Drawing.Point(208, 64);
			this._tb_StyleText.Multiline = true;
			this._tb_StyleText.Name = "tbStyleText";
			this._tb_StyleText.Size = new System.Drawing.Size(124, 88);
			this._tb_StyleText.TabIndex = 9;
			this._tb_StyleText.Text = "textBox1";
			this._tb_StyleText.WordWrap = false;
			this._tb_StyleText.TextChanged += new System.EventHandler(this._ConvStyleChange);
			// 
			// btnStyleFill
			// 
			this._cb_StyleFill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_StyleFill.Location = new System.Drawing.Point(4, 64);
			this._cb_StyleFill.Name = "btnStyleFill";
			this._cb_StyleFill.Size = new System.Drawing.Size(120, 40);
			this._cb_StyleFill.TabIndex = 1;
			this._cb_StyleFill.Text = "Fill";
			this._cb_StyleFill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cb_StyleFill.Click += new System.EventHandler(this._ConvStyleChange);
			// 
			// btnStyleFC
			// 
			this._cb_StyleFC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cb_StyleFC.Location = new System.Drawing.Point(4, 16);
			this._cb_StyleFC.Name = "btnStyleFC";
			this._cb_StyleFC.Size = new System.Drawing.Size(120, 40);
			this._cb_StyleFC.TabIndex = 0;
			this._cb_StyleFC.Text = "ForeColor";
			this._cb_StyleFC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cb_StyleFC.Click += new System.EventHandler(this._ConvStyleChange);
			// 
			// tpDataTable
			// 
			this._page_datable.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._chartDataEditor});
			this._page_datable.Location = new System.Drawing.Point(4, 25);
			this._page_datable.Name = "tpDataTable";
			this._page_datable.Size = new System.Drawing.Size(336, 271);
			this._page_datable.TabIndex = 9;
			this._page_datable.Text = "DataTable";
			// 
			// chartDataEditor1
			// 
			this._chartDataEditor.Location = new System.Drawing.Point(4, 16);
			this._chartDataEditor.Name = "chartDataEditor1";
			this._chartDataEditor.Size = new System.Drawing.Size(328, 254);
			this._chartDataEditor.TabIndex = 6;
			// 
			// tpPreview
			// 
			this._page_preview.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._pnl_preview,
				this._cbGrayscale,
				this._cbHideText});
			this._page_preview.Location = new System.Drawing.Point(4, 25);
			this._page_preview.Name = "tpPreview";
			this._page_preview.Size = new System.Drawing.Size(336, 271);
			this._page_preview.TabIndex = 1;
			this._page_preview.Text = "Preview";
			// 
			// pnlPreview
			// 
			this._pnl_preview.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._pb_preview});
			this._pnl_preview.Location = new System.Drawing.Point(0, 30);
			this._pnl_preview.Size = new System.Drawing.Size(this._page_preview.Size.Width,
				this._page_preview.Size.Height - this._pnl_preview.Location.Y);
			this._pnl_preview.Name = "pnlPreview";
			this._pnl_preview.TabIndex = 0;
			// 
			// pbPreview
			// 
			this._pb_preview.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pb_preview.Name = "pbPreview";
			this._pb_preview.Size = this._pnl_preview.Size;
			this._pb_preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._pb_preview.TabIndex = 0;
			this._pb_preview.TabStop = false;
			this._pb_preview.Paint += new System.Windows.Forms.PaintEventHandler(this._picBoxPreview_PaintGrayscale);
			this._pb_preview.Resize += new System.EventHandler(this._pb_preview_Resize);
			// 
			// panel1
			// 
			this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel4.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel4.Location = new System.Drawing.Point(8, 320);
			this.panel4.Name = "panel1";
			this.panel4.Size = new System.Drawing.Size(492, 1);
			this.panel4.TabIndex = 2;
			// 
			// btnOK
			// 
			this._btn_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btn_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btn_ok.Location = new System.Drawing.Point(344, 328);
			this._btn_ok.Name = "btnOK";
			this._btn_ok.TabIndex = 4;
			this._btn_ok.Text = "OK";
			this._btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// btnCancel
			// 
			this._btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btn_cancel.Location = new System.Drawing.Point(424, 328);
			this._btn_cancel.Name = "btnCancel";
			this._btn_cancel.TabIndex = 5;
			this._btn_cancel.Text = "Cancel";
			this._btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
			// 
			// ilXY
			// 
			this.ilXY.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilXY.ImageSize = new System.Drawing.Size(64, 64);
			this.ilXY.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilXY.ImageStream")));
			this.ilXY.TransparentColor = System.Drawing.Color.Transparent;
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
			// btnBack
			// 
			this._btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btnBack.Location = new System.Drawing.Point(160, 328);
			this._btnBack.Name = "btnBack";
			this._btnBack.TabIndex = 2;
			this._btnBack.Text = "< Back";
			this._btnBack.Visible = false;
			this._btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnNext
			// 
			this._btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._btnNext.Location = new System.Drawing.Point(240, 328);
			this._btnNext.Name = "btnNext";
			this._btnNext.TabIndex = 3;
			this._btnNext.Text = "Next >";
			this._btnNext.Visible = false;
			this._btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// pbSmallPreview
			// 
			this.pbSmallPreview.Location = new System.Drawing.Point(18, 192);
			this.pbSmallPreview.NormalBounds = new System.Drawing.Rectangle(18, 192, 140, 106);
			this.pbSmallPreview.RolledBounds = new System.Drawing.Rectangle(18, 278, 140, 19);
			this.pbSmallPreview.Caption = "Show small chart";
			this.pbSmallPreview.Name = "pbSmallPreview";
			this.pbSmallPreview.IsRollEnabled = true;
			this.pbSmallPreview.Size = new System.Drawing.Size(140, 106);
			this.pbSmallPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbSmallPreview.TabIndex = 8;
			this.pbSmallPreview.TabStop = false;
			this.pbSmallPreview.RollStateChanged += new System.EventHandler(this.pbSmall_Resize);
			// 
			// _errorProvider
			// 
			this._errorProvider.DataMember = null;
			// 
			// cbHideText
			// 
			this._cbHideText.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._cbHideText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbHideText.Location = new System.Drawing.Point(4, 1);
			this._cbHideText.Name = "cbHideText";
			this._cbHideText.Size = new System.Drawing.Size(96, 20);
			this._cbHideText.TabIndex = 6;
			this._cbHideText.Text = "Hide text";
			this._cbHideText.Visible = false;
			this._cbHideText.CheckedChanged += new System.EventHandler(this._cbHideText_CheckChanged);
			// 
			// cbGrayscale
			// 
			this._cbGrayscale.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._cbGrayscale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._cbGrayscale.Location = new System.Drawing.Point(102, 1);
			this._cbGrayscale.Name = "cbGrayscale";
			this._cbGrayscale.Size = new System.Drawing.Size(140, 20);
			this._cbGrayscale.TabIndex = 7;
			this._cbGrayscale.Text = "Preview as Grayscale";
			this._cbGrayscale.Visible = false;
			this._cbGrayscale.CheckedChanged += new System.EventHandler(this._cbGrayscale_CheckChanged);
			// 
			// ChartWizard2Form
			// 
			this._treePanel.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.wTV,
				this.pbSmallPreview});
			this.AcceptButton = this._btn_ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btn_cancel;
			this.ClientSize = new System.Drawing.Size(506, 359);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this._btnNext,
				this._btnBack,
				this._btn_cancel,
				this._btn_ok,
				this.panel4,
				this._page_wizard,
				this._treePanel});
			this.DockPadding.Top = 8;
			this.DockPadding.Bottom = 52;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.MinimizeBox = false;
			this.Name = "ChartWizard2Form";
			this.ShowInTaskbar = false;
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Chart Properties";
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.Resize += new System.EventHandler(this.OnFormResize);
			this.SystemColorsChanged += new System.EventHandler(this._SystemColorsChanged);
			this._page_wizard.ResumeLayout(false);
			this._page_gallery.ResumeLayout(false);
			this._tpAxis.ResumeLayout(false);
			this._page_style2.ResumeLayout(false);
			this._pnl3DView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._udDepth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._udRotation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._udElev)).EndInit();
			this._page_data.ResumeLayout(false);
			this._page_annotation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._udAxAnnoRot)).EndInit();
			this._page_data_binding.ResumeLayout(false);
			this._tpGridLines.ResumeLayout(false);
			this.panel13.ResumeLayout(false);
			this.panel12.ResumeLayout(false);
			this._page_scale.ResumeLayout(false);
			this.tpWiz2.ResumeLayout(false);
			this.tpComplexType.ResumeLayout(false);
			this._page_style.ResumeLayout(false);
			this._page_datable.ResumeLayout(false);
			this._page_preview.ResumeLayout(false);
			this._pnl_preview.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion windows stuff

		/// <summary>
		/// Loaded means no operation has marked the form busy. Each IsLoaded = false is paired with
		/// IsLoaded = true, and the count is floored at zero, so an extra true cannot go negative.
		/// Example: BeforeSelect raises it to 1, UpdatePreview takes it to 2 and back to 1, and
		/// AfterSelect returns it to 0.
		/// </summary>
		bool IsLoaded
		{	// get the "on loaded event was completed" state
			get { return _hideCount == 0; }
			set
			{
				if (value)
				{
					_hideCount--;
				}
				else
				{
					_hideCount++;
				}
				if (_hideCount < 0)
					_hideCount = 0;
			}
		}

		/// <summary>
		/// Renders the working copy twice: a bitmap at preview-panel size for the Preview tab, and
		/// an antialiased image at tab-control size for the small preview, complex-types sample and
		/// 3D view. With Hide text checked, titles, legend and tick labels are blanked for the
		/// render and restored afterwards, so the chart itself keeps them.
		/// </summary>
		void UpdatePreview()
		{
			if (_updating || _c == null) return;
			_updating = true;
			// Marks the form busy so that _c_ChartChanged and OnDataTableChanged ignore the
			// property changes made below.
			this.IsLoaded = false;

			// Snapshot of every text setting that the Hide text option overwrites.
			bool show_header = _c.Header.Visible;
			bool show_footer = _c.Footer.Visible;
			bool show_legendold = _c.Legend.Visible;
			TickLabelsEnum ax_xold = _c.ChartArea.AxisX.TickLabels;
			TickLabelsEnum ax_yold = _c.ChartArea.AxisY.TickLabels;
			TickLabelsEnum ax_y2old = _c.ChartArea.AxisY2.TickLabels;
			string axText_xold = _c.ChartArea.AxisX.Text;
			string axText_yold = _c.ChartArea.AxisY.Text;
			string axText_y2old = _c.ChartArea.AxisY2.Text;

			if (_cbHideText.Checked)
			{
				_c.Header.Visible = false;
				_c.Footer.Visible = false;
				_c.Legend.Visible = false;
				_c.ChartArea.AxisX.TickLabels = TickLabelsEnum.None;
				_c.ChartArea.AxisY.TickLabels = TickLabelsEnum.None;
				_c.ChartArea.AxisY2.TickLabels = TickLabelsEnum.None;
				_c.ChartArea.AxisX.Text = "";
				_c.ChartArea.AxisY.Text = "";
				_c.ChartArea.AxisY2.Text = "";
			}
			// Images are detached from the picture boxes before being disposed, so no box paints a
			// disposed image.
			_pb_preview.Image = null;
			pbSmallPreview.Image = null;
			_pbComplexTypes.Image = null;
			_pbView3D.Image = null;
			if (_image != null) _image.Dispose();
			if (_image_a != null) _image_a.Dispose();
			// Keeps the picture box and chart sizes in step with the panel before rendering.
			if (_pb_preview.Size != _pnl_preview.Size) _pb_preview.Size = _pnl_preview.Size;
			if (_c.Size != _pb_preview.Size) _c.Size = _pb_preview.Size;
			_image = _c.GetImage(System.Drawing.Imaging.ImageFormat.Bmp);
			_pb_preview.Image = _image;

			// The chart is left at tab-control size afterwards, so the next call resizes it back
			// to preview size before rendering.
			if (_c.Size != _page_wizard.Size)
			{
				_c.Size = _page_wizard.Size;
				// The large image is always antialiased: when the chart has the flag off, it is
				// turned on just for this render.
				if (_c.UseAntiAliasedGraphics)
				{
					_image_a = _c.GetImage();
				}
				else
				{
					_c.UseAntiAliasedGraphics = true;
					_image_a = _c.GetImage();
					_c.UseAntiAliasedGraphics = false;
				}
			}
			// The small images get a sunken frame only when the chart draws no border of its own.
			if (_c.Style.Border.BorderStyle == C1.Win.C1ChartBase.BorderStyleEnum.None)
				pbSmallPreview.EffectiveBorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				pbSmallPreview.EffectiveBorderStyle = System.Windows.Forms.BorderStyle.None;

			pbSmallPreview.Image = _image_a;

			// The complex-types sample is refreshed only while its page is showing. The 3D view
			// gets its frame updated only on its page, but its image is always replaced.
			if (_page_wizard.SelectedTab == tpComplexType)
			{
				if (_c.Style.Border.BorderStyle == C1.Win.C1ChartBase.BorderStyleEnum.None)
					_pbComplexTypes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				else
					_pbComplexTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;
				_pbComplexTypes.Image = _image_a;
			}
			if (_page_wizard.SelectedTab == _page_style2)
			{
				if (_c.Style.Border.BorderStyle == C1.Win.C1ChartBase.BorderStyleEnum.None)
					_pbView3D.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				else
					_pbView3D.BorderStyle = System.Windows.Forms.BorderStyle.None;
			}
			_pbView3D.Image = _image_a;

			// Restores the snapshot taken above.
			if (_cbHideText.Checked)
			{
				_c.Header.Visible = show_header;
				_c.Footer.Visible = show_footer;
				_c.Legend.Visible = show_legendold;
				_c.ChartArea.AxisX.TickLabels = ax_xold;
				_c.ChartArea.AxisY.TickLabels = ax_yold;
				_c.ChartArea.AxisY2.TickLabels = ax_y2old;
				_c.ChartArea.AxisX.Text = axText_xold;
				_c.ChartArea.AxisY.Text = axText_yold;
				_c.ChartArea.AxisY2.Text = axText_y2old;
			}
			IsLoaded = true;
			_updating = false;
		}

		/// <summary>
		/// Apply the edits of the current page to the chart
		/// </summary>
		void ApplyCurrentPage()
		{
			// Only the first page of the current set decides what is committed, because each tree
			// node starts its set with the page that owns the edits. The data table is also
			// committed when it is second, behind the data page in wizard step 3.
			if (_page_wizard.TabPages[0] == _tpGridLines)
			{
				axApply(false);
			}
			else if (_page_wizard.TabPages[0] == _tpAxis ||
				_page_wizard.TabPages[0] == _page_annotation)
			{
				axPropApply(false);
			}
			else if (_page_wizard.TabPages[0] == _page_style)
			{
				aStylePropUpdate(false);
			}
			else if ((_page_wizard.TabPages[0] == _page_datable) ||
				(_page_wizard.TabPages.Count > 1 && _page_wizard.TabPages[1] == _page_datable))
			{
				_chartDataEditor.CommitChanges();
			}
		}

		private void EnsureSelectedVisible()
		{
			if (wTV.SelectedNode != null)
				wTV.SelectedNode.EnsureVisible();
		}

		/// <summary>
		/// Removes a parent node once all of its child pages have been removed.
		/// </summary>
		private void RemoveIfEmpty(System.Windows.Forms.TreeNode node)
		{
			if (node.Nodes.Count == 0)
				node.Remove();
		}

		/// <summary>
		/// Defers a size change: a 1 ms timer applies it after the current resize handling. The
		/// timer is created once and reused.
		/// </summary>
		private System.Drawing.Size PendingSize
		{
			set
			{
				_newsize = value;
				if (_timer == null)
				{
					_timer = new System.Windows.Forms.Timer(components);
					_timer.Interval = 1;
					_timer.Tick += new System.EventHandler(this.OnResizeTimer);
				}
				_timer.Start();
			}
		}

		/// <summary>
		/// Applies the deferred size, re-applies the tree panel's minimum size and re-renders.
		/// </summary>
		void OnResizeTimer(object o, System.EventArgs e)
		{
			_timer.Stop();
			Size = _newsize;
			_treePanel.ApplyMinimumSize();
			UpdatePreview();
		}

		/// <summary>
		/// Keeps the tree panel at its original share of the client width and re-renders after any
		/// resize. In property mode, a restore from maximized where the tree was collapsed or
		/// expanded in the meantime corrects the form width instead, and the layout waits for the
		/// deferred resize.
		/// </summary>
		void OnFormResize(object o, System.EventArgs e)
		{
			if (!_wizardMode && _prevWindowState != this.WindowState)
			{
				bool isMaxPrev = _prevWindowState == System.Windows.Forms.FormWindowState.Maximized;
				_prevWindowState = this.WindowState;
				if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
				{
					_isMaxHidden = _treePanel.IsHidden;
				}
				else if (this.WindowState == System.Windows.Forms.FormWindowState.Normal && isMaxPrev &&
					_isMaxHidden != _treePanel.IsHidden)
				{
					double sizew = 0;
					// Worked numbers with split 0.316, client width 506 and a collapsed width of
					// 20: if the tree was shown again, the form grows by (160-20)/0.684, about 205
					// pixels; if it was hidden again, the form shrinks by 20-160, that is 140
					// pixels.
					if (_isMaxHidden)
						sizew = (_pcSplit * ClientSize.Width - _treePanel.CollapsedWidth) / (1 - _pcSplit);
					else
						sizew = _treePanel.CollapsedWidth - _pcSplit * ClientSize.Width;
					PendingSize = new System.Drawing.Size(Size.Width + (int)Math.Round(sizew), Size.Height);
					// The deferred resize raises this handler again with the corrected size.
					return;
				}
			}

			if (_pcSplit > 0)
			{
				// Skipped while the tree is collapsed or being dragged, so only the panel's own
				// sizing applies then.
				if (_treePanel.IsHidden == false && _treePanel.IsAdjustingWidth == false)
				{
					// The gaps between the tree and the tab control, and between the tab control
					// and the right edge, are kept as they are.
					int distToVoy = _page_wizard.Left - _treePanel.Right;
					int distToPage = ClientSize.Width - _page_wizard.Right;
					SuspendLayout();
					_treePanel.SuspendLayout();
					_page_wizard.SuspendLayout();
					// Example: client width 600 and split 0.316 give a 190-pixel tree. The tree is
					// shrunk before the tab control moves and grown only afterwards, so the two
					// never overlap during layout.
					int width = (int)Math.Round(_pcSplit * ClientSize.Width);
					if (width < _treePanel.Width)
						_treePanel.Width = width;
					_page_wizard.Left = _treePanel.Left + width + distToVoy;
					_page_wizard.Width = ClientSize.Width - _page_wizard.Left - distToPage;
					if (width > _treePanel.Width)
						_treePanel.Width = width;
					_treePanel.ResumeLayout();
					_page_wizard.ResumeLayout();
					ResumeLayout();
				}

				UpdatePreview();
			}
		}

		/// <summary>
		/// Runs once the form is shown. It prunes the property tree to PageFlags, hooks page
		/// painting and image lists, renders, matches the gallery to the chart, selects the first
		/// or requested node and fills the data-source list.
		/// </summary>
		void OnFormLoad(object o, System.EventArgs e)
		{
			if (!_wizardMode)
			{
				// Node references are captured before pruning, so later code can reinsert nodes
				// removed here.
				_node_data = wTV.Nodes[1];
				_node_data_group1 = wTV.Nodes[2];
				_node_x = wTV.Nodes[3];
				_node_y = wTV.Nodes[4];
				_node_y2 = wTV.Nodes[5];
			}
			// Pruning works from the highest index down and removes children before parents, so
			// every fixed index still names the intended node when it is used.
			if (PageFlags != PropertyPageFlags.All)
			{
				// Tags are assigned again here by the same fixed indices the constructor used.
				wTV.Nodes[0].Tag = PropertyPageFlags.GallerySimple;
				wTV.Nodes[1].Tag = PropertyPageFlags.Group0Data;
				wTV.Nodes[1].Nodes[0].Tag = PropertyPageFlags.Group0DataBinding;
				wTV.Nodes[1].Nodes[1].Tag = PropertyPageFlags.Group0DataTable;
				wTV.Nodes[2].Tag = PropertyPageFlags.Group1Data;
				wTV.Nodes[2].Nodes[0].Tag = PropertyPageFlags.Group1DataBinding;
				wTV.Nodes[2].Nodes[1].Tag = PropertyPageFlags.Group1DataTable;

				if ((PageFlags & PropertyPageFlags.AppearancePlotArea) == 0)
				{	// no plot area, delete tree node
					// Plot area is the only child of the ChartArea node.
					wTV.Nodes[6].Nodes[3].Nodes.RemoveAt(0);
				}
				if ((PageFlags & PropertyPageFlags.AppearanceChartArea) == 0)
				{
					RemoveIfEmpty(wTV.Nodes[6].Nodes[3]);
				}
				// Appearance children are removed from the back: legend (2), then footer (1), then
				// header (0), so the earlier indices stay valid.
				if ((PageFlags & PropertyPageFlags.AppearanceLegend) == 0)
				{
					wTV.Nodes[6].Nodes.RemoveAt(2);
				}
				if ((PageFlags & PropertyPageFlags.AppearanceFooter) == 0)
				{
					wTV.Nodes[6].Nodes.RemoveAt(1);
				}
				if ((PageFlags & PropertyPageFlags.AppearanceHeader) == 0)
				{
					wTV.Nodes[6].Nodes.RemoveAt(0);
				}
				if ((PageFlags & PropertyPageFlags.Appearance) == 0)
				{
					RemoveIfEmpty(wTV.Nodes[6]);
				}

				if ((PageFlags & PropertyPageFlags.AxisY2GridLines) == 0)
				{
					wTV.Nodes[5].Nodes.RemoveAt(0);
				}
				// An axis node stays while any of its axis, scale or annotation pages is included,
				// even if its grid-lines child was removed.
				if (bIncludeProperty(PropertyPageFlags.AxisY2) == false &&
					bIncludeProperty(PropertyPageFlags.AxisY2Scale) == false &&
					bIncludeProperty(PropertyPageFlags.AxisY2Anno) == false)
				{
					RemoveIfEmpty(wTV.Nodes[5]);
				}
				if ((PageFlags & PropertyPageFlags.AxisYGridLines) == 0)
				{
					wTV.Nodes[4].Nodes.RemoveAt(0);
				}
				if (bIncludeProperty(PropertyPageFlags.AxisY) == false &&
					bIncludeProperty(PropertyPageFlags.AxisYScale) == false &&
					bIncludeProperty(PropertyPageFlags.AxisYAnno) == false)
				{
					RemoveIfEmpty(wTV.Nodes[4]);
				}

				if ((PageFlags & PropertyPageFlags.AxisXGridLines) == 0)
				{
					wTV.Nodes[3].Nodes.RemoveAt(0);
				}
				if (bIncludeProperty(PropertyPageFlags.AxisX) == false &&
					bIncludeProperty(PropertyPageFlags.AxisXScale) == false &&
					bIncludeProperty(PropertyPageFlags.AxisXAnno) == false)
				{
					RemoveIfEmpty(wTV.Nodes[3]);
				}

				if ((PageFlags & PropertyPageFlags.Group1DataTable) == 0)
				{
					wTV.Nodes[2].Nodes.RemoveAt(1);
				}
				if ((PageFlags & PropertyPageFlags.Group1DataBinding) == 0)
				{
					wTV.Nodes[2].Nodes.RemoveAt(0);
				}
				if ((PageFlags & PropertyPageFlags.Group1Data) == 0)
				{
					RemoveIfEmpty(wTV.Nodes[2]);
				}

				if ((PageFlags & PropertyPageFlags.Group0DataTable) == 0)
				{
					wTV.Nodes[1].Nodes.RemoveAt(1);
				}
				if ((PageFlags & PropertyPageFlags.Group0DataBinding) == 0)
				{
					wTV.Nodes[1].Nodes.RemoveAt(0);
				}
				if ((PageFlags & PropertyPageFlags.Group0Data) == 0)
				{
					RemoveIfEmpty(wTV.Nodes[1]);
				}

				// The gallery node is dropped only when neither gallery page is included.
				if (bIncludeProperty(PropertyPageFlags.GallerySimple) == false &&
					bIncludeProperty(PropertyPageFlags.GalleryComplex) == false)
				{
					wTV.Nodes.RemoveAt(0);
				}
			}
			// Every page except Preview and Chart elements gets the separator line drawn by
			// _page_Paint.
			_tpAxis.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);
			_page_annotation.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);
			_page_data.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);
			_page_data_binding.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);
			_page_datable.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);
			_tpGridLines.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);
			_page_style2.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);
			_page_style.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);
			_page_gallery.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);
			tpComplexType.Paint += new System.Windows.Forms.PaintEventHandler(this._page_Paint);

			setupImages();

			// In wizard mode the small preview cannot be rolled up.
			if (_wizardMode) pbSmallPreview.IsRollEnabled = false;
			UpdatePreview();
			wTV.ExpandAll();
			// Selects the gallery items that match the working chart's current type.
			WizardProps2.FindInGallery(_c, _lb_ChartTypes, _lb_SubTypes);
			_cb_AxCompass.HideUnavailable = true;
			// Selecting the first node raises BeforeSelect/AfterSelect, which builds its tab
			// pages.
			if (wTV.Nodes.Count > 0)
				wTV.SelectedNode = wTV.Nodes[0];
			_chartDataEditor.Grid.CurrentCellChanged += new System.EventHandler(this._chartDataEditor_CurrentCellChanged);
			// The Group1 nodes appear only when Group1 already has series.
			if (!_wizardMode)
				ShowGroup1 = _c.ChartGroups[1].ChartData.SeriesList.Count > 0;

			System.Drawing.Size oldSize = wTV.Size;
			wTV.Size = new System.Drawing.Size(8, oldSize.Height);
			wTV.Size = oldSize;
			// Set before the BindingChanged handler is attached and before the data-source list is
			// filled.
			_bindingEditor.suppressNotify = _hasDataSources;
			_bindingEditor.BindingChanged += new System.EventHandler(this._bindingEditor_BindingChanged);
			// Fills the combo in _rgov order, then selects the page named by InitialPageFlags, if
			// any.
			FillDataSources();
			SelectInitialPage();

			// Apply starts disabled; _c_ChartChanged and OnDataTableChanged enable it.
			if (!_wizardMode)
				_btnNext.Enabled = false;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			// Attached last, so loading the table above does not count as an edit.
			_chartDataEditor.ValuesChanged += new System.EventHandler(this.OnDataTableChanged);

			// When only Preview was requested, that tab is shown straight away.
			if (_initialPageFlags == PropertyPageFlags.Preview)
			{
				_page_wizard.SelectedTab = _page_preview;
			}
		}

		/// <summary>
		/// In property mode a table edit enables Apply, commits the grid into _c and re-renders.
		/// The event is ignored while the form is busy.
		/// </summary>
		private void OnDataTableChanged(object sender, System.EventArgs e)
		{
			if (IsLoaded && !_wizardMode)
			{
				_btnNext.Enabled = true;
				_chartDataEditor.CommitChanges();
				UpdatePreview();
			}
		}

		/// <summary>
		/// Builds the tab set for the chosen node. The wizard maps its three step nodes to fixed
		/// page sets. Property mode reads the node's PropertyPageFlags tag, counts how many pages
		/// the flags allow, fills that many slots and puts Preview last when it is included.
		/// </summary>
		private void treeView1_AfterSelect(object s, System.Windows.Forms.TreeViewEventArgs e)
		{
			System.Windows.Forms.TabPage[] tp = null;
			if (_wizardMode)
			{
				// Greys out the steps that are not selected.
				AdjustTreeView();

				switch (wTV.Nodes.IndexOf(e.Node))
				{
					case 0:
						tp = new System.Windows.Forms.TabPage[] { _page_gallery, _page_preview };
						break;
					case 1:
						tp = new System.Windows.Forms.TabPage[] { tpWiz2, _page_preview };
						UpdateChartElements(true);
						break;
					case 2:
						// Step 3 shows the binding page when Use data binding is checked and the
						// data table otherwise, in both cases after the series page.
						if (_cbWizDB.Checked)
						{
							tp = new System.Windows.Forms.TabPage[] { _page_data, _page_data_binding, _page_preview };
							UpdateDataSourceSelection();
						}
						else
						{
							tp = new System.Windows.Forms.TabPage[] { _page_data, _page_datable, _page_preview };
						}
						UpdateSeriesList();
						if (_chartDataEditor.Chart != _c) _chartDataEditor.Chart = _c;
						break;
				}

				_cbHideText.Visible = false;
				pbSmallPreview.Visible = true;
				_cbGrayscale.Visible = false;

				// Pages are swapped with the tab control disabled, which makes
				// _page_wizard_SelectedIndexChanged return early during the swap.
				_page_wizard.Enabled = false;
				_page_wizard.SelectedTab = null;
				_page_wizard.TabPages.Clear();
				if ((tp != null) && (tp.Length > 0) && tp[0] != null)
				{
					_page_wizard.TabPages.AddRange(tp);
					_page_wizard.Enabled = true;
					tp[0].Focus();
				}
				// Balances the IsLoaded = false set in treeView1_BeforeSelect.
				IsLoaded = true;
				return;
			}
			// In property mode, the tag set in the constructor names the node's page group.
			PropertyPageFlags ppf = (PropertyPageFlags)e.Node.Tag;
			//
			// how many to show?
			//
			int showCount = 1;
			switch (ppf)
			{
				case PropertyPageFlags.GallerySimple:
					if (bIncludeProperty(PropertyPageFlags.GallerySimple) &&
						bIncludeProperty(PropertyPageFlags.GalleryComplex))
					{
						showCount = 2;
					}
					break;

				// Example: AxisX with AxisXScale included gives 2. Grid lines count only when
				// nothing else does, so a grid-only mask still gets one slot.
				case PropertyPageFlags.AxisX:
					showCount = 0;
					if (bIncludeProperty(PropertyPageFlags.AxisX))
						showCount++;
					if (bIncludeProperty(PropertyPageFlags.AxisXScale))
						showCount++;
					if (bIncludeProperty(PropertyPageFlags.AxisXAnno))
						showCount++;
					if (bIncludeProperty(PropertyPageFlags.AxisXGridLines) && showCount == 0)
						showCount++;
					break;
				// Y and Y2 start from the default 1, which stands for the axis page, and drop it
				// when that flag is absent; for example, AxisY with AxisYAnno gives 2.
				case PropertyPageFlags.AxisY:
					//axis
					if (bIncludeProperty(PropertyPageFlags.AxisY) == false)
						showCount--;
					//scale
					if (bIncludeProperty(PropertyPageFlags.AxisYScale))
						showCount++;
					//annotate
					if (bIncludeProperty(PropertyPageFlags.AxisYAnno))
						showCount++;
					//grid (show only if no other option)
					if (bIncludeProperty(PropertyPageFlags.AxisYGridLines) && showCount == 0)
						showCount++;
					break;
				case PropertyPageFlags.AxisY2:
					//axis
					if (bIncludeProperty(PropertyPageFlags.AxisY2) == false)
						showCount--;
					//scale
					if (bIncludeProperty(PropertyPageFlags.AxisY2Scale))
						showCount++;
					//annotate
					if (bIncludeProperty(PropertyPageFlags.AxisY2Anno))
						showCount++;
					//grid (show only if no other option)
					if (bIncludeProperty(PropertyPageFlags.AxisY2GridLines) && showCount == 0)
						showCount++;
					break;
			}
			// Preview takes the extra last slot. Example: AxisX, AxisXScale and Preview give three
			// slots: axis, scale and preview.
			if (bIncludeProperty(PropertyPageFlags.Preview))
				showCount++;
			tp = new System.Windows.Forms.TabPage[showCount];
			if (bIncludeProperty(PropertyPageFlags.Preview))
				tp[showCount - 1] = _page_preview;
			int index = 0;

			// Fills the slots in the same order they were counted.
			switch (ppf)
			{
				case PropertyPageFlags.GallerySimple:
					if (bIncludeProperty(PropertyPageFlags.GallerySimple))
						tp[index++] = _page_gallery;
					if (bIncludeProperty(PropertyPageFlags.GalleryComplex))
						tp[index++] = this.tpComplexType;
					break;

				case PropertyPageFlags.Group0Data:
					// Setting CurrentGroup also points the binding editor at that group before the
					// series list is rebuilt.
					CurrentGroup = _c.ChartGroups[0];
					tp[0] = _page_data;
					UpdateSeriesList();
					// A series requested through PendingSeriesIndex is selected once and then
					// cleared.
					if (_pendingSeriesIndex != -1)
					{
						_lbDataSeries.SelectedIndex = _pendingSeriesIndex;
						_pendingSeriesIndex = -1;
					}
					break;
				case PropertyPageFlags.Group1Data:
					CurrentGroup = _c.ChartGroups[1];
					tp[0] = _page_data;
					UpdateSeriesList();
					if (_pendingSeriesIndex != -1)
					{
						_lbDataSeries.SelectedIndex = _pendingSeriesIndex;
						_pendingSeriesIndex = -1;
					}
					break;
				case PropertyPageFlags.Group0DataBinding:
					CurrentGroup = _c.ChartGroups[0];
					UpdateDataSourceSelection();
					tp[0] = _page_data_binding;
					break;
				case PropertyPageFlags.Group1DataBinding:
					CurrentGroup = _c.ChartGroups[1];
					UpdateDataSourceSelection();
					tp[0] = _page_data_binding;
					break;
				case PropertyPageFlags.Group0DataTable:
					// The editor's group index is set before the chart is assigned to it.
					_chartDataEditor.CurrentGroupIndex = 0;
					tp[0] = _page_datable;
					_chartDataEditor.Chart = _c;
					break;
				case PropertyPageFlags.Group1DataTable:
					_chartDataEditor.CurrentGroupIndex = 1;
					tp[0] = _page_datable;
					_chartDataEditor.Chart = _c;
					break;
				case PropertyPageFlags.AxisX:
					if (bIncludeProperty(PropertyPageFlags.AxisX))
						tp[index++] = _tpAxis;
					if (bIncludeProperty(PropertyPageFlags.AxisXScale))
						tp[index++] = _page_scale;
					if (bIncludeProperty(PropertyPageFlags.AxisXAnno))
						tp[index++] = _page_annotation;
					// Grid-only axis masks fall back to the axis page for their one counted slot.
					if (index == 0 && tp.Length > 0)
						tp[index++] = _tpAxis;
					_tpAxis.Text = Localizer.GetString("Axis") + " X";
					// Setting CurrentAxis loads that axis into the axis, scale and annotation
					// controls.
					CurrentAxis = _c.ChartArea.AxisX;
					break;
				case PropertyPageFlags.AxisY:
					if (bIncludeProperty(PropertyPageFlags.AxisY))
						tp[index++] = _tpAxis;
					if (bIncludeProperty(PropertyPageFlags.AxisYScale))
						tp[index++] = _page_scale;
					if (bIncludeProperty(PropertyPageFlags.AxisYAnno))
						tp[index++] = _page_annotation;
					if (index == 0 && tp.Length > 0)
						tp[index++] = _tpAxis;
					_tpAxis.Text = Localizer.GetString("Axis") + " Y";
					CurrentAxis = _c.ChartArea.AxisY;
					break;
				case PropertyPageFlags.AxisY2:
					if (bIncludeProperty(PropertyPageFlags.AxisY2))
						tp[index++] = _tpAxis;
					if (bIncludeProperty(PropertyPageFlags.AxisY2Scale))
						tp[index++] = _page_scale;
					if (bIncludeProperty(PropertyPageFlags.AxisY2Anno))
						tp[index++] = _page_annotation;
					if (index == 0 && tp.Length > 0)
						tp[index++] = _tpAxis;
					_tpAxis.Text = Localizer.GetString("Axis") + " Y2";
					CurrentAxis = _c.ChartArea.AxisY2;
					break;
				case PropertyPageFlags.AxisXGridLines:
					_tpGridLines.Text = String.Format(Localizer.GetString("Gridlines - [Axis {0}]"), "X");
					CurrentAxis = _c.ChartArea.AxisX;
					// Loads the chosen axis's major and minor grid settings into the grid page.
					axApply(true);
					tp[0] = _tpGridLines;
					break;
				case PropertyPageFlags.AxisYGridLines:
					_tpGridLines.Text = String.Format(Localizer.GetString("Gridlines - [Axis {0}]"), "Y");
					CurrentAxis = _c.ChartArea.AxisY;
					axApply(true);
					tp[0] = _tpGridLines;
					break;
				case PropertyPageFlags.AxisY2GridLines:
					_tpGridLines.Text = String.Format(Localizer.GetString("Gridlines - [Axis {0}]"), "Y2");
					CurrentAxis = _c.ChartArea.AxisY2;
					axApply(true);
					tp[0] = _tpGridLines;
					break;
				case PropertyPageFlags.Appearance:
					// The CurrentStyle setter loads the style into the appearance controls and
					// shows only the controls that apply to that element.
					CurrentStyle = _c.Style;
					_page_style.Text = Localizer.GetString("Appearance");
					tp[0] = _page_style;
					break;
				case PropertyPageFlags.AppearanceHeader:
					CurrentStyle = _c.Header.Style;
					_page_style.Text = Localizer.GetString("Appearance [Header]");
					tp[0] = _page_style;
					break;
				case PropertyPageFlags.AppearanceFooter:
					CurrentStyle = _c.Footer.Style;
					_page_style.Text = Localizer.GetString("Appearance [Footer]");
					tp[0] = _page_style;
					break;
				case PropertyPageFlags.AppearanceLegend:
					CurrentStyle = _c.Legend.Style;
					_page_style.Text = Localizer.GetString("Appearance [Legend]");
					tp[0] = _page_style;
					break;
				case PropertyPageFlags.AppearanceChartArea:
					CurrentStyle = _c.ChartArea.Style;
					_page_style.Text = Localizer.GetString("Appearance [ChartArea]");
					tp[0] = _page_style;
					break;
				case PropertyPageFlags.AppearancePlotArea:
					_page_style2.Text = Localizer.GetString("Appearance [PlotArea]");
					// Loads the plot-area fill and, for 3D charts, the view angles. The small
					// preview is hidden when the 3D picture box already shows the chart.
					UpdatePlotArea(true);
					tp[0] = _page_style2;
					pbSmallPreview.Visible = _pbView3D.Visible == false;
					break;
			}
			if (tp != null && tp.Length > 0)
			{
				// Pages are replaced only when the set starts with a different page or more than
				// four pages are showing. Moving between two nodes that share their first page,
				// such as two Appearance entries, therefore keeps the tabs and the selected tab.
				if (tp[0] != _page_wizard.TabPages[0] || _page_wizard.TabPages.Count > 4)
				{
					_page_wizard.Enabled = false;
					_page_wizard.SelectedTab = null;
					_page_wizard.TabPages.Clear();
					_page_wizard.TabPages.AddRange(tp);
					_page_wizard.Enabled = true;
					// Called directly because the handler returned early while the control was
					// disabled.
					_page_wizard_SelectedIndexChanged(this, System.EventArgs.Empty);
				}
			}
			IsLoaded = true;
		}

		/// <summary>
		/// Refreshes the page that just became visible and shows the Preview-only check boxes. It
		/// returns while no tab is selected or while pages are being swapped.
		/// </summary>
		private void _page_wizard_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_page_wizard.SelectedTab == null || _page_wizard.Enabled == false) return;

			_cbHideText.Visible = false;
			_cbGrayscale.Visible = false;

			if (_page_wizard.SelectedTab == _page_datable)
			{
				_chartDataEditor.Rebuild();
			}
			else if (_page_wizard.SelectedTab == _page_data_binding)
			{
				UpdateDataSourceSelection();
			}
			else if (_page_wizard.SelectedTab == _page_gallery)
			{
				WizardProps2.FindInGallery(_c, _lb_ChartTypes, _lb_SubTypes);
			}
			else if (_page_wizard.SelectedTab == this.tpComplexType)
			{
				_pbComplexTypes.Image = _image_a;
				UpdateComplexTypes();
			}
			else if (_page_wizard.SelectedTab == _page_preview)
			{
				_cbHideText.Visible = true;
				_cbGrayscale.Visible = true;
				// Entering Preview commits the current set's edits in the wizard, or in property
				// mode when there are unapplied changes.
				if (_wizardMode || _btnNext.Enabled)
				{
					ApplyCurrentPage();
				}
				UpdatePreview();
			}
			// The small preview is hidden on pages that already show the chart large: complex
			// types, Preview, and the plot-area page when its 3D view is visible.
			if (_page_wizard.SelectedTab != _page_style2)
			{
				if (_page_wizard.SelectedTab == this.tpComplexType ||
					_page_wizard.SelectedTab == _page_preview)
				{
					pbSmallPreview.Visible = false;
				}
				else
				{
					pbSmallPreview.Visible = true;
				}
			}
			else
			{
				pbSmallPreview.Visible = _pbView3D.Visible == false;
			}
		}

		/// <summary>
		/// Copy the edited chart back to the original chart
		/// </summary>
		private void ApplyChanges()
		{
			// Commits the open page into _c first.
			ApplyCurrentPage();

			bool changed = false;
			// The original's background image is remembered and restored at the end if the copy
			// replaced it.
			System.Drawing.Image bkimg = _cOriginal.BackgroundImage;

			((C1.Win.C1ChartBase.baseChart)_cOriginal).IncrementUpdateDepth();

			// Images are taken before the copy and set back afterwards, so the original keeps its
			// images after LoadChartFromString.
			System.Drawing.Image[] images = ChartHelpers.GetChartImages(_cOriginal);

			// The data source is copied first. For a web chart, the selected _rgov entry is also
			// written to the web chart's DataSource property.
			if (_cOriginal.DataSource != _c.DataSource)
			{
				changed = true;
				_cOriginal.DataSource = _c.DataSource;

				if (_cOriginal.m_webChart != null && _cboxDataSource.SelectedIndex != -1)
				{
					WebDataSource = _rgov[_cboxDataSource.SelectedIndex];
				}
			}
			string ret = _c.SaveChartToString();
			// The layout is copied only when the hash codes of the two serialized strings differ,
			// and the new string becomes the baseline for the next Apply.
			if (_savedChart.GetHashCode() != ret.GetHashCode())
			{
				changed = true;
				_cOriginal.LoadChartFromString(ret);
				_savedChart = ret;
			}

			if (_cOriginal.UseAntiAliasedText != _c.UseAntiAliasedText)
			{
				changed = true;
				_cOriginal.UseAntiAliasedText = _c.UseAntiAliasedText;
			}

			if (_cOriginal.UseAntiAliasedGraphics != _c.UseAntiAliasedGraphics)
			{
				changed = true;
				_cOriginal.UseAntiAliasedGraphics = _c.UseAntiAliasedGraphics;
			}

			// An enabled tooltip is switched off and on again after the update.
			if (_cOriginal.ToolTip.Enabled)
			{
				_cOriginal.ToolTip.Enabled = false;
				_cOriginal.ToolTip.Enabled = true;
			}

			ChartHelpers.SetChartImages(_cOriginal, images);

			// changed tells the original whether anything was applied within the update block.
			_cOriginal.DecrementUpdateDepth(changed);
			if (_cOriginal.BackgroundImage != bkimg)
			{
				_cOriginal.BackgroundImage = bkimg;
			}
		}

		#region public interface code
		/// <summary>
		/// OK or Finish applies the edits, then closes with OK.
		/// </summary>
		private void btn_ok_Click(object sender, System.EventArgs e)
		{
			ApplyChanges();
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Cancel only closes. The working copy is discarded and the original keeps its state,
		/// apart from anything already applied with Apply.
		/// </summary>
		private void btn_cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Commits the outgoing page before the selection moves, and marks the form busy until
		/// AfterSelect.
		/// </summary>
		private void treeView1_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			IsLoaded = false;
			if (_page_wizard.TabPages.Count > 0)
			{
				ApplyCurrentPage();
			}
		}

		/// <summary>
		/// Makes the tree end 4 pixels above the small preview whenever the preview rolls up or
		/// down.
		/// </summary>
		private void pbSmall_Resize(object sender, System.EventArgs e)
		{
			wTV.Size = new System.Drawing.Size(wTV.Size.Width, pbSmallPreview.Location.Y - wTV.Location.Y - 4);
			EnsureSelectedVisible();
		}
		#endregion public interface code

		#region activation

		internal bool SuppressActivation
		{
			get { return _suppressActivation; }
			set { _suppressActivation = value; }
		}

		/// <summary>
		/// While suppression is on, a message numbered ImageResources with a zero WParam is
		/// answered with 1 and not passed to the base window procedure.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if (_suppressActivation && m.Msg == ImageResources && m.WParam == IntPtr.Zero)
			{
				m.Result = (IntPtr)1;
				return;
			}
			base.WndProc(ref m);
		}

		#endregion activation

		#region system colors
		/// <summary>
		/// Re-renders so the preview picks up the new system colors.
		/// </summary>
		void _SystemColorsChanged(object sender, System.EventArgs e)
		{
			this.UpdatePreview();
		}
		#endregion system colors

		#region image lists
		/// <summary>
		/// Loads every gallery and tree image list from the chart image resources. Lists without a
		/// designer-set size are set to 64 by 64 first.
		/// </summary>
		void setupImages()
		{
			ChartHelpers.FillImageList(this.ilTree, ChartImageResources.TreeImages);
			ChartHelpers.FillImageList(ilChartTypes, ChartImageResources.ChartTypeImages);
			ChartHelpers.FillImageList(ilXY, ChartImageResources.XYImages);
			ChartHelpers.FillImageList(ilBar, ChartImageResources.BarImages);
			ChartHelpers.FillImageList(ilArea, ChartImageResources.AreaImages);
			ChartHelpers.FillImageList(ilStock, ChartImageResources.StockImages);
			ChartHelpers.FillImageList(ilLine, ChartImageResources.LineImages);
			ChartHelpers.FillImageList(ilPie, ChartImageResources.PieImages);
			ChartHelpers.FillImageList(ilPolar, ChartImageResources.PolarImages);
			this.ilGantt.ImageSize = new System.Drawing.Size(64, 64);
			ChartHelpers.FillImageList(this.ilGantt, ChartImageResources.GanttImages);
			this.ilColumn.ImageSize = new System.Drawing.Size(64, 64);
			ChartHelpers.FillImageList(this.ilColumn, ChartImageResources.ColumnImages);
			this.ilStep.ImageSize = new System.Drawing.Size(64, 64);
			ChartHelpers.FillImageList(this.ilStep, ChartImageResources.StepImages);
			this.ilDoughnut.ImageSize = new System.Drawing.Size(64, 64);
			ChartHelpers.FillImageList(this.ilDoughnut, ChartImageResources.DoughnutImages);
			this.ilCylindric.ImageSize = new System.Drawing.Size(64, 64);
			ChartHelpers.FillImageList(this.ilCylindric, ChartImageResources.CylinderImages);
			this.ilCone.ImageSize = new System.Drawing.Size(64, 64);
			ChartHelpers.FillImageList(this.ilCone, ChartImageResources.ConeImages);
			this.ilPyramid.ImageSize = new System.Drawing.Size(64, 64);
			ChartHelpers.FillImageList(this.ilPyramid, ChartImageResources.PyramidImages);
		}
		#endregion image lists

		private void _cbHideText_CheckChanged(object sender, System.EventArgs e)
		{
			UpdatePreview();
		}

		void _cbGrayscale_CheckChanged(object sender, System.EventArgs e)
		{
			UpdatePreview();
		}

		/// <summary>
		/// A preview box resize triggers a re-render at the new size.
		/// </summary>
		void _pb_preview_Resize(object sender, System.EventArgs e)
		{
			UpdatePreview();
		}

		/// <summary>
		/// When Preview as Grayscale is checked, draws the preview image again through a color
		/// matrix on top of the normal paint. Each output channel is 0.3 R + 0.59 G + 0.11 B, so
		/// pure red 255 becomes about 77.
		/// </summary>
		private void _picBoxPreview_PaintGrayscale(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (this._cbGrayscale.Checked)
			{
				if (_imageAttrGrayscale == null)
				{
					_imageAttrGrayscale = new System.Drawing.Imaging.ImageAttributes();
					float[][] float_matrix = new float[][]
						{
							new float[] {0.3f, 0.3f, 0.3f, 0, 0},
							new float[] {0.59f, 0.59f, 0.59f, 0, 0},
							new float[] {0.11f, 0.11f, 0.11f, 0, 0},
							new float[] {0, 0, 0, 1, 0, 0},
							new float[] {0, 0, 0, 0, 1, 0},
							new float[] {0, 0, 0, 0, 0, 1}
						};

					System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix(float_matrix);
					_imageAttrGrayscale.SetColorMatrix(cm);
				}
				//draw the image
				System.Windows.Forms.PictureBox picbox = sender as System.Windows.Forms.PictureBox;
				if (picbox != null)
				{
					// Stretches the whole image into the client rectangle, matching the box's
					// StretchImage mode.
					e.Graphics.DrawImage(picbox.Image, picbox.ClientRectangle, 0, 0, picbox.Image.Width, picbox.Image.Height, System.Drawing.GraphicsUnit.Pixel, _imageAttrGrayscale);
				}
			}
		}

		#region panel & tool strip stuff

		/// <summary>
		/// Draws a one-pixel ControlDark line across the top of each hooked page.
		/// </summary>
		private void _page_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.TabPage _TabPage = sender as System.Windows.Forms.TabPage;
			if (_TabPage != null)
			{
				e.Graphics.FillRectangle(System.Drawing.SystemBrushes.ControlDark,
					0, 1, _TabPage.Width, 1);
			}
		}

		/// <summary>
		/// Used for the wizard tree only. A selected leaf passes the selection up to its step node.
		/// Otherwise the selected step and its caption get ControlText and every other step is
		/// greyed.
		/// </summary>
		void AdjustTreeView()
		{
			if (wTV.SelectedNode != null && wTV.SelectedNode.Nodes.Count == 0)
			{
				wTV.SelectedNode = wTV.SelectedNode.Parent;
				return;
			}

			wTV.BeginUpdate();
			foreach (System.Windows.Forms.TreeNode nodeL0 in wTV.Nodes)
			{
				System.Drawing.Color toggleColor = nodeL0.IsSelected ? System.Drawing.SystemColors.ControlText : System.Drawing.SystemColors.ControlDark;

				foreach (System.Windows.Forms.TreeNode nodeL1 in nodeL0.Nodes)
				{
					nodeL1.ForeColor = toggleColor;
				}
				nodeL0.ForeColor = toggleColor;
			}
			wTV.EndUpdate();
		}

		/// <summary>
		/// Replaces the property tree with three step nodes, each holding one caption child in a
		/// regular font under a bold parent 1.2 times the normal size. The tree is disabled, so
		/// steps change only through Next and Back.
		/// </summary>
		void SetupWizardTree()
		{
			wTV.Size = new System.Drawing.Size(this.wTV.Size.Width, 176);
			wTV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			wTV.BackColor = this.BackColor;
			wTV.ForeColor = System.Drawing.SystemColors.ControlDark;
			wTV.ShowLines = false;
			wTV.HideSelection = true;
			wTV.Scrollable = false;

			wTV.Font = new System.Drawing.Font(wTV.Font.FontFamily, 1.2f * wTV.Font.Size, System.Drawing.FontStyle.Bold, wTV.Font.Unit);
			System.Drawing.Font font = new System.Drawing.Font(wTV.Font.FontFamily, wTV.Font.Size, System.Drawing.FontStyle.Regular, wTV.Font.Unit);

			wTV.Nodes.Clear();
			wTV.ImageList = null;
			System.Windows.Forms.TreeNode nodeL0 = new System.Windows.Forms.TreeNode(Localizer.GetString("Step 1"));
			System.Windows.Forms.TreeNode nodeL1 = new System.Windows.Forms.TreeNode(Localizer.GetString("Choose chart type"));
			nodeL1.NodeFont = font;
			nodeL0.Nodes.Add(nodeL1);
			wTV.Nodes.Add(nodeL0);
			System.Windows.Forms.TreeNode nodeL2 = new System.Windows.Forms.TreeNode(Localizer.GetString("Step 2"));
			System.Windows.Forms.TreeNode nodeL3 = new System.Windows.Forms.TreeNode(Localizer.GetString("Setup chart"));
			nodeL3.NodeFont = font;
			nodeL2.Nodes.Add(nodeL3);
			wTV.Nodes.Add(nodeL2);

			System.Windows.Forms.TreeNode nodeL4 = new System.Windows.Forms.TreeNode(Localizer.GetString("Step 3"));
			System.Windows.Forms.TreeNode nodeL5 = new System.Windows.Forms.TreeNode(Localizer.GetString("Edit chart data"));
			nodeL5.NodeFont = font;
			nodeL4.Nodes.Add(nodeL5);
			wTV.Nodes.Add(nodeL4);

			wTV.Enabled = false;
		}

		/// <summary>
		/// Reflows the bottom buttons as OK, Cancel, Apply with 12-pixel gaps. With a 75-pixel OK
		/// at x=344, OK moves to 245, Cancel to 332 and Apply to 419.
		/// </summary>
		void SetupApplyButton()
		{
			int spacing = 12;

			this._btn_ok.Location = new System.Drawing.Point(this._btn_ok.Location.X - this._btn_ok.Size.Width - 2 * spacing,
				_btn_ok.Location.Y);
			this._btn_cancel.Location = new System.Drawing.Point(_btn_ok.Right + spacing,
				_btn_cancel.Location.Y);

			// make the 'Next' button work as 'Apply'
			this._btnNext.Location = new System.Drawing.Point(_btn_cancel.Right + spacing,
				this._btnNext.Location.Y);
			this._btnNext.Visible = true;
			this._btnNext.Text = Localizer.GetString("Apply");
			this._btnNext.Enabled = false;
			// Apply becomes enabled on any change to the working copy once the form is loaded.
			this._c.ChartChanged += new System.EventHandler(this._c_ChartChanged);
		}

		void _c_ChartChanged(object sender, System.EventArgs e)
		{
			if (IsLoaded && !_wizardMode)
				this._btnNext.Enabled = true;
		}

		/// <summary>
		/// Back starts disabled on step 1, and OK is relabelled Finish.
		/// </summary>
		void SetupWizard()
		{
			_updateDataBinding = true;
			SetupWizardTree();
			this._btnBack.Visible = true;
			this._btnBack.Enabled = false;
			this._btnNext.Visible = true;

			this._page_wizard.Appearance = System.Windows.Forms.TabAppearance.Normal;
			this._page_wizard.HotTrack = false;
			this.Text = Localizer.GetString("Chart Wizard");
			this._btn_ok.Text = Localizer.GetString("Finish");

			this.pbSmallPreview.Visible = true;
		}

		/// <summary>
		/// When setup is true, reads the working copy into the Chart elements page; when false,
		/// writes the page back and re-renders. Pie charts hide the axis controls.
		/// </summary>
		void UpdateChartElements(bool setup)
		{
			if (setup)
			{
				bool hasAxes = !(_c.ChartGroups[0].ChartType == Chart2DTypeEnum.Pie);
				_tbWizAxisX.Visible = hasAxes;
				_cbWizAxisX.Visible = hasAxes;
				_tbWizAxisY.Visible = hasAxes;
				_cbWizAxisY.Visible = hasAxes;

				_tbWizAxisX.Text = _c.ChartArea.AxisX.Text;
				_cbWizAxisX.Checked = _c.ChartArea.AxisX.Visible;
				_tbWizAxisY.Text = _c.ChartArea.AxisY.Text;
				_cbWizAxisY.Checked = _c.ChartArea.AxisY.Visible;

				_tbWizHeader.Text = _c.Header.Text;
				// A header counts as shown only when it is visible and has text. An empty, hidden
				// header gets placeholder text in the box.
				_cbWizHeader.Checked = _c.Header.Visible && _c.Header.Text.Length > 0;
				if (_cbWizHeader.Checked == false && _c.Header.Text.Length == 0)
					_tbWizHeader.Text = "Header text";

				_tbWizFooter.Text = _c.Footer.Text;
				_cbWizFooter.Checked = _c.Footer.Visible && _c.Footer.Text.Length > 0;
				if (_cbWizFooter.Checked == false && _c.Footer.Text.Length == 0)
					_tbWizFooter.Text = "Footer text";

				_tbWizLegend.Text = _c.Legend.Text;
				_cbWizLegend.Checked = _c.Legend.Visible;
				// The binding check box is defaulted from the chart only on the first visit.
				if (_updateDataBinding)
				{	// default
					_updateDataBinding = false;
					_cbWizDB.Checked = _c.DataSource != null || _c.DataSource as string == string.Empty;
				}
			}
			else
			{
				_c.ChartArea.AxisX.Text = _tbWizAxisX.Text;
				_c.ChartArea.AxisX.Visible = _cbWizAxisX.Checked;
				_c.ChartArea.AxisY.Text = _tbWizAxisY.Text;
				_c.ChartArea.AxisY.Visible = _cbWizAxisY.Checked;
				_c.Header.Text = _tbWizHeader.Text;
				// Visibility also requires text, so clearing the box hides the header or footer.
				_c.Header.Visible = _cbWizHeader.Checked && _tbWizHeader.Text.Length > 0;
				_c.Footer.Text = _tbWizFooter.Text;
				_c.Footer.Visible = _cbWizFooter.Checked && _tbWizFooter.Text.Length > 0;
				_c.Legend.Text = _tbWizLegend.Text;
				_c.Legend.Visible = _cbWizLegend.Checked;
				// Checking binding restores the original chart's data source; unchecking it
				// detaches _c from any source.
				if (_cbWizDB.Checked)
					_c.DataSource = _cOriginal.DataSource;
				else
					_c.DataSource = null;
				UpdatePreview();
			}
		}

		/// <summary>
		/// In the wizard, moves to the next step and disables Next on the last one. In property
		/// mode, acts as Apply and disables itself until the next change.
		/// </summary>
		void btnNext_Click(object sender, System.EventArgs e)
		{
			if (_wizardMode)
			{
				if (wTV.SelectedNode.NextNode != null)
				{
					wTV.SelectedNode = wTV.SelectedNode.NextNode;
					this._btnNext.Enabled = wTV.SelectedNode.NextNode != null;
					this._btnBack.Enabled = true;
				}
			}
			else
			{
				ApplyChanges();
				this._btnNext.Enabled = false;
			}
		}

		/// <summary>
		/// Moves to the previous step, disables Back on the first one and re-enables Next.
		/// </summary>
		void btnBack_Click(object sender, System.EventArgs e)
		{
			if (wTV.SelectedNode.PrevNode != null)
			{
				wTV.SelectedNode = wTV.SelectedNode.PrevNode;
				this._btnBack.Enabled = wTV.SelectedNode.PrevNode != null;
				this._btnNext.Enabled = true;
			}
		}
		#endregion panel & tool strip stuff

		#region axis
		/// <summary>
		/// Two-way sync between _axis and the axis, scale and annotation controls. Returns at once
		/// when there is no axis or a sync is already running.
		/// </summary>
		void axPropApply(bool setup)
		{
			if (_updatingAxis || _axis == null)
				return;
			_updatingAxis = true;

			// The format and method combos are filled once with the enum names, so SelectedItem
			// can be set and parsed by name.
			if (_cboxAxFmt.Items.Count == 0)
				_cboxAxFmt.Items.AddRange(System.Enum.GetNames(typeof(FormatEnum)));
			if (_cboxAxMethod.Items.Count == 0)
				_cboxAxMethod.Items.AddRange(System.Enum.GetNames(typeof(AnnotationMethodEnum)));

			if (setup)
			{
				_tb_AxMax.Text = _axis.Max.ToString();
				_cb_AxMaxAuto.Checked = _axis.AutoMax;
				_tb_AxMin.Text = _axis.Min.ToString();
				_cb_AxMinAuto.Checked = _axis.AutoMin;
				_tb_AxMajor.Text = _axis.UnitMajor.ToString();
				_cb_AxMajorAuto.Checked = _axis.AutoMajor;
				_tb_AxMinor.Text = _axis.UnitMinor.ToString();
				_cb_AxMinorAuto.Checked = _axis.AutoMinor;
				_tb_AxOrigin.Text = _axis.Origin.ToString();
				_cb_AxOriginAuto.Checked = _axis.AutoOrigin;
				_cb_AxVisible.Checked = _axis.Visible;
				_cb_LogAxis.Checked = _axis.IsLogarithmic;
				_cb_AxReversed.Checked = _axis.Reversed;
				_cb_AxOnTop.Checked = _axis.OnTop;
				_cb_AxCompass.CompassPosition = _axis.Compass;
				_cb_AxFill.SelectedColor = _axis.ForeColor;
				_tb_AxTitle.Text = _axis.Text;
				_btn_AxFont.SelectedFont = _axis.Font;
				_cboxAxFmt.SelectedItem = _axis.AnnoFormat.ToString();
				_cboxAxMethod.SelectedItem = _axis.AnnoMethod.ToString();
				_tb_AxFMT.Text = _axis.AnnoFormatString;
				_udAxAnnoRot.Value = _axis.AnnotationRotation;
			}
			else
			{
				// The auto flags are written and the chart re-rendered first, so automatic limits
				// are recomputed before being read back.
				_axis.Compass = _cb_AxCompass.CompassPosition;
				_axis.AutoMax = _cb_AxMaxAuto.Checked;
				_axis.AutoMin = _cb_AxMinAuto.Checked;
				_axis.AutoMajor = _cb_AxMajorAuto.Checked;
				_axis.AutoMinor = _cb_AxMinorAuto.Checked;
				_axis.AutoOrigin = _cb_AxOriginAuto.Checked;
				_axis.Visible = _cb_AxVisible.Checked;
				_axis.IsLogarithmic = _cb_LogAxis.Checked;
				_axis.Reversed = _cb_AxReversed.Checked;
				_axis.OnTop = _cb_AxOnTop.Checked;
				UpdatePreview();
				// For each limit, auto shows the computed value; otherwise the box text is parsed,
				// which throws on text that is not a number. Example: with AutoMax off and the
				// text 120, Max becomes 120.
				if (_axis.AutoMax)
					_tb_AxMax.Text = _axis.Max.ToString();
				else
					_axis.Max = double.Parse(_tb_AxMax.Text);
				if (_axis.AutoMin)
					_tb_AxMin.Text = _axis.Min.ToString();
				else
					_axis.Min = double.Parse(_tb_AxMin.Text);
				if (_axis.AutoMajor)
					_tb_AxMajor.Text = _axis.UnitMajor.ToString();
				else
					_axis.UnitMajor = double.Parse(_tb_AxMajor.Text);
				if (_axis.AutoMinor)
					_tb_AxMinor.Text = _axis.UnitMinor.ToString();
				else
					_axis.UnitMinor = double.Parse(_tb_AxMinor.Text);
				if (_axis.AutoOrigin)
					_tb_AxOrigin.Text = _axis.Origin.ToString();
				else
					_axis.Origin = double.Parse(_tb_AxOrigin.Text);

				_axis.ForeColor = _cb_AxFill.SelectedColor;
				_axis.Text = _tb_AxTitle.Text;
				_axis.AnnoFormat = (FormatEnum)System.Enum.Parse(typeof(FormatEnum), this._cboxAxFmt.SelectedItem as string);
				_axis.AnnoMethod = (AnnotationMethodEnum)System.Enum.Parse(typeof(AnnotationMethodEnum), this._cboxAxMethod.SelectedItem as string);
				_axis.AnnoFormatString = _tb_AxFMT.Text;
				_axis.AnnotationRotation = (int)_udAxAnnoRot.Value;
				_axis.Font = _btn_AxFont.SelectedFont;
			}
			_updatingAxis = false;
		}

		/// <summary>
		/// Syncs one grid with its visible box, auto box, spacing box and line swatch. With auto
		/// spacing, the spacing box shows the axis unit passed in instead of the grid's own
		/// spacing.
		/// </summary>
		void UpdateGrid(bool setup, ChartGridStyle grid, System.Windows.Forms.CheckBox visible,
			System.Windows.Forms.CheckBox autoSpace, System.Windows.Forms.TextBox spacing, double unit, LinePatternSwatch line)
		{
			if (setup)
			{
				if (grid.AutoSpace)
					spacing.Text = unit.ToString();
				else
					spacing.Text = grid.Spacing.ToString();
				visible.Checked = grid.Visible;
				autoSpace.Checked = grid.AutoSpace;
				line.LineColor = grid.Color;
				line.LineWidth = grid.Thickness;
				line.LinePattern = grid.Pattern;
				return;
			}
			grid.Visible = visible.Checked;
			grid.AutoSpace = autoSpace.Checked;
			if (grid.AutoSpace)
				spacing.Text = unit.ToString();
			else
				grid.Spacing = double.Parse(spacing.Text);
			grid.Color = line.LineColor;
			grid.Thickness = line.LineWidth;
			grid.Pattern = line.LinePattern;
		}

		/// <summary>
		/// Applies the major grid with the axis's major unit, then the minor grid with its minor
		/// unit.
		/// </summary>
		void axApply(bool setup)
		{
			if (_updatingGrid || CurrentAxis == null)
				return;
			_updatingGrid = true;
			UpdateGrid(setup, CurrentAxis.GridMajor, _cbAxXMajorGridVisible, _cbAxXMajorGridSpacingAuto,
				_tbAxXMajorGridSpacing, CurrentAxis.UnitMajor, _btnAxXMajorLine);
			UpdateGrid(setup, CurrentAxis.GridMinor, _cbAxXMinorGridVisible, _cbAxXMinorGridSpacingAuto,
				_tbAxXMinorGridSpacing, CurrentAxis.UnitMinor, _btnAxXMinorLine);
			_updatingGrid = false;
		}

		/// <summary>
		/// The setter always reloads the axis controls, even when the axis is the same.
		/// </summary>
		Axis CurrentAxis
		{
			get { return _axis; }
			set
			{
				if (_axis != value)
					_axis = value;
				axPropApply(true);
			}
		}

		/// <summary>
		/// Maps each numeric box to its auto check box; any other box gets null.
		/// </summary>
		System.Windows.Forms.CheckBox GetAutoCheckBox(System.Windows.Forms.TextBox textbox)
		{
			System.Windows.Forms.CheckBox checkbox = null;
			if (textbox != null)
			{
				if (textbox == _tb_AxMin)
					checkbox = _cb_AxMinAuto;
				else if (textbox == _tb_AxMax)
					checkbox = _cb_AxMaxAuto;
				else if (textbox == _tb_AxMajor)
					checkbox = _cb_AxMajorAuto;
				else if (textbox == _tb_AxMinor)
					checkbox = _cb_AxMinorAuto;
				else if (textbox == _tb_AxOrigin)
					checkbox = _cb_AxOriginAuto;
				else if (textbox == _tbAxXMajorGridSpacing)
					checkbox = _cbAxXMajorGridSpacingAuto;
				else if (textbox == _tbAxXMinorGridSpacing)
					checkbox = _cbAxXMinorGridSpacingAuto;
			}
			return checkbox;
		}

		/// <summary>
		/// TextChanged is watched only while a box has focus, so text written by setup passes never
		/// clears an auto flag.
		/// </summary>
		private void _tb_AxisOx_Enter(object sender, System.EventArgs e)
		{
			(sender as System.Windows.Forms.TextBox).TextChanged += new System.EventHandler(this._tb_AxisOx_TextChanged);
		}

		private void _tb_AxisOx_Leave(object sender, System.EventArgs e)
		{
			(sender as System.Windows.Forms.TextBox).TextChanged -= new System.EventHandler(this._tb_AxisOx_TextChanged);
		}

		/// <summary>
		/// Typing into a box whose value is automatic unchecks auto. The temporary Tag makes the
		/// check-box handlers return, so nothing is applied until validation.
		/// </summary>
		private void _tb_AxisOx_TextChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.TextBox _textbox = sender as System.Windows.Forms.TextBox;
			System.Windows.Forms.CheckBox _checkbox = this.GetAutoCheckBox(_textbox);
			if (_checkbox != null && _checkbox.Checked)
			{
				object _origTag = _checkbox.Tag;

				_checkbox.Tag = "textchanging";
				_checkbox.Checked = false;

				_checkbox.Tag = _origTag;
			}
		}

		/// <summary>
		/// Skips the change made while typing; see _tb_AxisOx_TextChanged.
		/// </summary>
		void _cb_AxisScale(object sender, System.EventArgs e)
		{
			System.Windows.Forms.CheckBox _checkbox = sender as System.Windows.Forms.CheckBox;
			if (_checkbox != null && _checkbox.Tag is string &&
				((string)_checkbox.Tag) == "textchanging")
				return;
			axPropApply(false);
		}

		/// <summary>
		/// Accepts a number only if it keeps the axis ordered: a minimum below Max, a maximum above
		/// Min, and an origin between Min and Max. Example: with Min 0 and Max 100, typing 150 as
		/// Min fails. On failure the box goes back to auto and is reapplied, and focus is never
		/// held. A valid edit turns auto off.
		/// </summary>
		private void _tb_AxMax_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			System.Windows.Forms.TextBox _textbox = sender as System.Windows.Forms.TextBox;

			if (_textbox != null)
			{
				System.Windows.Forms.CheckBox _checkbox = this.GetAutoCheckBox(_textbox);
				try
				{
					double _value = double.Parse(_textbox.Text);
					if ((_textbox == this._tb_AxMin && _value >= CurrentAxis.Max) ||
						(_textbox == this._tb_AxMax && _value <= CurrentAxis.Min) ||
						(_textbox == this._tb_AxOrigin && _value < CurrentAxis.Min) ||
						(_textbox == this._tb_AxOrigin && _value > CurrentAxis.Max))
					{
						throw new Exception();
					}
				}
				catch
				{
					if (_checkbox != null)
					{
						_checkbox.Checked = true;
						this.axPropApply(false);
					}
					return;
				}
				if (_textbox.Modified && _checkbox != null)
				{
					_checkbox.Checked = false;
				}
			}
		}

		/// <summary>
		/// Applies the axis once the value has passed validation.
		/// </summary>
		private void _tb_AxisOx_Validated(object sender, System.EventArgs e)
		{
			this.axPropApply(false);
		}

		/// <summary>
		/// Grid spacing edits apply the grids and re-render, except for the change made while
		/// typing.
		/// </summary>
		void _cbAxisGridMajorOx_CheckedChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.CheckBox _checkbox = sender as System.Windows.Forms.CheckBox;
			if (_checkbox != null && _checkbox.Tag is string &&
				((string)_checkbox.Tag) == "textchanging")
				return;
			axApply(false);
			UpdatePreview();
		}
		#endregion axis

		#region annotation tab
		/// <summary>
		/// The Values annotation method shows the format combo and format string. Any other method
		/// hides them and shows the Labels editor button.
		/// </summary>
		void _cboxAxMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_cboxAxMethod.SelectedItem.ToString() == AnnotationMethodEnum.Values.ToString())
			{
				_btn_AxLabels.Visible = false;
				_cboxAxFmt.Visible = true;
				_tb_AxFMT.Visible = true;
				lblAxFmt.Visible = true;
				lblAxFmtStr.Visible = true;
			}
			else
			{
				_btn_AxLabels.Visible = true;
				_cboxAxFmt.Visible = false;
				_tb_AxFMT.Visible = false;
				lblAxFmt.Visible = false;
				lblAxFmtStr.Visible = false;
			}

			axPropApply(false);
			UpdatePreview();
		}

		/// <summary>
		/// Opens the UITypeEditor registered for the axis ValueLabels collection, with a
		/// DropDownEditorContext for this form as both context and provider, then re-renders.
		/// </summary>
		private void _btn_AxLabels_Click(object sender, System.EventArgs e)
		{
			if (CurrentAxis == null) return;

			System.Drawing.Design.UITypeEditor _editor = (System.Drawing.Design.UITypeEditor)System.ComponentModel.TypeDescriptor.GetEditor(CurrentAxis.ValueLabels, typeof(System.Drawing.Design.UITypeEditor));
			DropDownEditorContext _provider = new DropDownEditorContext(this);
			_editor.EditValue(_provider, _provider, CurrentAxis.ValueLabels);
			UpdatePreview();
		}

		/// <summary>
		/// During a setup pass, axPropApply returns early and _updatingAxis is still set, so no
		/// re-render happens.
		/// </summary>
		void _tb_Axo_Changed(object sender, System.EventArgs e)
		{
			axPropApply(false);
			if (_updatingAxis != true) UpdatePreview();
		}

		/// <summary>
		/// Same pattern for the grid page.
		/// </summary>
		void _GridLineChange(object sender, System.EventArgs e)
		{
			axApply(false);
			if (_updatingGrid != true) UpdatePreview();
		}
		#endregion annotation tab

		#region _gStyle

		/// <summary>
		/// Setting a style loads it into the appearance controls.
		/// </summary>
		Style CurrentStyle
		{
			get { return _style; }
			set
			{
				_style = value;
				aStylePropUpdate(true);
			}
		}

		/// <summary>
		/// Two-way sync between _style and the appearance page. The element that owns the style
		/// decides the controls: header, footer and legend get visible, text and compass; the
		/// legend also gets orientation. The chart style and the chart area share one check box,
		/// labelled Antialiasing or Inverted.
		/// </summary>
		void aStylePropUpdate(bool setup)
		{
			if (_style == null || _updatingStyle)
				return;
			_updatingStyle = true;
			Title calloutRect = null;
			Legend calloutCircle = null;
			bool setText = CurrentStyle == _c.Style;
			bool setAntiAlias = CurrentStyle == _c.Legend.Style;
			bool isRotate = CurrentStyle == _c.ChartArea.Style;
			this._cbAntialias.Visible = setText | isRotate;
			this.lblStyleOrientation.Visible = setAntiAlias;
			this._cboxStyleOrientation.Visible = setAntiAlias;

			if (CurrentStyle == _c.Header.Style)
			{
				calloutRect = _c.Header;
			}
			else if (CurrentStyle == _c.Footer.Style)
			{
				calloutRect = _c.Footer;
			}
			else if (setAntiAlias)
			{
				calloutCircle = _c.Legend;
				if (this._cboxStyleOrientation.Items.Count == 0)
					_cboxStyleOrientation.Items.AddRange(System.Enum.GetNames(typeof(C1.Win.C1ChartBase.LegendLayout)));
			}
			else if (setText)
			{
				// The chart counts as antialiased if either its text or its graphics is.
				_cbAntialias.Checked = _c.UseAntiAliasedText || _c.UseAntiAliasedGraphics;
				_cbAntialias.Text = Localizer.GetString("Antialiasing");
			}
			else if (isRotate)
			{
				_cbAntialias.Text = Localizer.GetString("Inverted");
				_cbAntialias.Checked = _c.ChartArea.Inverted;
			}
			bool hasContent = calloutRect != null || calloutCircle != null;
			_chkbox_StyleVisible.Visible = hasContent;
			_tb_StyleText.Visible = hasContent;
			_cb_StyleCompass.Visible = hasContent;
			lblStyleText.Visible = hasContent;

			if (setup == true)
			{
				_cb_StyleFC.SelectedColor = _style.ForeColor;
				_cb_StyleFill.ChartStyle = _style;
				_cb_StyleBorder.Style = _style;
				_btn_StyleFont.SelectedFont = _style.Font;
				if (calloutRect != null)
				{
					_chkbox_StyleVisible.Checked = calloutRect.Visible;
					_tb_StyleText.Text = calloutRect.Text;
					_cb_StyleCompass.CompassPosition = calloutRect.Compass;
				}
				else if (calloutCircle != null)
				{
					_chkbox_StyleVisible.Checked = calloutCircle.Visible;
					_tb_StyleText.Text = calloutCircle.Text;
					_cb_StyleCompass.CompassPosition = calloutCircle.Compass;
					_cboxStyleOrientation.SelectedItem = calloutCircle.Orientation.ToString();
				}
			}
			else
			{
				// Color and font are assigned only when they differ from the style's current
				// value.
				if (_style.ForeColor != _cb_StyleFC.SelectedColor)
				{
					_style.ForeColor = _cb_StyleFC.SelectedColor;
				}
				_cb_StyleFill.ApplyToStyle(_style);
				_cb_StyleBorder.ApplyTo(_style);

				if (_style.Font != _btn_StyleFont.SelectedFont)
				{
					_style.Font = _btn_StyleFont.SelectedFont;
				}
				if (calloutRect != null)
				{
					calloutRect.Visible = _chkbox_StyleVisible.Checked;
					calloutRect.Text = _tb_StyleText.Text;
					calloutRect.Compass = _cb_StyleCompass.CompassPosition;
				}
				else if (calloutCircle != null)
				{
					calloutCircle.Visible = _chkbox_StyleVisible.Checked;
					calloutCircle.Text = _tb_StyleText.Text;
					calloutCircle.Compass = _cb_StyleCompass.CompassPosition;
					if (_cboxStyleOrientation.SelectedItem != null)
					{
						calloutCircle.Orientation = (C1.Win.C1ChartBase.LegendLayout)System.Enum.Parse(
							typeof(C1.Win.C1ChartBase.LegendLayout), _cboxStyleOrientation.SelectedItem as string);
					}
				}
			}
			_updatingStyle = false;
		}

		void _ConvStyleChange(object sender, System.EventArgs e)
		{
			aStylePropUpdate(false);
			if (_updatingStyle != true)
				UpdatePreview();
		}

		/// <summary>
		/// Antialiasing sets both the text and graphics flags; Inverted also re-renders.
		/// </summary>
		void cbAA_CheckedChanged(object sender, System.EventArgs e)
		{
			// the check box is "Antialiasing" for the chart and "Inverted" for the chart area
			if (CurrentStyle == _c.Style)
			{
				_c.UseAntiAliasedText = _cbAntialias.Checked;
				_c.UseAntiAliasedGraphics = _cbAntialias.Checked;
			}
			else if (CurrentStyle == _c.ChartArea.Style)
			{
				_c.ChartArea.Inverted = _cbAntialias.Checked;
				UpdatePreview();
			}
		}

		/// <summary>
		/// Acts only while the Chart elements page is showing, so the setup pass in
		/// treeView1_AfterSelect does not write back.
		/// </summary>
		void _ChartElementsChange(object sender, System.EventArgs e)
		{
			if (_page_wizard.SelectedTab == tpWiz2)
			{
				UpdateChartElements(false);
			}
		}
		#endregion _gStyle

		#region data series
		/// <summary>
		/// Falls back to group 0 until a data node is chosen. The setter also points the binding
		/// editor at the group.
		/// </summary>
		ChartGroup CurrentGroup
		{
			get
			{
				if (_chart_group == null)
					return _c.ChartGroups[0];
				return _chart_group;
			}
			set
			{
				_chart_group = value;
				_bindingEditor.Group = _chart_group;
			}
		}

		/// <summary>
		/// Group1 counts as shown when its data node is in the tree. Showing inserts the Group1
		/// data node at index 2 and the Y2 node at 5 when their flags allow, and renames Data to
		/// Data [Group0]. Hiding removes both nodes and restores the name.
		/// </summary>
		bool ShowGroup1
		{
			get { return wTV.Nodes.Contains(_node_data_group1); }
			set
			{
				if (value)
				{
					if (!ShowGroup1)
					{
						if (bIncludeProperty(PropertyPageFlags.Group1Data) && !wTV.Nodes.Contains(_node_data_group1))
						{
							wTV.Nodes.Insert(2, _node_data_group1);
							_node_data_group1.Expand();
						}
						if (bIncludeProperty(PropertyPageFlags.AxisY2) && !wTV.Nodes.Contains(_node_y2))
						{
							wTV.Nodes.Insert(5, _node_y2);
							_node_y2.Expand();
						}
					}
					_node_data.Text = Localizer.GetString("Data") + " [Group0]";
				}
				else
				{
					if (wTV.Nodes.Contains(_node_data_group1))
						wTV.Nodes.Remove(_node_data_group1);
					if (wTV.Nodes.Contains(_node_y2))
						wTV.Nodes.Remove(_node_y2);
					_node_data.Text = Localizer.GetString("Data");
				}
				EnsureSelectedVisible();
			}
		}

		/// <summary>
		/// Rebuilds the series list and legend bitmaps for CurrentGroup, keeps the selection in
		/// range, shows the swatches that fit the chart type and re-renders.
		/// </summary>
		void UpdateSeriesList()
		{
			_updatingSeries = true;
			// The binding editor is shown only when _c has a data source.
			_bindingEditor.Visible = _c.DataSource != null && _c.DataSource as string != string.Empty;
			if (_bindingEditor.Chart == null)
				_bindingEditor.Chart = _c;
			_bindingEditor.Group = CurrentGroup;
			_cb_ColorGen.SelectedColorGeneration = _c.ColorGeneration;
			_cb_Stacked.Checked = CurrentGroup.Stacked;
			int selected = _lbDataSeries.SelectedIndex;
			_lbDataSeries.BeginUpdate();
			ilSeries.Images.Clear();
			_lbDataSeries.Items.Clear();
			for (int i = 0; i < CurrentGroup.ChartData.SeriesList.Count; i++)
			{
				ChartDataSeries series = CurrentGroup.ChartData[i];
				_lbDataSeries.Items.Add(series);
				System.Drawing.Bitmap bmp = ChartHelpers.CreateLegendBitmap(ilSeries.ImageSize, series, CurrentGroup,
					_c.ChartArea.PlotArea.ForeColor, _c.ChartArea.PlotArea.BackColor);
				ilSeries.Images.Add(bmp);
			}
			// Keeps the old selection in range: 3 with two series becomes 1, and -1 becomes 0.
			if (selected < 0)
				selected = 0;
			else if (selected >= _lbDataSeries.Items.Count)
				selected = _lbDataSeries.Items.Count - 1;

			if (CurrentGroup.ChartData.SeriesList.Count > 0)
			{
				// Filled types show a fill swatch, but the stock types (HiLo, Candle,
				// HiLoOpenClose) show the line swatch instead. Other types get line, symbol and
				// smoothing controls.
				if (ChartHelpers.HasFilledArea(CurrentGroup))
				{
					_cb_Symbol.Visible = false;
					_cb_LineSmoothed.Visible = false;
					if (CurrentGroup.ChartType == Chart2DTypeEnum.HiLo || CurrentGroup.ChartType == Chart2DTypeEnum.Candle ||
						CurrentGroup.ChartType == Chart2DTypeEnum.HiLoOpenClose)
					{
						_cbLine.Visible = true;
						_cbSerColor.Visible = false;
					}
					else
					{
						_cbLine.Visible = false;
						_cbSerColor.Visible = true;
						_cbSerColor.Location = _cbLine.Location;
					}
				}
				else
				{
					_cb_Symbol.Visible = true;
					_cb_LineSmoothed.Visible = true;
					_cbLine.Visible = true;
					_cbSerColor.Visible = false;
				}
				_tb_SerLabel.Visible = true;
				_lblSerText.Visible = true;
				_bt_RemoveSeries.Enabled = true;
			}
			else
			{
				_cb_Symbol.Visible = false;
				_cb_LineSmoothed.Visible = false;
				_cbLine.Visible = false;
				_cbSerColor.Visible = false;
				_tb_SerLabel.Visible = false;
				_lblSerText.Visible = false;
				_bt_RemoveSeries.Enabled = false;
				// An empty Group1 keeps its tree nodes only while the group is visible.
				if (CurrentGroup.Equals(_c.ChartGroups[1]))
					ShowGroup1 = CurrentGroup.Visible;
			}
			_lbDataSeries.EndUpdate();
			// With no series, no selection is set.
			if (selected < _lbDataSeries.Items.Count)
				_lbDataSeries.SelectedIndex = selected;
			UpdatePreview();
			_updatingSeries = false;
			// Called after the flag clears, so the designer sees the final selection.
			UpdateDesignerSelection();
		}

		/// <summary>
		/// Tells the designer which series of which group, by drawing order, is selected. This
		/// happens only when a designer UI exists and the list is not being rebuilt.
		/// </summary>
		void UpdateDesignerSelection()
		{
			if (_lbDataSeries.SelectedIndex >= 0 && !_updatingSeries && _chartDesigner != null &&
				_chartDesigner.DesignerUIObject != null)
			{
				_chartDesigner.UpdateDesignerUI(CurrentGroup.DrawingOrder, _lbDataSeries.SelectedIndex);
			}
		}

		/// <summary>
		/// Loads the selected series into the line, fill and symbol swatches, the label box and the
		/// smoothing box. A series with no points is flagged, and the series is handed to the
		/// binding editor.
		/// </summary>
		void _lbDataSeries_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_lbDataSeries.SelectedIndex >= 0)
			{
				_bt_RemoveSeries.Enabled = true;
				ChartDataSeries series = CurrentGroup.ChartData[_lbDataSeries.SelectedIndex];
				_cbLine.LineColor = series.LineStyle.Color;
				_cbSerColor.FillSettings = series.FillStyle;
				_cbSerColor.Color1 = series.FillStyle.Color1;
				_cbSerColor.Color2 = series.FillStyle.Color2;
				// Gradient fills keep their hatch setting, hatch fills clear the gradient, and
				// other fills clear both.
				switch (series.FillStyle.FillType)
				{
					case FillTypeEnum.Gradient:
						_cbSerColor.GradientStyle = series.FillStyle.GradientStyle;
						break;
					case FillTypeEnum.Hatch:
						_cbSerColor.GradientStyle = GradientStyleEnum.None;
						_cbSerColor.HatchStyle = series.FillStyle.HatchStyle;
						break;
					default:
						_cbSerColor.GradientStyle = GradientStyleEnum.None;
						_cbSerColor.HatchStyle = HatchStyleEnum.None;
						break;
				}
				_cbSerColor.Invalidate();
				_cbLine.LinePattern = series.LineStyle.Pattern;
				_cbLine.LineWidth = series.LineStyle.Thickness;
				_cb_Symbol.LineColor = series.SymbolStyle.Color;
				_cb_Symbol.SymbolSize = series.SymbolStyle.Size;
				_cb_Symbol.SymbolShape = series.SymbolStyle.Shape;
				_cb_Symbol.OutlineColor = series.SymbolStyle.OutlineColor;
				_cb_Symbol.OutlineWidth = series.SymbolStyle.OutlineWidth;
				_tb_SerLabel.Text = series.Label;
				_cb_LineSmoothed.Checked = series.FitType == FitTypeEnum.Spline;
				SetError(_lblSerText, series.PointData.Length == 0);
				_bindingEditor.Series = series;
			}
			UpdateDesignerSelection();
		}

		/// <summary>
		/// The label has text only after a subtype was chosen; clicking it offers to reload sample
		/// data.
		/// </summary>
		void lblTypeInfo_Click(object sender, System.EventArgs e)
		{
			if (lblTypeInfo.Text.Length > 0)
				ResetSampleData();
		}

		internal static bool ConfirmDataLoss()
		{
			return System.Windows.Forms.MessageBox.Show(Localizer.GetString("Current data will be lost. Continue?"),
				Localizer.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.YesNo,
				System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes;
		}

		/// <summary>
		/// After confirmation, clears the current group's series, reloads sample data, notifies and
		/// re-renders.
		/// </summary>
		void ResetSampleData()
		{
			if (ConfirmDataLoss())
			{
				ChartData data = CurrentGroup.ChartData;
				data.SampleDataLoaded = false;
				data.SeriesList.Clear();
				data.LoadSampleData();
				data.NotifyChanges();
				UpdatePreview();
			}
		}

		/// <summary>
		/// Each swatch handler writes into the selected series and rebuilds the list, which
		/// refreshes the legend bitmaps and the preview.
		/// </summary>
		void _cbLine_Click(object sender, System.EventArgs e)
		{
			if (_lbDataSeries.SelectedIndex >= 0)
			{
				ChartDataSeries series = CurrentGroup.ChartData[_lbDataSeries.SelectedIndex];
				series.LineStyle.Color = _cbLine.PrimaryColor;
				series.LineStyle.Pattern = _cbLine.LinePattern;
				series.LineStyle.Thickness = _cbLine.LineWidth;
				UpdateSeriesList();
			}
		}

		void _cb_Symbol_Click(object sender, System.EventArgs e)
		{
			if (_lbDataSeries.SelectedIndex >= 0)
			{
				ChartDataSeries series = CurrentGroup.ChartData[_lbDataSeries.SelectedIndex];
				series.SymbolStyle.Color = _cb_Symbol.LineColor;
				series.SymbolStyle.Size = _cb_Symbol.SymbolSize;
				series.SymbolStyle.Shape = _cb_Symbol.SymbolShape;
				series.SymbolStyle.OutlineColor = _cb_Symbol.OutlineColor;
				series.SymbolStyle.OutlineWidth = _cb_Symbol.OutlineWidth;
				UpdateSeriesList();
			}
		}

		void _cb_ColorGen_Click(object sender, System.EventArgs e)
		{
			_c.ColorGeneration = _cb_ColorGen.SelectedColorGeneration;
			UpdateSeriesList();
		}

		/// <summary>
		/// A new series takes the last series's line pattern, and has no symbol when the last one
		/// was a line without symbols. The new series is selected after the rebuild.
		/// </summary>
		void _bt_AddSeries_Click(object sender, System.EventArgs e)
		{
			ChartDataSeries last = null;
			int count = CurrentGroup.ChartData.SeriesList.Count;
			if (count > 0)
				last = CurrentGroup.ChartData.SeriesList[count - 1];
			ChartDataSeries series = CurrentGroup.ChartData.SeriesList.AddNewSeries();
			if (last != null)
			{
				if (last.SymbolStyle.Shape == SymbolShapeEnum.None && last.LineStyle.Pattern != LinePatternEnum.None)
					series.SymbolStyle.Shape = SymbolShapeEnum.None;
				series.LineStyle.Pattern = last.LineStyle.Pattern;
			}
			UpdateSeriesList();
			_lbDataSeries.SelectedItem = series;
		}

		void _bt_RemoveSeries_Click(object sender, System.EventArgs e)
		{
			if (_lbDataSeries.SelectedIndex >= 0)
			{
				ChartDataSeries series = CurrentGroup.ChartData[_lbDataSeries.SelectedIndex];
				CurrentGroup.ChartData.SeriesList.Remove(series);
				UpdateSeriesList();
			}
		}

		void _tb_SerLabel_TextChanged(object sender, System.EventArgs e)
		{
			if (_lbDataSeries.SelectedIndex >= 0)
				CurrentGroup.ChartData[_lbDataSeries.SelectedIndex].Label = _tb_SerLabel.Text;
		}

		/// <summary>
		/// Only switches between Line and Spline fits; other fit types are left alone.
		/// </summary>
		void _cb_LineSmoothed_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_lbDataSeries.SelectedIndex >= 0)
			{
				ChartDataSeries series = CurrentGroup.ChartData[_lbDataSeries.SelectedIndex];
				if (_cb_LineSmoothed.Checked)
				{
					if (series.FitType == FitTypeEnum.Line)
						series.FitType = FitTypeEnum.Spline;
				}
				else if (series.FitType == FitTypeEnum.Spline)
				{
					series.FitType = FitTypeEnum.Line;
				}
				UpdatePreview();
			}
		}

		/// <summary>
		/// Gradient wins over hatch, and solid is used when neither is set.
		/// </summary>
		void _cbSerColor_Click(object sender, System.EventArgs e)
		{
			if (_lbDataSeries.SelectedIndex >= 0)
			{
				ChartDataSeries series = CurrentGroup.ChartData[_lbDataSeries.SelectedIndex];
				series.FillStyle.Color1 = _cbSerColor.Color1;
				series.FillStyle.Color2 = _cbSerColor.Color2;
				if (_cbSerColor.GradientStyle != GradientStyleEnum.None)
				{
					series.FillStyle.FillType = FillTypeEnum.Gradient;
					series.FillStyle.GradientStyle = _cbSerColor.GradientStyle;
				}
				else if (_cbSerColor.HatchStyle != HatchStyleEnum.None)
				{
					series.FillStyle.FillType = FillTypeEnum.Hatch;
					series.FillStyle.HatchStyle = _cbSerColor.HatchStyle;
				}
				else
				{
					series.FillStyle.FillType = FillTypeEnum.SolidColor;
				}
				UpdateSeriesList();
			}
		}

		void _cb_Stacked_CheckedChanged(object sender, System.EventArgs e)
		{
			CurrentGroup.Stacked = _cb_Stacked.Checked;
			UpdatePreview();
		}

		/// <summary>
		/// Wizard only: each cell move commits the table and re-renders, except on a row whose
		/// cells are all DBNull, such as a new row. The flag blocks re-entry from the commit.
		/// </summary>
		void _chartDataEditor_CurrentCellChanged(object sender, System.EventArgs e)
		{
			if (_wizardMode && !_updatingTable)
			{
				int row = _chartDataEditor.Grid.CurrentRowIndex;
				if (row >= 0)
				{
					bool isEmpty = true;
					for (int col = 0; col < _chartDataEditor.SourceTable.Columns.Count; col++)
					{
						if (!(_chartDataEditor.Grid[row, col] is System.DBNull))
						{
							isEmpty = false;
							break;
						}
					}
					if (isEmpty)
						return;
					_updatingTable = true;
					_chartDataEditor.CommitChanges();
					UpdatePreview();
					_updatingTable = false;
				}
			}
		}
		#endregion data series

		#region data binding
		/// <summary>
		/// Selects the combo entry for the current source and flags a missing source. A web chart
		/// keeps an existing selection and otherwise looks up its DataSource value. Other charts
		/// look up _c.DataSource, and -1 (not in _rgov) clears the selection. The flag stops the
		/// combo handler from calling back in.
		/// </summary>
		void UpdateDataSourceSelection()
		{
			if (_updatingBinding)
				return;
			_updatingBinding = true;
			if (_cOriginal.m_webChart != null)
			{
				if (_cboxDataSource.SelectedIndex == -1)
					_cboxDataSource.SelectedIndex = Array.IndexOf<object>(_rgov, WebDataSource);
			}
			else
			{
				_cboxDataSource.SelectedIndex = Array.IndexOf<object>(_rgov, _c.DataSource);
			}
			SetError(_cboxDataSource, _c.DataSource == null);
			_updatingBinding = false;
		}

		/// <summary>
		/// Finds a component by name in the designer's IContainer service, then in the site's own
		/// container, accepting only enumerable or list-source components. Returns null when there
		/// is no site, no container or no matching component.
		/// </summary>
		private static object FindDataSource(System.ComponentModel.IComponent component, string name)
		{
			object result = null;
			System.ComponentModel.ISite site = component.Site;
			if (site == null)
				return result;
			System.ComponentModel.IContainer container = (System.ComponentModel.IContainer)site.GetService(typeof(System.ComponentModel.IContainer));
			if (container == null)
				return result;
			System.ComponentModel.IComponent found = container.Components[name];
			if (!(found is System.Collections.IEnumerable) && !(found is System.ComponentModel.IListSource))
			{
				container = site.Container;
				if (container == null)
					return result;
				found = container.Components[name];
				if (!(found is System.Collections.IEnumerable) && !(found is System.ComponentModel.IListSource))
					return result;
			}
			return found;
		}

		void _cboxDataSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo index addresses _rgov directly because FillDataSources added one item per
			// entry, in order. For a web chart the name is resolved to the design-time component;
			// otherwise the object itself becomes the source.
			object ds = _rgov[_cboxDataSource.SelectedIndex];
			if (_cOriginal.m_webChart != null)
			{
				if (ds != null)
					_c.DataSource = FindDataSource((System.ComponentModel.IComponent)_cOriginal.m_webChart, ds.ToString());
				else
					_c.DataSource = null;
			}
			else
			{
				_c.DataSource = ds;
			}
			_bindingEditor.Chart = _c;
			if (_wizardMode)
				UpdateSeriesList();
			UpdateDataSourceSelection();
		}

		void _cb_DBAxisTitles_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Copies each series's Y field name into its label when checked; unchecking leaves the
		/// labels as they are.
		/// </summary>
		void _cb_DBSeriesLabels_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_cb_DBSeriesLabels.Checked)
			{
				foreach (ChartDataSeries series in CurrentGroup.ChartData.SeriesList)
				{
					if (series.Y.DataField.Length > 0)
						series.Label = series.Y.DataField;
				}
			}
		}

		void _bindingEditor_BindingChanged(object sender, System.EventArgs e)
		{
			UpdatePreview();
		}

		/// <summary>
		/// Adds one combo item per _rgov entry, in order. An object with a DataSet property whose
		/// value has a Name shows as DataSetName.Name (for example ds1.Orders); otherwise it shows
		/// its Name or ToString. A null entry shows the localized None.
		/// </summary>
		private void FillDataSources()
		{
			_cboxDataSource.Items.Clear();

			foreach (object o in _rgov)
			{
				if (o != null)
				{
					string ds = "";
					string dsName;
					System.ComponentModel.PropertyDescriptorCollection pdescs = System.ComponentModel.TypeDescriptor.GetProperties(o);
					try
					{
						object dataSetProp = pdescs["DataSet"].GetValue(o);
						//do the dataset name
						ds = System.ComponentModel.TypeDescriptor.GetProperties(dataSetProp)["Name"].GetValue(dataSetProp).ToString() + ".";
					}
					catch
					{
					}

					try
					{
						dsName = pdescs["Name"].GetValue(o).ToString();
					}
					catch
					{
						dsName = o.ToString();
					}
					_cboxDataSource.Items.Add(ds + dsName);
				}
				else
				{
					_cboxDataSource.Items.Add(_none);
				}
			}
		}

		/// <summary>
		/// DataSource descriptor of the web chart, looked up once and cached; null for other
		/// charts.
		/// </summary>
		System.ComponentModel.PropertyDescriptor DataSourceProperty
		{
			get
			{
				if (_cOriginal.m_webChart != null)
				{
					if (_dataSourceProperty == null)
					{
						System.ComponentModel.PropertyDescriptorCollection props = System.ComponentModel.TypeDescriptor.GetProperties(_cOriginal.m_webChart);
						_dataSourceProperty = props["DataSource"];
					}
					return _dataSourceProperty;
				}
				return null;
			}
		}

		/// <summary>
		/// An empty string from the web chart counts as no source.
		/// </summary>
		object WebDataSource
		{
			get
			{
				if (_cOriginal.m_webChart != null)
				{
					object value = DataSourceProperty.GetValue(_cOriginal.m_webChart);
					if (value is string && ((string)value).Length == 0)
						return null;
					return value;
				}
				return null;
			}
			set
			{
				if (_cOriginal.m_webChart != null)
					DataSourceProperty.SetValue(_cOriginal.m_webChart, value);
			}
		}
		#endregion data binding

		#region plot area
		/// <summary>
		/// Two-way sync between the plot area and the PlotArea page. The 3D controls show only for
		/// a 3D group with depth above zero and non-zero elevation and rotation.
		/// </summary>
		void UpdatePlotArea(bool setup)
		{
			if (_updatingPlotArea)
				return;
			_updatingPlotArea = true;
			View3D view3D = _c.ChartArea.PlotArea.View3D;

			bool show3d = ChartHelpers.Is3DChart(_c.ChartGroups[0]) || (ShowGroup1 && ChartHelpers.Is3DChart(_c.ChartGroups[1]));
			if (show3d)
				show3d = view3D.Depth > 0 && view3D.Elevation != 0 && view3D.Rotation != 0;

			if (setup)
			{
				_cbPABoxed.Checked = _c.ChartArea.PlotArea.Boxed;

				_btnPAFill.Color1 = _c.ChartArea.PlotArea.BackColor;
				_btnPAFill.Color2 = _c.ChartArea.PlotArea.BackColor2;
				_btnPAFill.HatchStyle = _c.ChartArea.PlotArea.HatchStyle;
				_btnPAFill.GradientStyle = _c.ChartArea.PlotArea.GradientStyle;
				_btnPAFill.Opaque = _c.ChartArea.PlotArea.Opaque;

				if (show3d)
				{
					_pnl3DView.Visible = true;
					_pbView3D.Visible = true;
					UpdatePreview();
					// Pie charts allow elevation 5 to 85 and no rotation; other charts allow -45
					// to 45 with rotation.
					if (_c.ChartGroups[0].ChartType == Chart2DTypeEnum.Pie)
					{
						_udElev.Minimum = new decimal(5);
						_udElev.Maximum = new decimal(85);
						_udRotation.Enabled = false;
					}
					else
					{
						_udElev.Minimum = new decimal(-45);
						_udElev.Maximum = new decimal(45);
						_udRotation.Enabled = true;
					}

					_udDepth.Value = view3D.Depth;
					// Stored angles are clamped into the spinner range: an elevation of 60 on a
					// bar chart shows as 45.
					_udElev.Value = ChartHelpers.Clamp(view3D.Elevation, (int)_udElev.Minimum, (int)_udElev.Maximum);
					_udRotation.Value = ChartHelpers.Clamp(view3D.Rotation, (int)_udRotation.Minimum, (int)_udRotation.Maximum);
				}
				else
				{
					_pnl3DView.Visible = false;
					_pbView3D.Visible = false;
				}
			}
			else
			{
				_c.ChartArea.PlotArea.Boxed = _cbPABoxed.Checked;

				_c.ChartArea.PlotArea.BackColor = _btnPAFill.Color1;
				_c.ChartArea.PlotArea.BackColor2 = _btnPAFill.Color2;
				_c.ChartArea.PlotArea.HatchStyle = _btnPAFill.HatchStyle;
				_c.ChartArea.PlotArea.GradientStyle = _btnPAFill.GradientStyle;
				_c.ChartArea.PlotArea.Opaque = _btnPAFill.Opaque;

				// View angles are written back only while the 3D picture is showing.
				if (_pbView3D.Visible)
				{
					view3D.Depth = (int)_udDepth.Value;
					view3D.Elevation = (int)_udElev.Value;
					view3D.Rotation = (int)_udRotation.Value;
				}
				UpdatePreview();
			}
			_updatingPlotArea = false;
		}

		void _View3D_ValueChanged(object sender, System.EventArgs e)
		{
			UpdatePlotArea(false);
		}

		/// <summary>
		/// Resets depth to 20, elevation to 45 and rotation to 45, then reloads the page. The
		/// spinner events fired during the reload are ignored by the guard.
		/// </summary>
		void _btn3DViewDef_Click(object sender, System.EventArgs e)
		{
			View3D view3D = _c.ChartArea.PlotArea.View3D;
			view3D.Depth = 20;
			view3D.Elevation = 45;
			view3D.Rotation = 45;
			UpdatePlotArea(true);
		}

		void _PlotAreaChange(object sender, System.EventArgs e)
		{
			UpdatePlotArea(false);
		}
		#endregion plot area

		#region gallery
		/// <summary>
		/// Owner-draws a chart type: the name is centered beside the icon and the icon background
		/// is cleared. The selected icon is drawn in color with white keyed out, and the others in
		/// grayscale.
		/// </summary>
		void _lb_ChartTypes_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if (_lb_ChartTypes.ItemImages == null || e.Index < 0 || e.Index >= _lb_ChartTypes.ItemImages.Images.Count)
				return;

			System.Drawing.Image img = ilChartTypes.Images[e.Index];
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(e.ForeColor);
			e.DrawBackground();
			System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
			sf.LineAlignment = System.Drawing.StringAlignment.Center;
			e.Graphics.DrawString(_lb_ChartTypes.Items[e.Index].ToString(), e.Font, brush,
				e.Bounds.X + img.Width + 8, e.Bounds.Y + e.Bounds.Height / 2, sf);
			System.Drawing.Rectangle rc = new System.Drawing.Rectangle(e.Bounds.X + 4, e.Bounds.Y + 4, img.Width, img.Height);
			brush.Color = _lb_ChartTypes.BackColor;
			e.Graphics.FillRectangle(brush, rc);
			if ((e.State & System.Windows.Forms.DrawItemState.Selected) != 0)
			{
				System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
				ia.SetColorKey(System.Drawing.Color.White, System.Drawing.Color.White);
				e.Graphics.DrawImage(img, rc, 0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel, ia);
				ia.Dispose();
			}
			else
			{
				ChartHelpers.DrawGrayscaleImage(e.Graphics, img, e.Bounds.X + 4, e.Bounds.Y + 4);
			}
			brush.Dispose();
		}

		/// <summary>
		/// Same drawing for subtypes, icon only.
		/// </summary>
		void _lb_SubTypes_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if (_lb_SubTypes.ItemImages == null || e.Index < 0 || e.Index >= _lb_SubTypes.ItemImages.Images.Count)
				return;

			System.Drawing.Image img = _lb_SubTypes.ItemImages.Images[e.Index];
			System.Drawing.Rectangle rc = new System.Drawing.Rectangle(e.Bounds.X + 4, e.Bounds.Y + 4, img.Width, img.Height);
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(_lb_ChartTypes.BackColor);
			e.Graphics.FillRectangle(brush, rc);
			if ((e.State & System.Windows.Forms.DrawItemState.Selected) != 0)
			{
				System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
				ia.SetColorKey(System.Drawing.Color.White, System.Drawing.Color.White);
				e.Graphics.DrawImage(img, rc, 0, 0, img.Width, img.Height, System.Drawing.GraphicsUnit.Pixel, ia);
				ia.Dispose();
			}
			else
			{
				ChartHelpers.DrawGrayscaleImage(e.Graphics, img, e.Bounds.X + 4, e.Bounds.Y + 4);
			}
			brush.Dispose();
		}

		/// <summary>
		/// The list order matches the chart type items from InitializeComponent. The subtype images
		/// change only when the type changes, and then the subtype matching the chart is selected.
		/// </summary>
		void _lb_ChartTypes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ImageList[] lists = new System.Windows.Forms.ImageList[]
			{
				ilLine, ilXY, ilStep, ilColumn, ilBar, ilArea, ilPie,
				ilDoughnut, ilStock, ilPolar, ilGantt, ilCylindric, ilCone, ilPyramid
			};
			bool changed = false;
			int index = _lb_ChartTypes.SelectedIndex;
			if (index >= 0 && index < lists.Length && _lb_SubTypes.ItemImages != lists[index])
			{
				_lb_SubTypes.ItemImages = lists[index];
				changed = true;
			}
			lblTypeInfo.Text = "";
			if (changed)
				WizardProps2.FindSubtype(_c, _lb_ChartTypes, _lb_SubTypes);
		}

		/// <summary>
		/// Applies the preset for the selected type and subtype to _c. In property mode, pie charts
		/// remove the axis nodes; other types reinsert X, Y and, when Group1 is shown, Y2 at
		/// indices 2, 3 and 4 as the flags allow.
		/// </summary>
		void _lb_SubTypes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			WizardProps2 props = null;
			if (_lb_ChartTypes.SelectedIndex >= 0)
			{
				int sub = _lb_SubTypes.SelectedIndex;
				if (sub >= 0)
				{
					switch (_lb_ChartTypes.SelectedIndex)
					{
						case 0: props = WizardProps2.propLine[sub]; break;
						case 1: props = WizardProps2.propXY[sub]; break;
						case 2: props = WizardProps2.propStep[sub]; break;
						case 3: props = WizardProps2.propColumn[sub]; break;
						case 4: props = WizardProps2.propBar[sub]; break;
						case 5: props = WizardProps2.propArea[sub]; break;
						case 6: props = WizardProps2.propPie[sub]; break;
						case 7: props = WizardProps2.propDoughnut[sub]; break;
						case 8: props = WizardProps2.propStock[sub]; break;
						case 9: props = WizardProps2.propPolar[sub]; break;
						case 10: props = WizardProps2.propGantt[sub]; break;
						case 11: props = WizardProps2.propCylindric[sub]; break;
						case 12: props = WizardProps2.propCone[sub]; break;
						case 13: props = WizardProps2.propPyramid[sub]; break;
					}
				}
				if (props != null)
				{
					props.ApplyTo(_c);
					if (!_wizardMode)
					{
						if (_c.ChartGroups[0].ChartType == Chart2DTypeEnum.Pie)
						{
							if (wTV.Nodes.Contains(_node_x))
								wTV.Nodes.Remove(_node_x);
							if (wTV.Nodes.Contains(_node_y))
								wTV.Nodes.Remove(_node_y);
							if (wTV.Nodes.Contains(_node_y2))
								wTV.Nodes.Remove(_node_y2);
						}
						else
						{
							if (!wTV.Nodes.Contains(_node_x) && bIncludeProperty(PropertyPageFlags.AxisX))
							{
								wTV.Nodes.Insert(2, _node_x);
								_node_x.ExpandAll();
							}
							if (!wTV.Nodes.Contains(_node_y) && bIncludeProperty(PropertyPageFlags.AxisY))
							{
								wTV.Nodes.Insert(3, _node_y);
								_node_y.ExpandAll();
							}
							if (!wTV.Nodes.Contains(_node_y2) && bIncludeProperty(PropertyPageFlags.AxisY2) && ShowGroup1)
							{
								wTV.Nodes.Insert(4, _node_y2);
								_node_y2.ExpandAll();
							}
						}
						EnsureSelectedVisible();
					}
					UpdatePreview();
					// Shows the preset description with a hint that clicking reloads sample data.
					lblTypeInfo.Text = props.GetInfo() + "\r\n(" + Localizer.GetString("Click here to update sample data") + ")";
				}
			}
			else
			{
				lblTypeInfo.Text = "";
			}
		}

		/// <summary>
		/// Keys 1 to 9 select subtypes 0 to 8 when present; for example, 3 selects the third. The 0
		/// key is swallowed.
		/// </summary>
		void _lb_SubTypes_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '0')
				e.Handled = true;
			if (e.KeyChar >= '1' && e.KeyChar <= '9')
			{
				int index = e.KeyChar - '1';
				if (index < _lb_SubTypes.Items.Count)
				{
					_lb_SubTypes.SelectedIndex = index;
					e.Handled = true;
				}
			}
		}
		#endregion gallery

		#region complex types
		/// <summary>
		/// A visible group without series shows an error on its type combo; Group1 set to None
		/// never does.
		/// </summary>
		void UpdateGroupError(int group)
		{
			bool hasSeries = _c.ChartGroups[group].ChartData.SeriesList.Count > 0;
			bool showError = false;
			if (!hasSeries && _c.ChartGroups[group].Visible)
				showError = true;

			switch (group)
			{
				case 0:
					SetError(_cboxChartType0, showError);
					break;
				case 1:
					if (_cboxChartType1.SelectedIndex != 0)
						SetError(_cboxChartType1, showError);
					else
						SetError(_cboxChartType1, false);
					break;
			}
		}

		/// <summary>
		/// Loads the complex-types page from _c. Group1 shows None when it is hidden, or when it
		/// has no series and the user has not picked a type (Tag null). 3D is shown checked only
		/// when depth is visible.
		/// </summary>
		void UpdateComplexTypes()
		{
			_updatingComplex = true;
			if (_c.Style.Border.BorderStyle == C1.Win.C1ChartBase.BorderStyleEnum.None)
				_pbComplexTypes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			else
				_pbComplexTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;

			_cboxChartType0.Text = _c.ChartGroups[0].ChartType.ToString();
			if (!_c.ChartGroups[1].Visible ||
				(_cboxChartType1.Tag == null && _c.ChartGroups[1].ChartData.SeriesList.Count == 0))
			{
				_cboxChartType1.Tag = null;
				_cboxChartType1.SelectedIndex = 0;
			}
			else
			{
				_cboxChartType1.Tag = true;
				_cboxChartType1.Text = _c.ChartGroups[1].ChartType.ToString();
			}
			SetError(_cboxChartType1, false);
			_cbG0Stacked.Checked = _c.ChartGroups[0].Stacked;
			_cbG1Stacked.Checked = _c.ChartGroups[1].Stacked;
			bool depthVisible = _c.ChartArea.PlotArea.View3D.IsDepthVisible;
			_cbG03D.Checked = _c.ChartGroups[0].Use3D & depthVisible;
			_cbG13D.Checked = _c.ChartGroups[1].Use3D & depthVisible;
			_updatingComplex = false;
			UpdateComplexTypeEnabled();
		}

		/// <summary>
		/// Polar and Radar in group 0 force Group1 to None and lock its combo. Stacked and 3D
		/// follow what each type supports, and Group1's options are disabled while it is None.
		/// </summary>
		void UpdateComplexTypeEnabled()
		{
			bool allowGroup1 = _c.ChartGroups[0].ChartType != Chart2DTypeEnum.Polar &&
				!(_c.ChartGroups[0].ChartType == Chart2DTypeEnum.Radar);
			_cboxChartType1.Enabled = allowGroup1;
			if (!allowGroup1)
				_cboxChartType1.SelectedIndex = 0;

			_cbG0Stacked.Enabled = ChartHelpers.IsAxisChartType(_c.ChartGroups[0].ChartType);
			_cbG03D.Enabled = ChartHelpers.SupportsThreeD(_c.ChartGroups[0].ChartType);
			if (_cboxChartType1.SelectedIndex == 0)
			{
				_cbG1Stacked.Enabled = false;
				_cbG13D.Enabled = false;
				return;
			}
			_cbG1Stacked.Enabled = ChartHelpers.IsAxisChartType(_c.ChartGroups[1].ChartType);
			_cbG13D.Enabled = ChartHelpers.SupportsThreeD(_c.ChartGroups[1].ChartType);
		}

		void _cboxChartType0_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_updatingComplex)
				return;
			// The combo text is parsed as a chart type name.
			_c.ChartGroups[0].ChartType = (Chart2DTypeEnum)System.Enum.Parse(typeof(Chart2DTypeEnum), _cboxChartType0.Text);
			UpdateComplexTypeEnabled();
			UpdatePreview();
		}

		/// <summary>
		/// A type other than None makes Group1 and Y2 visible, records the choice in Tag and shows
		/// the Group1 nodes. None hides both and keeps the nodes only if series remain.
		/// </summary>
		void _cboxChartType1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_updatingComplex)
				return;
			string text = _cboxChartType1.Text;
			if (_cboxChartType1.SelectedIndex != 0)
			{
				_c.ChartGroups[1].Visible = true;
				_c.ChartArea.AxisY2.Visible = true;
				_c.ChartGroups[1].ChartType = (Chart2DTypeEnum)System.Enum.Parse(typeof(Chart2DTypeEnum), text);
				_cboxChartType1.Tag = true;
				ShowGroup1 = true;
				_cbG1Stacked.Enabled = ChartHelpers.IsAxisChartType(_c.ChartGroups[1].ChartType);
				_cbG13D.Enabled = ChartHelpers.SupportsThreeD(_c.ChartGroups[1].ChartType);
			}
			else
			{
				_cboxChartType1.Tag = null;
				ShowGroup1 = _c.ChartGroups[1].ChartData.SeriesList.Count > 0;
				_c.ChartArea.AxisY2.Visible = _c.ChartGroups[1].Visible = false;
				_cbG1Stacked.Enabled = false;
				_cbG13D.Enabled = false;
			}
			UpdateComplexTypeEnabled();
			UpdateGroupError(1);
			UpdatePreview();
		}

		/// <summary>
		/// Writes both groups' stacked and 3D settings together and re-renders.
		/// </summary>
		void _ComplexOptionsChange(object sender, System.EventArgs e)
		{
			if (_updatingComplex)
				return;
			_c.ChartGroups[0].Stacked = _cbG0Stacked.Checked;
			_c.ChartGroups[1].Stacked = _cbG1Stacked.Checked;
			WizardProps2.Set3D(_cbG03D.Checked, _c, 0);
			WizardProps2.Set3D(_cbG13D.Checked, _c, 1);
			UpdatePreview();
		}

		/// <summary>
		/// Shows a localized message on the control; an empty message clears it.
		/// </summary>
		void SetError(System.Windows.Forms.Control control, bool showError)
		{
			string message = "";
			if (showError)
			{
				if (control == _cboxChartType0)
					message = string.Format(Localizer.GetString("Group{0} does not have any data series.\nUse Data page to add new series."), 0);
				else if (control == _cboxChartType1)
					message = string.Format(Localizer.GetString("Group{0} does not have any data series.\nUse Data page to add new series."), 1);
				else if (control == _lblSerText)
					message = Localizer.GetString("This series does not have any data.\nUse data table page to add data.");
				else if (control == _cboxDataSource)
					message = Localizer.GetString("Set data source to enable data binding.");
			}
			_errorProvider.SetError(control, message);
		}
		#endregion complex types

		#region initial page
		public PropertyPageFlags InitialPageFlags
		{
			get { return _initialPageFlags; }
			set { _initialPageFlags = value; }
		}

		/// <summary>
		/// Selects the first node, depth first, whose tag equals InitialPageFlags; with no match
		/// the selection is cleared. All means there is no initial page.
		/// </summary>
		void SelectInitialPage()
		{
			if (_initialPageFlags != PropertyPageFlags.All)
			{
				System.Windows.Forms.TreeNode found = null;
				foreach (System.Windows.Forms.TreeNode node in wTV.Nodes)
				{
					found = FindNode(_initialPageFlags, node);
					if (found != null)
						break;
				}
				wTV.SelectedNode = found;
			}
		}

		/// <summary>
		/// Depth-first search that compares node tags for equality.
		/// </summary>
		System.Windows.Forms.TreeNode FindNode(PropertyPageFlags flags, System.Windows.Forms.TreeNode node)
		{
			if ((PropertyPageFlags)node.Tag == flags)
				return node;
			foreach (System.Windows.Forms.TreeNode child in node.Nodes)
			{
				System.Windows.Forms.TreeNode found = FindNode(flags, child);
				if (found != null)
					return found;
			}
			return null;
		}
		#endregion initial page

		#region rotation up-down
		/// <summary>
		/// Spinner that reduces out-of-range typed values by the remainder on 360 before normal
		/// validation: 450 becomes 90, and -500 becomes -140 because the sign is kept.
		/// </summary>
		private class RotationUpDown : System.Windows.Forms.NumericUpDown
		{
			protected override void ValidateEditText()
			{
				string s = this.Text;
				decimal dd;
				dd = (decimal)0;
				if (decimal.TryParse(s, out dd))
				{
					if (dd > this.Maximum || dd < this.Minimum)
					{
						dd = System.Decimal.Remainder(dd, new decimal(360));
						this.Text = dd.ToString();
					}
				}
				base.ValidateEditText();
			}

			public RotationUpDown()
			{
			}
		}
		#endregion rotation up-down
	}
}

/// <summary>
/// Tags the chart wizard's tab pages: a gallery, b complex type, c preview, d axis, e annotation,
/// f grid lines, g scale, h second wizard page, i data, j data binding, k data table, l style,
/// m second style page.
/// </summary>
internal enum fd
{
	a, b, c, d, e, f, g, h, i, j, k, l, m
}
