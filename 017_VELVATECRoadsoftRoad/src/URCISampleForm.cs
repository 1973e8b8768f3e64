/*
 * Edits one unsurfaced-road inspection sample, the data manager's CurrentSample, across three
 * views: a property grid of sample fields, a property grid of distress records, and a one-row
 * totals grid. A change to the width, or to a distress's severity or quantity, recomputes density
 * and deduct values on the affected distress records and saves them. ResetCalculations then
 * recomputes the sample's totals, saves the sample and rebuilds all three views. A selection
 * change in the data manager also rebuilds the views, and Dispose removes that handler.
 */
using System;
using System.Windows.Forms;

using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

using DALRINOR.Entity;
using DALRINOR.Entity.Core;
using DALRINOR.Common;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;

using VELVATEC.Roadsoft.Road.Properties;

using C1.Win.C1FlexGrid;
using DALRINOR.SmartPropertyGrid;


namespace VELVATEC.Roadsoft.Road
{
	public partial class URCISampleForm : RSLDCBaseDockableForm
	{
		private URCISampleDataManager _URCISampleDataManager = null;

		internal URCISampleForm(URCISampleDataManager dataManager)
		{
			// The populate calls below use the grid controls and read CurrentSample, so both the
			// controls and the manager must be set before them.
			InitializeComponent();


			_URCISampleDataManager = dataManager;
			_URCISampleDataManager.SampleSelectionChanged += new EventHandler(_URCISampleDataManager_SampleSelectionChanged);

			PopulateData();
			PopulateURCICalculationGrid();
			PopulateTotalsFlexGrid();
		}

		private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
		{
			object tag = e.PropertyEnum.Property.Tag;
			// Only properties given a Tag in PopulateData get handling here; untagged ones return
			// at once.
			if (tag == null)
			{
				return;
			}
			int id = e.PropertyEnum.Property.Id;
			String tagString = tag.ToString();
			if (tagString == "Width")
			{
				Int16 width = (Int16)e.PropertyEnum.Property.Value.GetValue();
				_URCISampleDataManager.CurrentSample.Width = width;
				// Area comes from the width and the BMP and EMP. Every distress record's density
				// and deduct value depend on area, so each record is recomputed and saved.
				_URCISampleDataManager.CurrentSample.Area = (Int16)URCIUtils.GetAreaInSquareFeet(_URCISampleDataManager.CurrentSample.Width, _URCISampleDataManager.CurrentSample.BMP, _URCISampleDataManager.CurrentSample.EMP);
				foreach (URCISampleData data in URCISampleData.GetSampleDataList(_URCISampleDataManager.CurrentSample.ID))
				{
					if (data.DistressType == URCI_DistressType.Dry)
					{
						// Dry distresses always get density 0, but their deduct value is still
						// computed.
						data.Density = 0;
					}
					else
					{
						data.Density = (Decimal)URCIUtils.GetDensity(_URCISampleDataManager.CurrentSample.Area, (Double)data.Quantity);
					}
					data.DeductValue = URCIUtils.GetDeductValue(data.DistressType, data.Severity, _URCISampleDataManager.CurrentSample.Area, (Double)data.Quantity);
					data.Save();
				}
				ResetCalculations();
			}
		}

		private void _URCISampleDataManager_SampleSelectionChanged(Object sender, EventArgs e)
		{
			// Rebuilds every view for the newly selected sample.
			PopulateData();
			PopulateURCICalculationGrid();
			PopulateTotalsFlexGrid();
		}

		// URCI Distress 
		#region URCI Distress 

