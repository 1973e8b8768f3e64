/*
 * Displays one plan as a card: the treatment name, defined and selected lane miles (or costs), and
 * a two-color progress bar of selected against defined. Setting DataManager subscribes the control
 * to plan, selection and display events, and it must be set before Plan, whose setter reads the
 * planner's projects and current plan. The Plan setter sums segment lane miles of matching
 * projects, and later selection changes recompute the sum while this plan is current. Both paths
 * end in ChangeSelectionProgress and then UpdateLabels. Clicking anywhere on the card makes its
 * plan current, which repaints every card's highlight through CurrentPlanChanged.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using System.Linq;
using static VELVATEC.Roadsoft.Road.OM.Strategy.Planner;

namespace VELVATEC.Roadsoft.Road {
	public partial class PlanYearSubtypeTreatment : UserControl {

		private Plan _Plan;
		private PlannerDataManager _DataManager;
		/// <summary>
		/// Running total of segment lane miles selected for this plan; both the bar and the labels
		/// read it.
		/// </summary>
		private decimal _SelectedLaneMiles;
		/// <summary>
		/// Card background when this plan is not the current plan; _SelectedBackColor is used when
		/// it is.
		/// </summary>
		private Color _BackColor;
		private Color _SelectedBackColor;
		/// <summary>
		/// Shown on the selected label only when the selection exceeds the defined miles by 5% or
		/// more.
		/// </summary>
		private System.Drawing.Image _WarningImage;
		public PlanYearSubtypeTreatment()
			: base() {

			InitializeComponent();

			DALRINOR.WinForms.Controls.Utilities.SetFontForAllControls(this, -1);

			//Initialize this
			_SelectedSplitContainer.Panel2.BackColor = Color.FromArgb(222, 32, 38);
			_SelectedSplitContainer.Panel1.BackColor = Color.FromArgb(109, 141, 32);
			_BackColor = Color.FromArgb(240, 248, 255);
			_SelectedBackColor = Color.FromArgb(131, 147, 154);
			// Clears the designer's image so the warning only appears once ChangeSelectionProgress
			// finds an overrun.
			_SelectedLabel.Image = null;
			_WarningImage = DALRINOR.WinForms.Controls.Utilities.RescaleImageForHighDPI(Road.Properties.Resources.warning1, this);

		}
		public PlannerDataManager DataManager {
			[DebuggerStepThrough]
			get { return _DataManager; }
			set {
				// Unhooks all three handlers from the old manager before hooking the new one, so
				// events are never handled twice. Dispose assigns null here, which leaves the
				// control detached.
				if (_DataManager != value) {
					if (_DataManager != null) {
						_DataManager.CurrentPlanChanged -= _DataManager_CurrentPlanChanged;
						_DataManager.SelectionChanged -= _DataManager_SelectionChanged;
						_DataManager.UserSettings.DisplayChanged -= StrategyModuleSettings_DisplayChanged;
					}
					_DataManager = value;
					if (_DataManager != null) {
						_DataManager.CurrentPlanChanged += _DataManager_CurrentPlanChanged;
						_DataManager.SelectionChanged += _DataManager_SelectionChanged;
						_DataManager.UserSettings.DisplayChanged += StrategyModuleSettings_DisplayChanged;

					}

				}
			}
		}
		public Plan Plan {
			[DebuggerStepThrough]
			get { return _Plan; }
			set {
				if (_Plan != value) {
					_Plan = value;
					// A null value throws here, because Treatment is read at once.
					_TreatmentLabel.Text = _Plan.Treatment.Name;
					char[] delimiters = { '|' };
					string[] args = _Plan.Treatment.TreatmentGridName.Split(delimiters);
					// Assumes TreatmentGridName is '|'-separated and holds a part containing
					// "Range". Without one, the trigger text is left empty.
					PlanToolTip.SetToolTip(_TreatmentLabel, "Trigger " + (args.Where(item => item.Contains("Range")).FirstOrDefault() ?? string.Empty).Replace("=>", "Reset:"));
					_SelectedLaneMiles = default(decimal); //reset the current to 0
					// Plan years count from 1, so with a base year of 10 and plan year 3 the
					// projects of year 12 are summed.
					var year = _Plan.Strategy.BaseYear + _Plan.Year - 1;
					// Only projects matching this plan's treatment, subtype and computed year
					// contribute; _DataManager must already be set.
					foreach (var item in _DataManager.Planner.Projects.Where(x => x.TreatmentID == _Plan.Treatment.TreatmentID && x.SubTypeID == _Plan.SubTypeID && x.Year == year).ToList()) {
						if (item != null && item.Segments != null && item.Segments.Count > 0) {
							var vareaz = item.Segments.Sum(x => x.LaneMiles);
							this._SelectedLaneMiles = this._SelectedLaneMiles + vareaz;
						}
					}
					// The bar must be sized before UpdateLabels, which may hide it when the plan
					// has no strategy.
					ChangeSelectionProgress(_SelectedLaneMiles, _Plan.LaneMiles);
					UpdateLabels();
					if (DataManager.CurrentPlan == _Plan) {
						_TableLayoutPanel.BackColor = _SelectedBackColor;
					} else {
						_TableLayoutPanel.BackColor = _BackColor;
					}
				}
			}
		}
		private void _DataManager_SelectionChanged(object sender, EventArgs e) {
			// Returns early while HushHelper reports this control as hushed.
			if (HushHelper.IsKeyHushed(this)) {
				return;
			}
			UpdateControls();
		}
		private void _DataManager_CurrentPlanChanged(object sender, EventArgs e) {
			if (HushHelper.IsKeyHushed(this)) {
				return;
			}

			// Every card hears this event, so each one sets its own highlight by comparing its
			// plan with the current plan.
			if (DataManager.CurrentPlan == _Plan) {
				_TableLayoutPanel.BackColor = _SelectedBackColor;
			} else {
				_TableLayoutPanel.BackColor = _BackColor;
			}
		}
		private void _PrintPlanToolStripMenuItem_Click(object sender, EventArgs e) {
            _DataManager.OnPrintPlanRequest();
		}
		private void _SelectedSplitContainer_Layout(object sender, LayoutEventArgs e) {
			_SelectedSplitContainer.Region = PlannerDataManager.GetRoundedRectagle(_SelectedSplitContainer.ClientRectangle, 10);
			_SelectedSplitContainer.Invalidate();
		}
		private void StrategyModuleSettings_DisplayChanged(object sender, EventArgs e) {
			UpdateLabels();
		}
		private void _TableLayoutPanel_MouseDown(object sender, MouseEventArgs e) {
            // Any failure while changing the current plan is shown to the user, and the cursor is
            // restored in every case.
            try {
                Cursor.Current = Cursors.WaitCursor;
                // Selects the plan before the right-click menu opens, so Print Plan acts on this
                // card's plan.
                _DataManager.CurrentPlan = _Plan;
                if (e.Button == MouseButtons.Right) {
                    _ContextMenuStrip.Show(Cursor.Position);
                }
            } catch (Exception ex) {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
            } finally {
                Cursor.Current = Cursors.Default;
            }
		}
		protected override void OnParentFontChanged(EventArgs e) {
			base.OnParentFontChanged(e);
			DALRINOR.WinForms.Controls.Utilities.SetFontForAllControls(this, Parent.Font);
		}
		private void ChangeSelectionProgress(decimal selectedMiles, decimal definedMiles) {
			// A hidden bar is left untouched, so cards without a strategy skip all of this.
			if (!_SelectedSplitContainer.Visible) { return; }
			try {
				int w = _SelectedSplitContainer.Width;
				double definedMilesg = (double)definedMiles;
				double selectedMilesh = (double)selectedMiles;
				if (selectedMilesh > 0) {
					_SelectedSplitContainer.Panel1Collapsed = false;
				}
				else {
					_SelectedSplitContainer.Panel1Collapsed = true;
				}
				// definedMiles of zero gives a percent of 0, and the catch
				// block absorbs any failure that follows.
				double percent = definedMilesg > 0 ? selectedMilesh / definedMilesg : 0;
				// Bar width is proportional to the selection. For example, with a width of 167 and
				// 7.5 selected of 10 defined, the percent is 0.75 and the splitter lands at 125.
				// Over 100% the distance is held within the limits the bar allows.
				int newSplitDistance = (int)(w * (percent));
				newSplitDistance = Math.Max(_SelectedSplitContainer.Panel1MinSize, Math.Min(newSplitDistance, w - _SelectedSplitContainer.Panel2MinSize - _SelectedSplitContainer.SplitterWidth));
				_SelectedSplitContainer.SplitterDistance = newSplitDistance;
				int intPercent = (int)(percent * 100);
				// Clamped at 0 when the selection is over 100%, while notSelectedMiles goes
				// negative in that case.
				int notSelectedPercent = 100 - intPercent;
				if (notSelectedPercent < 0) { notSelectedPercent = 0; }
				double notSelectedMiles = definedMilesg - selectedMilesh;
				string completed = string.Empty;
				// Between 40% and 60% both labels carry their word, and outside that range only
				// the wider segment does, since it has room for the extra line.
				if (intPercent >= 40) { completed = "Completed" + System.Environment.NewLine; }
				string remaining = string.Empty;
				if (intPercent <= 60) { remaining = "Remaining" + System.Environment.NewLine; }
				_SelectedLabel.Text = String.Format("{0}%" + System.Environment.NewLine + "{2}{1}", intPercent.ToString(), selectedMilesh.ToString("0.000"), completed);
				_NotSelectedLabel.Text = String.Format("{0}%" + System.Environment.NewLine + "{2}{1}", notSelectedPercent.ToString(), notSelectedMiles.ToString("0.000"), remaining);
				// After the visible labels are set, both words are forced on so the tooltips
				// always include them.
				completed = "Completed" + System.Environment.NewLine;
				remaining = "Remaining" + System.Environment.NewLine;

				// At or over the target the red segment is collapsed. With 10.6 selected of 10
				// defined, the overrun ratio is 0.06, which shows the warning.
				if (selectedMilesh >= definedMilesg && definedMilesg > 0) {
					_SelectedSplitContainer.Panel2Collapsed = true;
					if ((selectedMilesh - definedMilesg) / definedMilesg >= .05) {
						_SelectedLabel.Image = _WarningImage;
						PlanToolTip.SetToolTip(_SelectedLabel, "Over by 5% or more.");
					}
					else {
						_SelectedLabel.Image = null;
						PlanToolTip.SetToolTip(_SelectedLabel, String.Format("{0}%" + System.Environment.NewLine + "{2}{1}", intPercent.ToString(), selectedMilesh.ToString("0.000"), completed));
					}
				}
				else {
					_SelectedSplitContainer.Panel2Collapsed = false;
					_SelectedLabel.Image = null;
					PlanToolTip.SetToolTip(_SelectedLabel, String.Format("{0}%" + System.Environment.NewLine + "{2}{1}", intPercent.ToString(), selectedMilesh.ToString("0.000"), completed));
				}
				PlanToolTip.SetToolTip(_NotSelectedLabel, String.Format("{0}%" + System.Environment.NewLine + "{2}{1}", notSelectedPercent.ToString(), notSelectedMiles.ToString("0.000"), remaining));

			}
			catch (Exception) {
				//catch it and do nothing; this is called in a few cases we dont want to worry about.
			}
		}
		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);
			// Clips the whole card to a rectangle with rounded corners of radius 10, and is redone
			// on every size change.
			this.Region = PlannerDataManager.GetRoundedRectagle(this.ClientRectangle, 10);
			this.Invalidate();
		}
		private void UpdateControls() {
			// Only the current plan's card recomputes, and it sums every project in
			// CurrentProjects without filtering by treatment or year.
			if (DataManager.CurrentPlan == _Plan && DataManager.CurrentProject != null && DataManager.CurrentProject.Segments != null) {
				_SelectedLaneMiles = default(decimal); //reset the current to 0
				var baseYear = _Plan.Strategy.BaseYear;
				var year = _Plan.Year;
				foreach(var item in _DataManager.CurrentProjects) {
					if (item != null && item.Segments != null && item.Segments.Count > 0) {
							_SelectedLaneMiles += item.Segments.Sum(x => x.LaneMiles);
					}
				}
				ChangeSelectionProgress(_SelectedLaneMiles, _Plan.LaneMiles);
				UpdateLabels();
			}
		}
		private void UpdateLabels() {
			string unitDisplay = "Lane Mi.";
			_SelectedLaneMilesLabel.Text = _SelectedLaneMiles.ToString("0.000") + " Selected (" + unitDisplay + ")";
			_DefinedLaneMilesLabel.Text = _Plan.LaneMiles.ToString("0.000") + " Defined (" + unitDisplay + ")";

			var costOfSelected = _Plan.CostPerLaneMile * _SelectedLaneMiles;
			// Defaulting to show the miles when creating new plans. Changing to only show when Automated Plans Only.  
			if (_Plan.StrategyID <= 0) {
				// The "{0:C0}" format writes currency with no decimals, so a cost per lane mile of
				// 20000 times 2.5 selected miles shows 50000 in the current culture's currency.
				_DefinedLaneMilesLabel.Text = String.Format("{0:C0}", costOfSelected) + " Selected";
				_SelectedSplitContainer.Visible = false;
				return;
			}

			// With the budget display setting on, both labels show costs instead of miles.
			if(DataManager.UserSettings.PlannerDisplayBudget) {
				_SelectedLaneMilesLabel.Text = String.Format("{0:C0}", costOfSelected) + " Selected";
				var costOfDefined = _Plan.CostPerLaneMile * _Plan.LaneMiles;
				_DefinedLaneMilesLabel.Text = String.Format("{0:C0}", costOfDefined) + " Defined";
			}
		}
	}
}
