/*
 * Runs a report dialog where the user picks a display group and a report, adjusts that report's
 * options in a property grid, applies the map filter, and then previews or exports the report
 * data. Form_Load binds the group list and restores a start or last-used selection. A group change
 * rebinds the report list, and a report change rebuilds the grid through SetupReportOptions.
 * Preview and Export check the required options, run GenerateReportData inside a progress dialog,
 * and then open the viewer or the CSV export form. The caller's FilterBuilder and the engine's
 * Options are shared state, and closing the form reloads the filter that was active when the form
 * opened.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

using VELVATEC.Roadsoft.Core.Filter;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.PCL.UtilityTypes;
using DALRINOR.Common.DB;
using DALRINOR.Entity;

namespace VELVATEC.Roadsoft.Core.Reports
			{
	public class ReportForm : RSLDCBaseForm
	{

		/// <summary>
		/// Tag placed on the headings hyperlink row; the hyperlink click handler compares against
		/// it to open the headings editor instead of passing the click to the engine.
		/// </summary>
		private const string SPG_HYPERLINK_HEADINGS = "Headings";
		/// <summary>
		/// Property-grid id of the "Use Defined Headings" row; UpdateUserDefinedHeadingsCheckbox
		/// finds the row by this id.
		/// </summary>
		private const int SPG_USEDEFINEDHEADINGS = -1;

		private ReportEngine _ReportEngine;

		private FilterBuilder _FilterBuilder;

		/// <summary>
		/// Value shown in the "Include Cover Sheet" grid row; it is passed to the engine options on
		/// each generation and stored with saved user reports.
		/// </summary>
		private bool _IncludeCoverSheet;

		/// <summary>
		/// The property grid binds to this property by the name "IncludeCoverSheet", so renaming it
		/// breaks the binding made in SetupReportOptions.
		/// </summary>
		public bool IncludeCoverSheet
		{
			get { return _IncludeCoverSheet; }
			set { _IncludeCoverSheet = value; }
		}

		/// <summary>
		/// When set, the preview, save and delete buttons are hidden and SetupReportOptions skips
		/// the user-defined headings category.
		/// </summary>
		private bool _ExportOnly;

		/// <summary>
		/// A non-empty value makes Form_Load select the report with this ID, and makes
		/// Form_FormClosing skip saving the last selection and restoring the filter.
		/// </summary>
		private string _StartReportID;

		/// <summary>
		/// Filter ID captured at construction; on closing, the filter builder is cleared (for 0) or
		/// reloaded with it, so a filter loaded from a saved user report does not stay on the
		/// caller's builder.
		/// </summary>
		private short _CurrentFilterID;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Label _LabelReportName;
		private System.Windows.Forms.ComboBox _ReportComboBox;
		private VisualHint.SmartPropertyGrid.PropertyGrid _OptionsPropertyGrid;
		private System.Windows.Forms.TextBox _ReportDescriptionTextBox;
		private FilterBuilderControl _FilterBuilderControl;
		private System.Windows.Forms.ToolStrip _ToolStrip;
		private System.Windows.Forms.ToolStripButton _PreviewButton;
		private System.Windows.Forms.ToolStripButton _ExportButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton _SaveOptionsButton;
		private System.Windows.Forms.ToolStripButton _DeleteOptionsButton;
		private System.Windows.Forms.ComboBox _DisplayGroupComboBox;
		private System.Windows.Forms.Panel _DividerPanel2;
		private System.Windows.Forms.Label _LabelFilterBuilder;
		private System.Windows.Forms.Label _LabelReportType;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelCombos;

		public ReportForm(ReportEngine reportEngine, FilterBuilder filterBuilder, string startReportID, bool exportOnly)
			: base()
		{
			this.InitializeComponent();

			this._PreviewButton.Image = global::VELVATEC.Roadsoft.Core.Properties.Resources.PrintPreviewHS;
			this._ExportButton.Image = global::VELVATEC.Roadsoft.Core.Properties.Resources.database_save;
			this._SaveOptionsButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.disk;
			this._DeleteOptionsButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
			this.IncreaseDecreaseDefaultFont = -1;

			if (reportEngine == null) throw new ArgumentNullException("reportEngine", "Parameter 'reportEngine' can not be null.");
			if (filterBuilder == null) throw new ArgumentNullException("filterBuilder", "Parameter 'filterBuilder' can not be null.");

			this._ReportEngine = reportEngine;
			this._FilterBuilder = filterBuilder;
			this._StartReportID = startReportID;

			_OptionsPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

			_CurrentFilterID = _FilterBuilder.ID;

			// Keeps the dialog on screen; for example, with a 700 px working area the 792 px
			// designed client area is shrunk to 630 px.
			int workingAreaHeight = Screen.GetWorkingArea(this).Height;
			if (this.Height > workingAreaHeight)
			{
				this.Height = Convert.ToInt32(workingAreaHeight * .90);
			}

			this._PreviewButton.Visible = !exportOnly;
			this._SaveOptionsButton.Visible = !exportOnly;
			this._DeleteOptionsButton.Visible = !exportOnly;

			this._ExportOnly = exportOnly;

			
		}


		/// <summary>
		/// Empty start ID and no export-only mode, so Form_Load restores the last report the user
		/// viewed.
		/// </summary>
		public ReportForm(ReportEngine reportEngine, FilterBuilder filterBuilder)
			: this(reportEngine, filterBuilder, string.Empty, false)
		{}

		public ReportForm(ReportEngine reportEngine, FilterBuilder filterBuilder, bool exportOnly)
			: this(reportEngine, filterBuilder, string.Empty, exportOnly)
		{ }

		/// <summary>
		/// Rebinds the report list for the chosen group; it is also raised when code sets
		/// SelectedItem or DataSource on the group combo.
		/// </summary>
		private void _DisplayGroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Clear the report list
				_ReportComboBox.DataSource = null;
				// DisplayMember is set again after clearing so the freshly bound ReportInfo list
				// shows each Name.
				_ReportComboBox.DisplayMember = "Name";

				// Get the new report list
				if (_DisplayGroupComboBox.SelectedItem == null) return;
				string displayGroup = _DisplayGroupComboBox.SelectedItem.ToString();
				// A substring test, so a report appears under every group whose text occurs within
				// its DisplayGroup value; the list is sorted by name.
				_ReportComboBox.DataSource = _ReportEngine.ReportInfoList.Where(ri => ri.DisplayGroup.Contains(displayGroup)).OrderBy(ri => ri.Name).ToList();

				//Metadata cannot be changed...
				this._DeleteOptionsButton.Enabled = (displayGroup == UserReportInfo.USER_DEFINED);
			}
			catch (Exception caughtException)
			{

				caughtException.DisplayException(this);
			}
		}

		private void _DeleteOptionsButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Only user-defined reports can be deleted; a built-in ReportInfo fails the cast
				// and the click does nothing.
				UserReportInfo reportInfo = this._ReportComboBox.SelectedItem as UserReportInfo;
				if (reportInfo == null) return;

				if (MessageBox.Show(this, "Delete the selected User-Defined Report?", "Delete User-Defined Report", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				_ReportEngine.UserReportDelete(reportInfo.ID, reportInfo.Name);

				// Clearing first makes the combo rebind even if DisplayGroupList returns the same
				// list instance, so a group that vanished after the delete disappears.
				this._DisplayGroupComboBox.DataSource = null;

				// Update the list of report groups.
				this._DisplayGroupComboBox.DataSource = _ReportEngine.DisplayGroupList;

				// The group selector is shown only when there is more than one group to choose
				// from.
				if (_ReportEngine.DisplayGroupList.Count > 1)
				{
					this._LabelReportType.Visible = true;
					this._DisplayGroupComboBox.Visible = true;
				}
				else
				{
					this._LabelReportType.Visible = false;
					this._DisplayGroupComboBox.Visible = false;
				}
			}
			catch (Exception caughtEx)
			{

				caughtEx.DisplayException(this);
			}
		}

		private void _ExportButton_Click(object sender, EventArgs e)
		{
			try
			{
				ReportInfo reportInfo = this._ReportComboBox.SelectedItem as ReportInfo;
				if (reportInfo == null) return;

				string message = string.Empty;
				// The second argument is true only when the filter builder has criteria, letting
				// the engine treat filter-dependent options as satisfied.
				if (!_ReportEngine.RequiredReportOptionsSet(reportInfo.ID, this._FilterBuilder != null && _FilterBuilder.HasCriteria, out message))
				{
					if( message.IsNullOrEmpty() )
						message = "One or more report options are missing.";
					MessageBox.Show( this, message, "Incomplete Options", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}

          // Set only when generation finishes without throwing, so the export form opens only
          // after data has been produced.
          bool allGood = false;
          using (LongProcessRunnerForm generateForm = new LongProcessRunnerForm(delegate {
            try
            {
              GenerateReportData(reportInfo, true);
              allGood = true;
            }
            catch (Exception ex)
            {
              // Wraps the failure with context before it leaves the worker delegate.
              throw new CoreException("Exception generating report data.", ex);
            }
          }, "Generating report data..."))
          {
            this.Cursor = Cursors.WaitCursor;
            generateForm.ShowDialog(this);
            this.Cursor = Cursors.Default;
          }

          if (allGood)
          {
            using (ReportEngineExportCSVForm exportForm = new ReportEngineExportCSVForm(_ReportEngine, reportInfo.DefaultExportFileName))
            {
              exportForm.ShowDialog(this);
            }
          }
			}
			catch (Exception caughtEx)
			{
				this.Cursor = Cursors.Default;
				caughtEx.DisplayException( this );
			}
		}


		/// <summary>
		/// Saves the last group and report, then puts the caller's filter back; any failure is only
		/// traced so it cannot stop the form from closing.
		/// </summary>
		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// In start-report mode neither the saved selection nor the filter is touched.
				if( !this._StartReportID.IsNullOrEmpty() )
					return;

				if (_DisplayGroupComboBox.SelectedItem == null) return;

				string displayGroup = _DisplayGroupComboBox.SelectedItem.ToString();

				ReportInfo reportInfo = _ReportComboBox.SelectedItem as ReportInfo;
				if (reportInfo == null) return;

				// Remember the last report group and report shown
				_ReportEngine.ReportFormSettings.LastReportGroup = displayGroup;
				_ReportEngine.ReportFormSettings.LastReportName = reportInfo.Name;

				// Restore the map filter if necessary
				if (this._CurrentFilterID == 0)
					this._FilterBuilder.Clear();
				else
					this._FilterBuilder.Load(this._CurrentFilterID);
				
			}
			catch (Exception swallow)
			{
				// Swallowed on purpose; the exception text goes to the trace output under the
				// form's type name.
				Trace.WriteLine("Swallowed exception (" + swallow.GetType().Name + ") Saving ReportFormSettings on Closing: " + swallow.ToHumanReadableString(), typeof(ReportForm).Name);
			}
		}

		/// <summary>
		/// Binds the groups, then selects either the start report or the last one used; on failure
		/// the controls are disabled so nothing runs against a half-loaded form.
		/// </summary>
		private void Form_Load(object sender, EventArgs e)
		{
			try
			{
				// Set the title
				this.Text = this._FilterBuilder.MapLayer.DisplayName + " Reports";

				// Initialize the filter builder control
				this._FilterBuilderControl.Initialize(this._FilterBuilder);

				// Load the report list
				this._DisplayGroupComboBox.DataSource = _ReportEngine.DisplayGroupList;

				if (_ReportEngine.DisplayGroupList.Count > 1)
				{
					this._LabelReportType.Visible = true;
					this._DisplayGroupComboBox.Visible = true;
				}
				else
				{
					this._LabelReportType.Visible = false;
					this._DisplayGroupComboBox.Visible = false;
				}


				if (!this._StartReportID.IsNullOrEmpty())
				{
					ReportInfo reportInfo = _ReportEngine.ReportInfoList
												.Where(ri => ri.ID.EqualsIgnoreCase(this._StartReportID))
												.FirstOrDefault();

					if (reportInfo != null)
					{
						// The group must be selected first because that rebinds the report list;
						// the report can be selected only once it is in the new list.
						this._DisplayGroupComboBox.SelectedItem = reportInfo.DisplayGroup;
						this._ReportComboBox.SelectedItem = reportInfo;
					}

				}
				else
				{
					// Select the last report shown to the user
					if (!_ReportEngine.ReportFormSettings.LastReportGroup.IsNullOrEmpty())
					{
						// If the remembered group no longer exists, Load ends here and the combo
						// keeps its default first item.
						if (!_ReportEngine.DisplayGroupList.Contains(_ReportEngine.ReportFormSettings.LastReportGroup, new CaselessStringComparer())) return;
						this._DisplayGroupComboBox.SelectedItem = _ReportEngine.ReportFormSettings.LastReportGroup;
					}

					if (!_ReportEngine.ReportFormSettings.LastReportName.IsNullOrEmpty())
					{
						
						// Names are compared case-insensitively and may match reports in several
						// groups; only a match that is in the current report list is selected.
						List<ReportInfo> reportInfoList = this._ReportEngine.ReportInfoList.Where(ri=>ri.Name.EqualsIgnoreCase(this._ReportEngine.ReportFormSettings.LastReportName)).ToList();

            foreach (ReportInfo reportInfo in reportInfoList)
            {
              if (reportInfo == null) continue;
              try
              {
                if (this._ReportComboBox.Items.Contains(reportInfo))
                {
                  this._ReportComboBox.SelectedItem = reportInfo;

                  break;
                }
              }
              catch
              {

              }
            }
					}
				}
			}
			catch (Exception caughtEx)
			{

				caughtEx.DisplayException(this);
				// Leaves every button and combo disabled so the user cannot run a report after a
				// failed load.
				this.ToggleControls(false);
			}
		}

		private void _OptionsPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try
			{
				// ToSafeString is used because many rows carry no Tag at all.
				if (e.PropertyEnum.Property.Tag.ToSafeString() == SPG_HYPERLINK_HEADINGS)
				{
					this.EditUserDefinedHeadings();
				}
				else
				{
					_ReportEngine.PropertyGrid_HyperLinkPropertyClicked(this._OptionsPropertyGrid, e.PropertyEnum.Property.Tag.ToSafeString());
				}
			}
			catch (Exception caughtEx)
			{

				caughtEx.DisplayException(this);
			}
		}

		/// <summary>
		/// Checks the options, warns when the report should have a filter but has none, generates
		/// data behind a progress dialog, then opens the viewer; the finally block always
		/// re-enables the controls.
		/// </summary>
		private void _PreviewButton_Click(object sender, EventArgs e)
		{
			try
			{
				ReportInfo reportInfo = this._ReportComboBox.SelectedItem as ReportInfo;
				if (reportInfo == null) return;

				string message = string.Empty;
				if (!_ReportEngine.RequiredReportOptionsSet(reportInfo.ID, this._FilterBuilder != null && _FilterBuilder.HasCriteria, out message))
				{
					if( message.IsNullOrEmpty() )
						message = "One or more report options are missing.";
					MessageBox.Show( this, message, "Incomplete Options", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}

				// Reports flagged WarnNoFilter ask for confirmation, with Cancel as the default
				// button, when no filter criteria are set.
				if( reportInfo.WarnNoFilter )
				{
					if( this._FilterBuilder != null && !this._FilterBuilder.HasCriteria )
					{
						message = "Running this report with no filter may result in long delays and high page counts.\r\n\r\nContinue without a filter?";
						if( MessageBox.Show( this, message, "Run Report With No Filter?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Cancel )
							return;
					}
				}

				//
				//	Build the re-report
				//
				bool hasData = false;
				// Errors inside generation are shown on the UI thread and leave hasData false, so
				// the flow falls through to the no-data path.
				using( LongProcessRunnerForm generateForm = new LongProcessRunnerForm( delegate
					{
						try
						{
							hasData = this.GenerateReportData( reportInfo );
						}
						catch( Exception caughtEx)
						{
							this.DoOnUIThread(delegate {
								caughtEx.DisplayException(this);
							}, true);
						}
					}, "Generating report data..." ) )
				{
					this.Cursor = Cursors.WaitCursor;
					this.ToggleControls(false);
					generateForm.ShowDialog( this );
					this.Cursor = Cursors.Default;
				}

				// check if report allows empty reports
				if (!hasData)
				{
					// When the engine allows empty reports, answering Yes previews anyway;
					// otherwise the "No data" error is shown.
					if (_ReportEngine.AllowsEmptyReport)
					{
						if (MessageBox.Show(this, "No data for the entered criteria/filter found for this report." + Environment.NewLine +
														"Do you still wish to preview the empty report?", "Preview Report",
														MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						{
							return;
						}
						hasData = true;
					}
				}

				if (hasData)
				{
					// These settings must come after generation, because GenerateReportData
					// replaces the engine's Options object and would discard them.
					this._ReportEngine.Options.AllowsFilter = reportInfo.AllowFilter;

					// Use Custom Headings?
					if (reportInfo.UseDefinedHeadings && reportInfo.UserDefinedHeadingsAvailable)
					{
						this._ReportEngine.Options.Header = reportInfo.UserHeading;
						this._ReportEngine.Options.Subheader = reportInfo.UserSubHeading;
						this._ReportEngine.Options.Footer = reportInfo.UserFooter;
					}
          
					this.Cursor = Cursors.WaitCursor;

          // Report preview window
					using (ReportEngineReportViewerForm reportViewerForm = new ReportEngineReportViewerForm(_ReportEngine, _FilterBuilder))
					{
						reportViewerForm.ShowDialog(this);
					}

					this.Cursor = Cursors.Default;
				}
				else
				{
					MessageBox.Show(this, "No data for the entered criteria/filter found for this report.", "Preview Report",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
      catch (Exception caughtEx)
      {
        this.Cursor = Cursors.Default;
        caughtEx.DisplayException(this);
      }
      finally
      {
        this.ToggleControls(true);
      }
		}

		/// <summary>
		/// Shows the report description, hides the filter area for reports that do not allow
		/// filtering, resizes the layout, then rebuilds the options grid.
		/// </summary>
		private void _ReportComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Cast the list item
				ReportInfo reportInfo = this._ReportComboBox.SelectedItem as ReportInfo;
				if (reportInfo == null) return;

				// Show the report description
				this._ReportDescriptionTextBox.Text = reportInfo.Description;

				// Reports that do not support /filtering (e.g. No Filter Criteria Allowed) Disable/hide it.
				this._FilterBuilderControl.Visible = reportInfo.AllowFilter;
				this._LabelFilterBuilder.Visible = reportInfo.AllowFilter;
				this._DividerPanel2.Visible = reportInfo.AllowFilter;

				// With a filter the filter row takes its percent share and the form keeps a fixed
				// size; without one the row collapses and the form autosizes to its remaining
				// content.
				int row = this._TableLayoutPanel.GetRow(this._FilterBuilderControl);
				if (reportInfo.AllowFilter)
				{
					this._TableLayoutPanel.RowStyles[row].SizeType = SizeType.Percent;
					this.AutoSize = false;
				}
				else
				{
					this._TableLayoutPanel.RowStyles[row].SizeType = SizeType.AutoSize;
					this.AutoSize = true;
				}

				// Show the saved report options
				this.SetupReportOptions( reportInfo );
			}
			catch (Exception caughtEx)
			{

				caughtEx.DisplayException(this);
			}
		}

		/// <summary>
		/// Saves the current options and filter as a named user report, then switches the view to
		/// the user-defined group with the saved report selected.
		/// </summary>
		private void _SaveOptionsButton_Click(object sender, EventArgs e)
		{
			try
			{
				// must save criteria to save options with filter
				if( this._FilterBuilder.HasCriteria && this._FilterBuilder.DataChanged )
				{
					MessageBox.Show( this, "You must save the Filter Builder Criteria before it can be saved as part of Report Options.", "Unsaved Filter Criteria Detected", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}

				// Get default name/description
				string displayGroup = _DisplayGroupComboBox.SelectedItem.ToString();
				string name = string.Empty;
				string description = string.Empty;
				ReportInfo currentReportInfo = null;
				// A user report keeps its own name; a built-in one gets a default name such as
				// "<ID> - user customized" for the user to edit.
				if (displayGroup == UserReportInfo.USER_DEFINED)
				{
					currentReportInfo = (UserReportInfo)this._ReportComboBox.SelectedItem;
					name = currentReportInfo.Name;
					description = currentReportInfo.Description;
				}
				else
				{
					currentReportInfo = (ReportInfo)this._ReportComboBox.SelectedItem;
					name = currentReportInfo.ID + " - user customized";
					description = currentReportInfo.Name + " - user customized.";
				}

				// Prompt for name/description
				using (ReportOptionsSaveForm saveOptionsForm = new ReportOptionsSaveForm(name, description))
				{
					if (saveOptionsForm.ShowDialog(this) == DialogResult.Cancel) return;
					name = saveOptionsForm.SavedName;
					description = saveOptionsForm.SavedDescription;
				}

				// Test if name already used
				if (_ReportEngine.UserReportNameExists(name, currentReportInfo.ID))
				{
					if (MessageBox.Show(this, "A user-defined report already exists with that name. Overwrite?",
						"Overwrite Saved Report", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return;
					}
				}

				// Save report options
				ReportInfo reportInfo = _ReportEngine.UserReportSave(currentReportInfo.ID, name, description, _FilterBuilder.ID, _IncludeCoverSheet, currentReportInfo);

				// Selecting the user-defined group rebinds the report list, after which the newly
				// saved report can be selected.
				this._DisplayGroupComboBox.DataSource = null;
				this._DisplayGroupComboBox.Visible = true;
				this._LabelReportType.Visible = true;

				this._DisplayGroupComboBox.DataSource = _ReportEngine.DisplayGroupList;
        this._DisplayGroupComboBox.SelectedItem = UserReportInfo.USER_DEFINED;

        this._ReportComboBox.SelectedItem = reportInfo;

        
			}
			catch (Exception caughtEx)
			{

				caughtEx.DisplayException(this);
			}
		}

		/// <summary>
		/// Opens the heading editor for the selected report; after OK, the "Use Defined Headings"
		/// row is re-checked against the new headings.
		/// </summary>
		private void EditUserDefinedHeadings()
		{
			try
			{
				ReportInfo reportInfo = this._ReportComboBox.SelectedItem as ReportInfo;
				if (reportInfo == null) return;

				using (ReportHeaderForm headerForm = new ReportHeaderForm(reportInfo))
				{
					if (headerForm.ShowDialog(this) == DialogResult.Cancel)
					{
						return;
					}
				}

				this.UpdateUserDefinedHeadingsCheckbox( reportInfo );
			}
			catch (Exception caughtEx)
			{

				caughtEx.DisplayException(this);
			}
		}

		/// <summary>
		/// Replaces the engine options with a fresh object for this report, then returns the
		/// engine's answer on whether any data was produced; the filter is passed only when the
		/// report allows filtering.
		/// </summary>
		private bool GenerateReportData(ReportInfo info, bool exportOnly = false)
		{
			//
			//	Build the re-report
			//
			this._ReportEngine.Options = 
				new ReportEngineOptions(
					info.ID,
					info.Title,
					this._IncludeCoverSheet,
					info.OverrideID,
					true,
					true );

			this._ReportEngine.Options.ExportOnly = exportOnly;

			return this._ReportEngine.GenerateReportData(
						info.ID,
						info.AllowFilter
							? this._FilterBuilder
							: null
						);
		}

		/// <summary>
		/// Applies a saved user report's filter and parameters first, then rebuilds the whole
		/// options grid, so rows always reflect the selected report.
		/// </summary>
		private void SetupReportOptions( ReportInfo info )
		{
			try
			{
				//
				//	Check for User-Defined params
				//
				if( info is UserReportInfo )
				{
					UserReportInfo userInfo = info as UserReportInfo;

					// Set the map filter if the saved one is different than the one passed to the report form
					if( info.AllowFilter && userInfo.FilterID != this._FilterBuilder.ID )
					{
						if( userInfo.FilterID != 0 )
						{
							try
							{
								this._FilterBuilderControl.LoadSavedFilter( userInfo.FilterID );
							}
							catch
							{
								MessageBox.Show(	this,
													@"Report was saved with a filter that no longer exists. You will have to recreate the filter.",
													"Saved Filter Not Found",
													MessageBoxButtons.OK,
													MessageBoxIcon.Exclamation );
							}
						}
						else
						{
							this._FilterBuilderControl.ClearFilter();
						}
					}

					// Set the IncludeCoverSheet flag
					string includeCoverSheet = userInfo.GetParameterValue( "IncludeCoverSheet" );
					if( !includeCoverSheet.IsNullOrEmpty() )
					{
						bool coverSheetFlag = false;
						if( bool.TryParse( includeCoverSheet, out coverSheetFlag ) )
						{
							this.IncludeCoverSheet = coverSheetFlag;
						}
					}

					// Indicate we are using defined headings
					string useDefinedHeadings = userInfo.GetParameterValue( "UseDefinedHeadings" );
					if (!useDefinedHeadings.IsNullOrEmpty())
					{
						bool useDefinedHeadingsFlag = false;
						if (bool.TryParse(useDefinedHeadings, out useDefinedHeadingsFlag))
						{
							info.UseDefinedHeadings = useDefinedHeadingsFlag;
						}
					}

				}

				// Lets setup the SPG
				this._OptionsPropertyGrid.Clear();

				// Setup report options
				PropertyEnumerator category = this._OptionsPropertyGrid.AppendRootCategory( 0, "Report Options" );

				// Row id 1 is the key CriteriaList_ListChanged uses to find this row again.
				PropertyEnumerator prop = this._OptionsPropertyGrid.AppendProperty( category, 1, "Include Cover Sheet", this, "IncludeCoverSheet", string.Empty );
				prop.Property.Value.ResetDisplayedValues( new string[]{ "Yes","No" } );
				// Order matters: a report that disallows filtering overrides this and forces the
				// row to No.
				if( this._FilterBuilder.HasCriteria )
				{
					// Can't not include cover sheet if we have a filter
					prop.Property.Value.SetValue( true );
					prop.Property.Value.ReadOnly = true;
				}

				// Report does not support filtering, can't show cover sheet.
				if( !info.AllowFilter )
				{
					prop.Property.Value.SetValue( false );
					prop.Property.Value.ReadOnly = true;
				}

				// Removing before adding keeps one subscription even though this runs on every
				// report change.
				this._FilterBuilder.CriteriaList.ListChanged -= this.CriteriaList_ListChanged;
				this._FilterBuilder.CriteriaList.ListChanged += this.CriteriaList_ListChanged;

				// Specific options for each report
				this._ReportEngine.SetupReportOptions( info, this._OptionsPropertyGrid, category );

				// Setup user defined header
				if( !this._ExportOnly )
				{
					// Setup user defined header options
					category = this._OptionsPropertyGrid.AppendRootCategory( 1, "User Defined Headings" );

					prop = this._OptionsPropertyGrid.AppendProperty( category, SPG_USEDEFINEDHEADINGS, "Use Defined Headings", info, "UseDefinedHeadings", string.Empty );
					prop.Property.Value.ResetDisplayedValues( new string[]{ "Yes","No" } );

					// If there are not customer, district headings, lets disable the option.
					this.UpdateUserDefinedHeadingsCheckbox( info );

					prop = this._OptionsPropertyGrid.AppendProperty( category, 0, "Custom Heading", info, "UserHeading", string.Empty );
					prop.SetPropertyReadOnly();
					prop = this._OptionsPropertyGrid.AppendProperty( category, 0, "Custom Subheading", info, "UserSubHeading", string.Empty );
					prop.SetPropertyReadOnly();
					prop = this._OptionsPropertyGrid.AppendProperty( category, 0, "Custom Footer", info, "UserFooter", string.Empty );
					prop.SetPropertyReadOnly();

					// The tag routes this hyperlink to EditUserDefinedHeadings in the click
					// handler.
					prop = this._OptionsPropertyGrid.AppendHyperLinkProperty( category, 0, "Define/Change Report Headings...", "" );
					prop.Property.Tag = SPG_HYPERLINK_HEADINGS;
				}

				this._OptionsPropertyGrid.AdjustLabelColumn();

				// Reports whose name contains "CSV" (case-sensitive) cannot be previewed.
				this._PreviewButton.Enabled = !info.Name.Contains("CSV");
			}
			catch (Exception caughtEx)
			{

				caughtEx.DisplayException(this);
			}
		}

		/// <summary>
		/// Keeps the cover-sheet row in step with the filter: criteria force it to Yes and lock it,
		/// and removing all criteria unlocks it without changing its value.
		/// </summary>
		private void CriteriaList_ListChanged( object target, ListChangedEventArgs args )
		{
			// Update the property grid when criteria are added/removed/changed
			if( this._FilterBuilder.HasCriteria )
			{
				this._OptionsPropertyGrid.FindProperty( 1 ).Property.Value.SetValue( true );
				this._OptionsPropertyGrid.FindProperty( 1 ).Property.Value.ReadOnly = true;
			}
			else
			{
				this._OptionsPropertyGrid.FindProperty( 1 ).Property.Value.ReadOnly = false;
			}
		}

		/// <summary>
		/// Used to lock the form while a preview is generated and to disable everything after a
		/// failed load.
		/// </summary>
		private void ToggleControls(bool enabled)
		{
			// toggle control enabled
			this._PreviewButton.Enabled = enabled;
			this._ExportButton.Enabled = enabled;
			this._SaveOptionsButton.Enabled = enabled;
			this._DeleteOptionsButton.Enabled = enabled;
			this._ReportComboBox.Enabled = enabled;
			this._FilterBuilderControl.Enabled = enabled;
			this._DisplayGroupComboBox.Enabled = enabled;
		}

		/// <summary>
		/// Only ever makes the row read-only; once locked, nothing here makes it editable again for
		/// that grid build.
		/// </summary>
		private void UpdateUserDefinedHeadingsCheckbox( ReportInfo info )
		{
			PropertyEnumerator prop = this._OptionsPropertyGrid.FindProperty( SPG_USEDEFINEDHEADINGS );
			if( prop == null ) return;

			// If there are not customer, district headings, lets disable the option.
			if( !info.UserDefinedHeadingsAvailable )
				prop.SetPropertyReadOnly();
		}

		/// <summary>
		/// Detaches from the caller's filter criteria list so its events no longer reach this form,
		/// and clears the engine's lookup cache; cache failures are only traced.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._FilterBuilder != null)
					this._FilterBuilder.CriteriaList.ListChanged -= this.CriteriaList_ListChanged;

				if (components != null)
				{
					components.Dispose();
				}

				try
				{
					// Clean up the lookup cache
					if( this._ReportEngine != null )
						this._ReportEngine.ClearLookupCache();
				}
				catch( Exception swallow )
				{
					Trace.WriteLine("Swallowed exception (" + swallow.GetType().Name + ") ReportEngine.ClearLookupCache(): " + swallow.ToHumanReadableString(), this.GetType().Name);
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Three columns and five rows; the tool strip spans every row on the right, and row 4
		/// holds the filter control at 80 percent, which the report change handler switches between
		/// percent and autosize.
		/// </summary>
		private void InitializeComponent()
		{
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._OptionsPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._ReportDescriptionTextBox = new System.Windows.Forms.TextBox();
			this._FilterBuilderControl = new FilterBuilderControl();
			this._ToolStrip = new System.Windows.Forms.ToolStrip();
			this._PreviewButton = new System.Windows.Forms.ToolStripButton();
			this._ExportButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._SaveOptionsButton = new System.Windows.Forms.ToolStripButton();
			this._DeleteOptionsButton = new System.Windows.Forms.ToolStripButton();
			this._DividerPanel2 = new System.Windows.Forms.Panel();
			this._LabelFilterBuilder = new System.Windows.Forms.Label();
			this._TableLayoutPanelCombos = new System.Windows.Forms.TableLayoutPanel();
			this._LabelReportType = new System.Windows.Forms.Label();
			this._DisplayGroupComboBox = new System.Windows.Forms.ComboBox();
			this._LabelReportName = new System.Windows.Forms.Label();
			this._ReportComboBox = new System.Windows.Forms.ComboBox();
			this._TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._OptionsPropertyGrid)).BeginInit();
			this._ToolStrip.SuspendLayout();
			this._TableLayoutPanelCombos.SuspendLayout();
			this.SuspendLayout();
			//
			// _TableLayoutPanel
			//
			this._TableLayoutPanel.AutoSize = true;
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._OptionsPropertyGrid, 1, 0);
			this._TableLayoutPanel.Controls.Add(this._ReportDescriptionTextBox, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._FilterBuilderControl, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._ToolStrip, 2, 0);
			this._TableLayoutPanel.Controls.Add(this._DividerPanel2, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._LabelFilterBuilder, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelCombos, 0, 0);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 5;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(870, 792);
			this._TableLayoutPanel.TabIndex = 1;
			//
			// _OptionsPropertyGrid
			//
			this._OptionsPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._OptionsPropertyGrid.CommentsHeight = 60;
			this._OptionsPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._OptionsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._OptionsPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._OptionsPropertyGrid.Location = new System.Drawing.Point(346, 3);
			this._OptionsPropertyGrid.Name = "_OptionsPropertyGrid";
			this._OptionsPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
			this._OptionsPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._OptionsPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._OptionsPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._TableLayoutPanel.SetRowSpan(this._OptionsPropertyGrid, 2);
			this._OptionsPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._OptionsPropertyGrid.Size = new System.Drawing.Size(409, 216);
			this._OptionsPropertyGrid.TabIndex = 2;
			this._OptionsPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyInChildControls;
			this._OptionsPropertyGrid.Text = "propertyGrid1";
			this._OptionsPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._OptionsPropertyGrid_HyperLinkPropertyClicked);
			//
			// _ReportDescriptionTextBox
			//
			this._ReportDescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ReportDescriptionTextBox.Location = new System.Drawing.Point(3, 89);
			this._ReportDescriptionTextBox.Multiline = true;
			this._ReportDescriptionTextBox.Name = "_ReportDescriptionTextBox";
			this._ReportDescriptionTextBox.ReadOnly = true;
			this._ReportDescriptionTextBox.Size = new System.Drawing.Size(337, 130);
			this._ReportDescriptionTextBox.TabIndex = 3;
			//
			// _FilterBuilderControl
			//
			this._TableLayoutPanel.SetColumnSpan(this._FilterBuilderControl, 2);
			this._FilterBuilderControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterBuilderControl.Location = new System.Drawing.Point(3, 249);
			this._FilterBuilderControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FilterBuilderControl.Name = "_FilterBuilderControl";
			this._FilterBuilderControl.Size = new System.Drawing.Size(752, 539);
			this._FilterBuilderControl.TabIndex = 4;
			//
			// _ToolStrip
			//
			this._ToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._PreviewButton,
				this._ExportButton,
				this.toolStripSeparator1,
				this._SaveOptionsButton,
				this._DeleteOptionsButton});
			this._ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this._ToolStrip.Location = new System.Drawing.Point(758, 0);
			this._ToolStrip.Name = "_ToolStrip";
			this._TableLayoutPanel.SetRowSpan(this._ToolStrip, 5);
			this._ToolStrip.Size = new System.Drawing.Size(112, 792);
			this._ToolStrip.TabIndex = 5;
			this._ToolStrip.Text = "toolStrip1";
			//
			// _PreviewButton
			//
			this._PreviewButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._PreviewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._PreviewButton.Name = "_PreviewButton";
			this._PreviewButton.Padding = new System.Windows.Forms.Padding(3);
			this._PreviewButton.Size = new System.Drawing.Size(110, 26);
			this._PreviewButton.Text = "Preview";
			this._PreviewButton.ToolTipText = "Preview the report";
			this._PreviewButton.Click += new System.EventHandler(this._PreviewButton_Click);
			//
			// _ExportButton
			//
			this._ExportButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ExportButton.Name = "_ExportButton";
			this._ExportButton.Padding = new System.Windows.Forms.Padding(3);
			this._ExportButton.Size = new System.Drawing.Size(110, 26);
			this._ExportButton.Text = "Export";
			this._ExportButton.ToolTipText = "Export the data for the report to a delimited text file.";
			this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
			//
			// toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(110, 6);
			//
			// _SaveOptionsButton
			//
			this._SaveOptionsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._SaveOptionsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._SaveOptionsButton.Name = "_SaveOptionsButton";
			this._SaveOptionsButton.Padding = new System.Windows.Forms.Padding(3);
			this._SaveOptionsButton.Size = new System.Drawing.Size(110, 26);
			this._SaveOptionsButton.Text = "Save Options";
			this._SaveOptionsButton.ToolTipText = "Save Report Options (including filter criteria) as a named user report.";
			this._SaveOptionsButton.Click += new System.EventHandler(this._SaveOptionsButton_Click);
			//
			// _DeleteOptionsButton
			//
			this._DeleteOptionsButton.Enabled = false;
			this._DeleteOptionsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._DeleteOptionsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._DeleteOptionsButton.Name = "_DeleteOptionsButton";
			this._DeleteOptionsButton.Padding = new System.Windows.Forms.Padding(3);
			this._DeleteOptionsButton.Size = new System.Drawing.Size(110, 26);
			this._DeleteOptionsButton.Text = "Delete Options";
			this._DeleteOptionsButton.ToolTipText = "Delete the currently selected saved Report Options.";
			this._DeleteOptionsButton.Click += new System.EventHandler(this._DeleteOptionsButton_Click);
			//
			// _DividerPanel2
			//
			this._DividerPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DividerPanel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel2, 2);
			this._DividerPanel2.Location = new System.Drawing.Point(3, 225);
			this._DividerPanel2.Name = "_DividerPanel2";
			this._DividerPanel2.Size = new System.Drawing.Size(752, 4);
			this._DividerPanel2.TabIndex = 9;
			//
			// _LabelFilterBuilder
			//
			this._LabelFilterBuilder.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._LabelFilterBuilder, 2);
			this._LabelFilterBuilder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._LabelFilterBuilder.Location = new System.Drawing.Point(3, 232);
			this._LabelFilterBuilder.Name = "_LabelFilterBuilder";
			this._LabelFilterBuilder.Size = new System.Drawing.Size(82, 13);
			this._LabelFilterBuilder.TabIndex = 10;
			this._LabelFilterBuilder.Text = "Filter Builder:";
			//
			// _TableLayoutPanelCombos
			//
			this._TableLayoutPanelCombos.AutoSize = true;
			this._TableLayoutPanelCombos.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanelCombos.ColumnCount = 1;
			this._TableLayoutPanelCombos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelCombos.Controls.Add(this._LabelReportType, 0, 0);
			this._TableLayoutPanelCombos.Controls.Add(this._DisplayGroupComboBox, 0, 1);
			this._TableLayoutPanelCombos.Controls.Add(this._LabelReportName, 0, 2);
			this._TableLayoutPanelCombos.Controls.Add(this._ReportComboBox, 0, 3);
			this._TableLayoutPanelCombos.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelCombos.Location = new System.Drawing.Point(3, 3);
			this._TableLayoutPanelCombos.Name = "_TableLayoutPanelCombos";
			this._TableLayoutPanelCombos.RowCount = 4;
			this._TableLayoutPanelCombos.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelCombos.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelCombos.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelCombos.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanelCombos.Size = new System.Drawing.Size(337, 80);
			this._TableLayoutPanelCombos.TabIndex = 12;
			//
			// _LabelReportType
			//
			this._LabelReportType.AutoSize = true;
			this._LabelReportType.Location = new System.Drawing.Point(3, 0);
			this._LabelReportType.Name = "_LabelReportType";
			this._LabelReportType.Size = new System.Drawing.Size(69, 13);
			this._LabelReportType.TabIndex = 11;
			this._LabelReportType.Text = "Report Type:";
			//
			// _DisplayGroupComboBox
			//
			this._DisplayGroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._DisplayGroupComboBox.FormattingEnabled = true;
			this._DisplayGroupComboBox.Location = new System.Drawing.Point(3, 16);
			this._DisplayGroupComboBox.Name = "_DisplayGroupComboBox";
			this._DisplayGroupComboBox.Size = new System.Drawing.Size(331, 21);
			this._DisplayGroupComboBox.TabIndex = 7;
			this._DisplayGroupComboBox.SelectedIndexChanged += new System.EventHandler(this._DisplayGroupComboBox_SelectedIndexChanged);
			//
			// _LabelReportName
			//
			this._LabelReportName.AutoSize = true;
			this._LabelReportName.Location = new System.Drawing.Point(3, 40);
			this._LabelReportName.Name = "_LabelReportName";
			this._LabelReportName.Size = new System.Drawing.Size(73, 13);
			this._LabelReportName.TabIndex = 0;
			this._LabelReportName.Text = "Report Name:";
			//
			// _ReportComboBox
			//
			this._ReportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ReportComboBox.FormattingEnabled = true;
			this._ReportComboBox.Location = new System.Drawing.Point(3, 56);
			this._ReportComboBox.Name = "_ReportComboBox";
			this._ReportComboBox.Size = new System.Drawing.Size(331, 21);
			this._ReportComboBox.TabIndex = 1;
			this._ReportComboBox.SelectedIndexChanged += new System.EventHandler(this._ReportComboBox_SelectedIndexChanged);
			//
			// ReportForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(870, 792);
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.report_icon;
			this.MinimizeBox = false;
			this.Name = "ReportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ReportForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
			this.Load += new System.EventHandler(this.Form_Load);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._OptionsPropertyGrid)).EndInit();
			this._ToolStrip.ResumeLayout(false);
			this._ToolStrip.PerformLayout();
			this._TableLayoutPanelCombos.ResumeLayout(false);
			this._TableLayoutPanelCombos.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