		/// <summary>
		/// Click on one of the links. map to the proper action.
		/// </summary>
		private void _URCISmartPropertyGrid_HyperLinkPropertyClicked(Object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs e)
		{
			int id = e.PropertyEnum.Property.Id;
			// PopulateURCICalculationGrid tags the links "Add" or "Delete". A Delete link carries
			// its record's ID as Property.Id, which is what selects the record here.
			String action = e.PropertyEnum.Property.Tag.ToString();
			if (action == "Add")
			{
				using (URCIAddDistressForm distressForm = new URCIAddDistressForm(_URCISampleDataManager.CurrentSample))
				{
					distressForm.ShowDialog(this);
					// Recomputes after the dialog closes, whatever the dialog returned.
					ResetCalculations();
				}
			}
			else if (action == "Delete")
			{
				if (MessageBox.Show("Delete Distress?", "Delete Distress", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					URCISampleData data = URCISampleData.GetSampleData(id, _URCISampleDataManager.CurrentSample.ID);
					data.Delete();
					ResetCalculations();
				}
			}
		}

		private void _URCISmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
		{
			object tag = e.PropertyEnum.Property.Tag;
			if (tag == null)
			{
				return;
			}
			// PopulateURCICalculationGrid gives all child properties of a distress that distress's
			// record ID, so Id identifies the record being edited.
			Int32 sampleDataId = e.PropertyEnum.Property.Id;
			URCISampleData sampleData = URCISampleData.GetSampleData(sampleDataId, _URCISampleDataManager.CurrentSample.ID);
			String tagString = tag.ToString();
			switch (tagString)
			{
				case "Severity":
					URCI_Severity severity = (URCI_Severity)e.PropertyEnum.Property.Value.GetValue();
					// Uses the new severity with the sample area and stored quantity, computing the
					// deduct before the severity field itself is overwritten.
					sampleData.DeductValue = URCIUtils.GetDeductValue(sampleData.DistressType, severity, _URCISampleDataManager.CurrentSample.Area, (Double)sampleData.Quantity);
					sampleData.Severity = severity;
					break;
				case "Quantity":
					Decimal quantity = (Decimal)e.PropertyEnum.Property.Value.GetValue();
					// Density and deduct value are computed from the new quantity before the
					// stored quantity is replaced.
					sampleData.Density = (Decimal)URCIUtils.GetDensity(_URCISampleDataManager.CurrentSample.Area, (Double)quantity);
					sampleData.DeductValue = URCIUtils.GetDeductValue(sampleData.DistressType, sampleData.Severity, _URCISampleDataManager.CurrentSample.Area, (Double)quantity);
					sampleData.Quantity = quantity;
					break;
			}
			sampleData.Save();
			ResetCalculations();
			// ResetCalculations has rebuilt the grid, so the old enumerator is gone. The edited
			// record's property is found again by ID and expanded.
			VisualHint.SmartPropertyGrid.PropertyEnumerator findPropertyEnum = _URCISmartPropertyGrid.FindProperty(sampleDataId);
			_URCISmartPropertyGrid.ExpandProperty(findPropertyEnum, true);
		}
		#endregion URCI Distress 

		// Data
		#region Data

		private void PopulateData()
		{
			_SmartPropertyGrid.Clear();

			VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum = _SmartPropertyGrid.AppendRootCategory(0, "Location Information");
			// The segment reads as name, BMP, " - ", EMP. For example, segment "X" from 0.5 to 1.2
			// shows "X 0.5 - 1.2".
			_SmartPropertyGrid.AppendManagedProperty(rootEnum, 0, "Road Segment", typeof(String), _URCISampleDataManager.CurrentSample.PR.Name + " " + _URCISampleDataManager.CurrentSample.BMP.ToString() + " - " + _URCISampleDataManager.CurrentSample.EMP.ToString(), "").Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
			_SmartPropertyGrid.AppendProperty(rootEnum, 0, "Date", _URCISampleDataManager.CurrentSample, "InspectionDate", "");
			// This tag is the value _SmartPropertyGrid_PropertyChanged checks before recomputing
			// area.
			_SmartPropertyGrid.AppendProperty(rootEnum, 0, "Width of Sample", _URCISampleDataManager.CurrentSample, "Width", "").Property.Tag = "Width";
			// Read-only because Area is recomputed from Width.
			_SmartPropertyGrid.AppendProperty(rootEnum, 0, "Area of Sample", _URCISampleDataManager.CurrentSample, "Area", "").SetPropertyReadOnly();
			_SmartPropertyGrid.AppendProperty(rootEnum, 0, "Inspector", _URCISampleDataManager.CurrentSample, "Inspector", "");
			_SmartPropertyGrid.AppendProperty(rootEnum, 0, "Remarks", _URCISampleDataManager.CurrentSample, "Remarks", "");

			_SmartPropertyGrid.ExpandAllProperties(true);
			_SmartPropertyGrid.AdjustLabelColumn();
		}

		private void PopulateURCICalculationGrid()
		{
			_URCISmartPropertyGrid.Clear();

			VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum = _URCISmartPropertyGrid.AppendRootCategory(0, "Distress Quantity, Severity and Calculations");
			_URCISmartPropertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Add New Distress...", "").Property.Tag = "Add";
			foreach (URCISampleData data in URCISampleData.GetSampleDataList(_URCISampleDataManager.CurrentSample.ID))
			{
				// Each distress becomes a parent row whose text summarises density and deduct
				// value. Under it go Severity, Quantity and a Delete link, all carrying the
				// record's ID.
				VisualHint.SmartPropertyGrid.PropertyEnumerator dataEnum = _URCISmartPropertyGrid.AppendManagedProperty(rootEnum, data.ID, data.DistressType.ToString(), typeof(String), "Density: " + data.Density.ToString() + " - Deduct Value: " + data.DeductValue.ToString(), "");
				dataEnum.Property.Feel = _URCISmartPropertyGrid.GetRegisteredFeel("button");
				VisualHint.SmartPropertyGrid.PropertyEnumerator severityEnum = _URCISmartPropertyGrid.AppendProperty(dataEnum, data.ID, "Severity", data, "Severity", "");
				severityEnum.Property.Tag = "Severity";
				severityEnum = _URCISmartPropertyGrid.AppendProperty(dataEnum, data.ID, "Quantity", data, "Quantity", "");
				severityEnum.Property.Tag = "Quantity";
				if (data.DistressType == URCI_DistressType.Dry)
				{
					// Dry quantity is read-only, matching the zero density the width handler gives
					// Dry records.
					severityEnum.SetPropertyReadOnly();
				}
				_URCISmartPropertyGrid.AppendHyperLinkProperty(severityEnum, data.ID, "Delete Distress...", "").Property.Tag = "Delete";
				_URCISmartPropertyGrid.ExpandProperty(dataEnum, true);
			}
			_URCISmartPropertyGrid.AdjustLabelColumn();
		}

		private void PopulateTotalsFlexGrid()
		{
			_TotalsC1FlexGrid.Redraw = false;

			_TotalsC1FlexGrid.ClipSeparators = "\t\n";

			// Resets the grid to just its fixed header row. AddItem then puts four tab-separated
			// values into row 1; since column 0 is fixed, the values start there.
			_TotalsC1FlexGrid.Rows.Count = 1;
			_TotalsC1FlexGrid.Cols.Count = 4;
			_TotalsC1FlexGrid.Rows.Fixed = 1;
			_TotalsC1FlexGrid.Cols.Fixed = 1;
			_TotalsC1FlexGrid.AddItem(_URCISampleDataManager.CurrentSample.TotalDeductValue + "\t" + _URCISampleDataManager.CurrentSample.qValue + "\t" + _URCISampleDataManager.CurrentSample.URCI + "\t" + _URCISampleDataManager.CurrentSample.RatingDescription, 1);
			_TotalsC1FlexGrid.DrawMode = DrawModeEnum.OwnerDraw;

			_TotalsC1FlexGrid.Redraw = true;
			// Disabled so the totals cannot be selected or edited.
			_TotalsC1FlexGrid.Enabled = false;
		}


		private void ResetCalculations()
		{
			// qValue and TotalDeductValue must be stored first because GetURCIValues takes them as
			// input. The sample is saved before the views rebuild, so they show the saved figures.
			_URCISampleDataManager.CurrentSample.qValue = _URCISampleDataManager.CurrentSample.GetqValue();
			_URCISampleDataManager.CurrentSample.TotalDeductValue = _URCISampleDataManager.CurrentSample.GetTotalDeductValue();
			Int16 uRCI;
			String ratingDescription;

			URCIUtils.GetURCIValues(_URCISampleDataManager.CurrentSample.TotalDeductValue, _URCISampleDataManager.CurrentSample.qValue, out uRCI, out ratingDescription);
			_URCISampleDataManager.CurrentSample.URCI = uRCI;
			_URCISampleDataManager.CurrentSample.RatingDescription = ratingDescription;
			_URCISampleDataManager.CurrentSample.Save();

			PopulateURCICalculationGrid();
			PopulateTotalsFlexGrid();
			PopulateData();
		}

		#endregion Data

	}
}
