/*
 * A modal dialog that collects a date, an editor identifier, three ratings and a memo for
 * resetting a previous inventory based rating. The constructor fills an inner IBRReset object with
 * the given date and editor, sets every rating to Undefined and the memo to empty, and then calls
 * PopulateGrid. PopulateGrid binds each field of that object by name to a row of the property
 * grid, so edits in the grid are written straight onto the object. Save and Cancel set
 * DialogResult and close the form. The read-only properties then expose the edited values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
	public class IBRResetForm : RSLDCBaseForm
	{
		public class IBRReset
		{
			public IBRRatingsReset DrainageRating { get; set; }

			public DateTime Date { get; set; }

			public string EditedBy { get; set; }

			public string Memo { get; set; }

			public IBRRatingsReset StructureRating { get; set; }

			public IBRRatingsReset WidthRating { get; set; }
		}

		[TypeConverter(typeof (EnumDescriptionTypeConverter<IBRRatingsReset>))]
		public enum IBRRatingsReset : byte
		{
			/// <summary>
			/// Zero is the starting value for every rating and, per its description, means the
			/// previous rating is carried forward.
			/// </summary>
			[Description("Rating not changed. Carry previous rating forward.")] Undefined = 0,

			Poor = 1,

			Fair = 2,

			Good = 3
		}

		/// <summary>
		/// These negative values are the grid identifiers for the rows; the root category is
		/// appended with identifier 0.
		/// </summary>
		private enum Fields
		{
			Date = -1,
			EditedBy = -2,
			DrainageRating = -3,
			WidthRating = -4,
			StructureRating = -5,
			Memo = -6
		}

		private IBRReset _IBRReset;

		private IContainer components;

		private Button _CancelButton;
		private Button _SaveButton;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private TableLayoutPanel _RooTableLayoutPanel;

		/// <param name="date"></param>
		/// <param name="editedBy"></param>
		public IBRResetForm(DateTime date, string editedBy)
		{
			InitializeComponent();

		    _CancelButton.Image = Shared.Properties.Resources.cancel;
            _SaveButton.Image = Shared.Properties.Resources.accept;

			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

			_IBRReset = new IBRReset();
			_IBRReset.Date = date;
			_IBRReset.EditedBy = editedBy;
			// Starting at Undefined means a rating the user leaves untouched reads as unchanged.
			_IBRReset.DrainageRating = IBRRatingsReset.Undefined;
			_IBRReset.StructureRating = IBRRatingsReset.Undefined;
			_IBRReset.WidthRating = IBRRatingsReset.Undefined;
			_IBRReset.Memo = "";
			PopulateGrid();
		}

		public DateTime Date
		{
			get { return _IBRReset.Date; }
		}


		/// <summary>
		/// The cast converts by numeric value, so Fair (2) becomes whichever IBRRatings member has
		/// the value 2, and Undefined becomes the member with the value 0.
		/// </summary>
		public IBRRatings WidthRating { get { return (IBRRatings)_IBRReset.WidthRating; } }

		public IBRRatings StructureRating { get { return (IBRRatings)_IBRReset.StructureRating; } }

		public IBRRatings DrainageRating { get { return (IBRRatings)_IBRReset.DrainageRating; } }

		public string Memo
		{
			get { return _IBRReset.Memo; }
		}

		public string EditedBy
		{
			get { return _IBRReset.EditedBy; }
		}

		private void _CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void PopulateGrid()
		{          
			// Clearing first keeps a repeated call from appending a second copy of every row.
			_SmartPropertyGrid.Clear();

            PropertyEnumerator propertyEnumeratorCategoryWeatherEvent = _SmartPropertyGrid.AppendRootCategory(0, "Reset Previous Inventory Based Rating (IBR)");   //IBR is short for inventory based rating.

			var dateValue = _SmartPropertyGrid.AppendProperty(propertyEnumeratorCategoryWeatherEvent, (int)Fields.Date, "Date", _IBRReset, "Date", "The date of the rating.");
            // The range runs from 1900-01-01 to 2100-12-31, but the next line makes the row
            // read-only, so the date passed to the constructor is shown and cannot be edited.
            dateValue.Property.Value.Validator = new PropertyValidatorMinMaxEx(Convert.ToDateTime("1900-01-01"), Convert.ToDateTime("2100-12-31"));
			dateValue.SetPropertyReadOnly();

		    _SmartPropertyGrid.AppendProperty(propertyEnumeratorCategoryWeatherEvent, (int)Fields.WidthRating, "Width Rating", _IBRReset, "WidthRating", "If treatment is relevant, the width rating after completion.");
			_SmartPropertyGrid.AppendProperty(propertyEnumeratorCategoryWeatherEvent, (int)Fields.DrainageRating, "Drainage Rating", _IBRReset, "DrainageRating", "If treatment is relevant, the drainage rating after completion.");
			_SmartPropertyGrid.AppendProperty(propertyEnumeratorCategoryWeatherEvent, (int)Fields.StructureRating, "Structure Rating", _IBRReset, "StructureRating", "If treatment is relevant, the structure rating after completion.");	
			_SmartPropertyGrid.AppendProperty(propertyEnumeratorCategoryWeatherEvent, (int) Fields.EditedBy, "Edited By", _IBRReset, "EditedBy", "An identifier for the person entering the rating.");
						
			// The memo gets a text box editor, a multiline look and three times the normal row
			// height, so longer notes can be typed in place.
			var memoProp = _SmartPropertyGrid.AppendProperty(propertyEnumeratorCategoryWeatherEvent, (int)Fields.Memo, "Memo", _IBRReset, "Memo", "Anything related to the rating that is not covered by the existing fields.", new[] { new EditorAttribute(typeof(TextBoxEditor), typeof(UITypeEditor))});
			memoProp.Property.Look = new PropertyMultilineEditLook();
			memoProp.Property.HeightMultiplier = 3;
			
			_SmartPropertyGrid.AdjustLabelColumn();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Nothing in this class assigns components, so the null check stops Dispose from
            // throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-column, two-row table: the grid fills row 0 across both columns, and the
        /// two buttons share row 1, anchored right.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IBRResetForm));
            _RooTableLayoutPanel = new TableLayoutPanel();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _CancelButton = new Button();
            _SaveButton = new Button();
            _RooTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)_SmartPropertyGrid).BeginInit();
            SuspendLayout();
            // 
            // _RooTableLayoutPanel
            // 
            _RooTableLayoutPanel.ColumnCount = 2;
            _RooTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _RooTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _RooTableLayoutPanel.Controls.Add(_SmartPropertyGrid, 0, 0);
            _RooTableLayoutPanel.Controls.Add(_CancelButton, 0, 1);
            _RooTableLayoutPanel.Controls.Add(_SaveButton, 0, 1);
            _RooTableLayoutPanel.Dock = DockStyle.Fill;
            _RooTableLayoutPanel.Location = new Point(0, 0);
            _RooTableLayoutPanel.Name = "_RooTableLayoutPanel";
            _RooTableLayoutPanel.RowCount = 2;
            _RooTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _RooTableLayoutPanel.RowStyles.Add(new RowStyle());
            _RooTableLayoutPanel.Size = new Size(394, 390);
            _RooTableLayoutPanel.TabIndex = 10;
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = BorderStyle.None;
            _RooTableLayoutPanel.SetColumnSpan(_SmartPropertyGrid, 2);
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            _SmartPropertyGrid.Dock = DockStyle.Fill;
            _SmartPropertyGrid.GridColor = Color.LightSteelBlue;
            _SmartPropertyGrid.Location = new Point(3, 3);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            _SmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new Size(388, 351);
            _SmartPropertyGrid.TabIndex = 4;
            _SmartPropertyGrid.TabKeyNavigationMode = (VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes)2;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            // 
            // _CancelButton
            // 
            _CancelButton.Anchor = AnchorStyles.Right;
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new Point(316, 360);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(75, 27);
            _CancelButton.TabIndex = 7;
            _CancelButton.Text = "Cancel";
            _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            _CancelButton.Click += new EventHandler(_CancelButton_Click);
            // 
            // _SaveButton
            // 
            _SaveButton.Anchor = AnchorStyles.Right;
            _SaveButton.Location = new Point(235, 360);
            _SaveButton.Name = "_SaveButton";
            _SaveButton.Size = new Size(75, 27);
            _SaveButton.TabIndex = 8;
            _SaveButton.Text = "Save";
            _SaveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _SaveButton.UseVisualStyleBackColor = true;
            _SaveButton.Click += new EventHandler(_SaveButton_Click);
            // 
            // IBRResetForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(394, 390);
            Controls.Add(_RooTableLayoutPanel);
            ImeMode = ImeMode.Off;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "IBRResetForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Reset IBR";
            _RooTableLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)_SmartPropertyGrid).EndInit();
            ResumeLayout(false);
        }
    }
}
