/*
 * Runs a dashboard window where a summary type picked in a combo box and options edited in a
 * property grid are passed to a ModuleDashboardInfoBase, which fills the chart and flex grid. The
 * constructor and Form_Load build the controls and bind the summary list. Form_Shown then lets the
 * dashboard info set up the options grid, chart, flex grid and print button, and runs the first
 * GenerateData; only after that do combo changes regenerate. GenerateData records each named
 * option's value and enabled state, and later edits are compared with that record so the generate
 * button blinks while the shown data is out of date.
 */
using System.Linq;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core
{
	public partial class DashboardForm : RSLDCBaseForm
	{
		/// <summary>
		/// True from construction until Form_Shown finishes, so selection changes raised while the
		/// combo box is bound and set up do not regenerate data early.
		/// </summary>
		bool _FormLoading;

		ModuleDashboardInfoBase _DashboardInfo;
		System.Windows.Forms.Timer _ResponsiveUITimer;

		/// <summary>
		/// Value and enabled state of each named option as of the last GenerateData;
		/// OptionsPropertyGrid_Edited compares the grid against these to decide whether the data is
		/// stale.
		/// </summary>
		System.Collections.Generic.Dictionary<string, object> _FilterValues = new System.Collections.Generic.Dictionary<string, object>();
		System.Collections.Generic.Dictionary<string, bool> _FilterEnabled = new System.Collections.Generic.Dictionary<string, bool>();

		public DashboardForm(ModuleDashboardInfoBase dashboardInfo)
		{
			InitializeComponent();

			_FormLoading = true;

			_GenerateButton.Image = Properties.Resources.application_lightning;
			_ApplyLegendButton.Image = Properties.Resources.legend;
			_ExportButton.Image = Properties.Resources.ExportFromDatabase_16x16;
			_PrintButton.Image = Properties.Resources.PrintPreviewHS;

			_OptionsPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

			// Toggles the generate button colour every 500 ms while options differ from the last
			// generated snapshot; OptionsPropertyGrid_Edited starts and stops it.
			_ResponsiveUITimer = new System.Windows.Forms.Timer();
			_ResponsiveUITimer.Interval = 500;
			_ResponsiveUITimer.Tick += GenerateButtonBlink_Tick;
			_ResponsiveUITimer.Enabled = false;

			_OptionsPropertyGrid.PropertyChanged += OptionsPropertyGrid_Edited;
			_OptionsPropertyGrid.PropertyEnabled += OptionsPropertyGrid_Edited;

			_DashboardInfo = dashboardInfo;

			Icon = _DashboardInfo.FormIcon;
			Text = _DashboardInfo.FormText;

			SetupChart();
			SetupFlexGrid();
		}

		/// <summary>
		/// Only named options present in both snapshots are checked. A change is flagged when the
		/// value or enabled state differs, except for a value change on an option that was disabled
		/// and still is. For example, editing a disabled option's value leaves the blink off, while
		/// enabling or disabling any option starts it.
		/// </summary>
		void OptionsPropertyGrid_Edited(object sender, System.EventArgs e)
		{
			var enableChanged = false;

			for (var current = _OptionsPropertyGrid.FirstProperty; current.Property != null; current = current.MoveNext())
			{
				if (!current.Property.Name.IsEmpty())
				{
					if (_FilterValues.ContainsKey(current.Property.Name) && _FilterEnabled.ContainsKey(current.Property.Name))
					{
						if (!object.Equals(_FilterValues[current.Property.Name], current.Property.Value.GetValue())
							|| _FilterEnabled[current.Property.Name] != current.Property.Enabled)
						{
							if (current.Property.Enabled || current.Property.Enabled != _FilterEnabled[current.Property.Name])
							{
								enableChanged = true;
								break;
							}
						}
					}
				}
			}

			System.Collections.Generic.Dictionary<string, bool> dictionary = new System.Collections.Generic.Dictionary<string, bool>();
			for (var current = _OptionsPropertyGrid.FirstProperty; current.Property != null; current = current.MoveNext())
			{
				if (!current.Property.Name.IsEmpty())
				{
					dictionary.Add(current.Property.Name, current.Property.Enabled);
				}
			}

			if (enableChanged)
			{
				_ResponsiveUITimer.Enabled = true;
			}
			else
			{
				_ResponsiveUITimer.Enabled = false;
				_GenerateButton.BackColor = System.Drawing.SystemColors.Menu;
				_GenerateButton.UseVisualStyleBackColor = true;
			}
		}

		/// <summary>
		/// Alternates between the menu colour with visual styles and DodgerBlue without them,
		/// because the custom back colour only shows while UseVisualStyleBackColor is off.
		/// </summary>
		void GenerateButtonBlink_Tick(object sender, System.EventArgs e)
		{
			if (_GenerateButton.BackColor == System.Drawing.SystemColors.Menu)
			{
				_GenerateButton.UseVisualStyleBackColor = false;
				_GenerateButton.BackColor = System.Drawing.Color.DodgerBlue;
			}
			else
			{
				_GenerateButton.BackColor = System.Drawing.SystemColors.Menu;
				_GenerateButton.UseVisualStyleBackColor = true;
			}
		}

		void SetupFlexGrid()
		{
			// Both the footer and fixed styles take a bold copy of the footer font's family and
			// size.
			C1.Win.C1FlexGrid.CellStyle footerStyle = _FlexGrid.Styles["Footer"];
			footerStyle.Font = new System.Drawing.Font(footerStyle.Font.FontFamily, footerStyle.Font.Size,
			                                           System.Drawing.FontStyle.Bold);
			_FlexGrid.Styles["Fixed"].Font = new System.Drawing.Font(footerStyle.Font.FontFamily, footerStyle.Font.Size,
			                                                         System.Drawing.FontStyle.Bold);
			_FlexGrid.Styles.Footer.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
		}

		void SetupChart()
		{
			_Chart.Font = new System.Drawing.Font(Font.FontFamily, Font.Size + 1);
			_Chart.Header.Style.Font = new System.Drawing.Font(_Chart.Font.FontFamily, 12, System.Drawing.FontStyle.Bold);
			_Chart.Header.Compass = C1.Win.C1Chart.CompassEnum.North;
			_Chart.Header.Location = new System.Drawing.Point(-1, -1);
			_Chart.Header.Visible = true;
		}

		void Form_Load(object sender, System.EventArgs e)
		{
			using (new DALRINOR.Common.PCL.HushHelper(_SummaryTypeComboBox))
			{
				_SummaryTypeComboBox.DataSource = new System.Windows.Forms.BindingSource(_DashboardInfo.SummaryList, null);
				_SummaryTypeComboBox.ValueMember = "Key";
				_SummaryTypeComboBox.DisplayMember = "Value";
			}
		}

		void Form_Shown(object sender, System.EventArgs e)
		{
			try
			{
				// The selected value is the Key of a SummaryList entry and is cast to ReportInfo,
				// so the list's keys must be of that type; otherwise the cast throws and the error
				// is displayed.
				_DashboardInfo.SetupOptionsPropertyGrid((Reports.ReportInfo)_SummaryTypeComboBox.SelectedValue, _OptionsPropertyGrid);
				_DashboardInfo.SetupChart(_Chart);
				_DashboardInfo.SetupFlexGrid(_FlexGrid);
				_DashboardInfo.SetupButtons(_PrintButton);

				GenerateData();
			}
			catch (System.Exception ex)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				_FormLoading = false;
			}
		}

		void _SummaryTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (!_FormLoading)
				{
					_DashboardInfo.SelectedSummaryItemKey = (Reports.ReportInfo)_SummaryTypeComboBox.SelectedValue;
					GenerateData();
				}
			}
			catch (System.Exception ex)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
			}
		}

		void _GenerateButton_Click(object sender, System.EventArgs e)
		{
			GenerateData();
		}

		void GenerateData()
		{
			_ResponsiveUITimer.Enabled = false;
			_GenerateButton.BackColor = System.Drawing.SystemColors.Menu;
			_GenerateButton.UseVisualStyleBackColor = true;

			// Edited handlers are detached while data is populated and the snapshot rebuilt, then
			// reattached in the finally block, so grid changes made during population do not start
			// the blink.
			_OptionsPropertyGrid.PropertyChanged -= OptionsPropertyGrid_Edited;
			_OptionsPropertyGrid.PropertyEnabled -= OptionsPropertyGrid_Edited;

			using (var runner = new DALRINOR.Common.WinForms.LongProcessRunnerForm(delegate
			{
				try
				{
					this.DoOnUIThread(
						(System.Windows.Forms.MethodInvoker)delegate
						{
							_DashboardInfo.PopulateSummaryDataView();
							_FilterValues = new System.Collections.Generic.Dictionary<string, object>();
							_FilterEnabled = new System.Collections.Generic.Dictionary<string, bool>();
							for (var current = _OptionsPropertyGrid.FirstProperty; current.Property != null; current = current.MoveNext())
							{
								if (!current.Property.Name.IsEmpty())
								{
									// Add throws on a repeated property name, so named options
									// must be unique; the exception is caught below and displayed.
									_FilterValues.Add(current.Property.Name, current.Property.Value.GetValue());
									_FilterEnabled.Add(current.Property.Name, current.Property.Enabled);
								}
							}

							var addRotation = false;

							// Axis labels are rotated 35 degrees when there are more than 20 of
							// them or any is longer than 4 characters. For example, twelve labels
							// such as "Jan" stay flat, but one "North" among them turns rotation
							// on.
							if (_DashboardInfo.Chart.ChartArea.AxisX.ValueLabels.Count <= 20)
							{
								foreach (C1.Win.C1Chart.ValueLabel item in _DashboardInfo.Chart.ChartArea.AxisX.ValueLabels)
								{
									if (item.Text.Length > 4)
									{
										addRotation = true;
										break;
									}
								}
							}
							else
							{
								addRotation = true;
							}

							if (addRotation)
							{
								_DashboardInfo.Chart.ChartArea.AxisX.AnnotationRotation = 35;
							}
							else
							{
								_DashboardInfo.Chart.ChartArea.AxisX.AnnotationRotation = 0;
							}
						}, false);
				}
				catch (System.Exception ex)
				{
					DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
				}
				finally
				{
					this.DoOnUIThread(
						(System.Windows.Forms.MethodInvoker)delegate
						{
							_OptionsPropertyGrid.PropertyChanged += OptionsPropertyGrid_Edited;
							_OptionsPropertyGrid.PropertyEnabled += OptionsPropertyGrid_Edited;
						}, false);
				}
			}, "Populating Summary Data and Chart"))
			{
				Cursor = System.Windows.Forms.Cursors.WaitCursor;
				runner.ShowDialog(this);
				Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
	}
}
