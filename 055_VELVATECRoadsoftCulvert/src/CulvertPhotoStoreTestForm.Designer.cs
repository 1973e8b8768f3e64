namespace VELVATEC.Roadsoft.Culvert
{
	partial class CulvertPhotoStoreTestForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this._ModuleTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this._ModuleComboBox = new System.Windows.Forms.ComboBox();
			this._RootTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._QueryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._DateTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._DateCheckBox = new System.Windows.Forms.CheckBox();
			this._QueryDate = new System.Windows.Forms.DateTimePicker();
			this._DateRangeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._DateRangeCheckbox = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this._StartDatePicker = new System.Windows.Forms.DateTimePicker();
			this._EndDatePicker = new System.Windows.Forms.DateTimePicker();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this._QueryFeatureIDTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this._QueryFSIDTextBox = new System.Windows.Forms.TextBox();
			this._QueryGUIDTextBox = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this._SearchButton = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this._DateTakenTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._DateTakenCheckBox = new System.Windows.Forms.CheckBox();
			this._QueryDateTakenPicker = new System.Windows.Forms.DateTimePicker();
			this._DateTakenRangeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._DateTakenRangeCheckBox = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this._StartDateTakenPicker = new System.Windows.Forms.DateTimePicker();
			this._EndDateTakenPicker = new System.Windows.Forms.DateTimePicker();
			this.label17 = new System.Windows.Forms.Label();
			this._QueryAlbumIDTextBox = new System.Windows.Forms.TextBox();
			this._SearchPSButton = new System.Windows.Forms.Button();
			this.label19 = new System.Windows.Forms.Label();
			this._QueryPSIDTextBox = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this._QuerySurveyIDTextbox = new System.Windows.Forms.TextBox();
			this._QueryLocationCombobox = new System.Windows.Forms.ComboBox();
			this._SearchCPSButton = new System.Windows.Forms.Button();
			this._AddTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._MakeCPSFileButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this._FileChooser = new DALRINOR.WinForms.Controls.FileDirectoryChooser();
			this.label2 = new System.Windows.Forms.Label();
			this._AddFSButton = new System.Windows.Forms.Button();
			this._AddFeatureIDTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this._AddToModuleTextBox = new System.Windows.Forms.TextBox();
			this._AddPSButton = new System.Windows.Forms.Button();
			this.label18 = new System.Windows.Forms.Label();
			this._AddAlbumIDTextBox = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this._AddSurveyIDTextBox = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this._AddLocationCombobox = new System.Windows.Forms.ComboBox();
			this._AddCPSButton = new System.Windows.Forms.Button();
			this._EditPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this._SaveChangesButton = new System.Windows.Forms.Button();
			this._DeleteButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._ResultsListBox = new System.Windows.Forms.ListBox();
			this._ThumbnailPictureBox = new System.Windows.Forms.PictureBox();
			this._ModuleTableLayoutPanel.SuspendLayout();
			this._RootTableLayoutPanel.SuspendLayout();
			this._QueryTableLayoutPanel.SuspendLayout();
			this._DateTableLayoutPanel.SuspendLayout();
			this._DateRangeTableLayoutPanel.SuspendLayout();
			this._DateTakenTableLayoutPanel.SuspendLayout();
			this._DateTakenRangeTableLayoutPanel.SuspendLayout();
			this._AddTableLayoutPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ThumbnailPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _ModuleTableLayoutPanel
			// 
			this._ModuleTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._ModuleTableLayoutPanel.AutoSize = true;
			this._ModuleTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ModuleTableLayoutPanel.ColumnCount = 2;
			this._ModuleTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._ModuleTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._ModuleTableLayoutPanel.Controls.Add(this.label1, 0, 0);
			this._ModuleTableLayoutPanel.Controls.Add(this._ModuleComboBox, 1, 0);
			this._ModuleTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
			this._ModuleTableLayoutPanel.Name = "_ModuleTableLayoutPanel";
			this._ModuleTableLayoutPanel.RowCount = 1;
			this._ModuleTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._ModuleTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this._ModuleTableLayoutPanel.Size = new System.Drawing.Size(260, 27);
			this._ModuleTableLayoutPanel.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Module:";
			// 
			// _ModuleComboBox
			// 
			this._ModuleComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._ModuleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ModuleComboBox.FormattingEnabled = true;
			this._ModuleComboBox.Location = new System.Drawing.Point(54, 3);
			this._ModuleComboBox.Name = "_ModuleComboBox";
			this._ModuleComboBox.Size = new System.Drawing.Size(203, 21);
			this._ModuleComboBox.TabIndex = 1;
			this._ModuleComboBox.SelectedIndexChanged += new System.EventHandler(this._ModuleComboBox_SelectedIndexChanged);
			// 
			// _RootTableLayoutPanel
			// 
			this._RootTableLayoutPanel.ColumnCount = 2;
			this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._RootTableLayoutPanel.Controls.Add(this._QueryTableLayoutPanel, 0, 1);
			this._RootTableLayoutPanel.Controls.Add(this._AddTableLayoutPanel, 1, 0);
			this._RootTableLayoutPanel.Controls.Add(this._DeleteButton, 1, 3);
			this._RootTableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 2);
			this._RootTableLayoutPanel.Controls.Add(this._ModuleTableLayoutPanel, 0, 0);
			this._RootTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._RootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
			this._RootTableLayoutPanel.RowCount = 4;
			this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._RootTableLayoutPanel.Size = new System.Drawing.Size(831, 990);
			this._RootTableLayoutPanel.TabIndex = 1;
			// 
			// _QueryTableLayoutPanel
			// 
			this._QueryTableLayoutPanel.AutoSize = true;
			this._QueryTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._QueryTableLayoutPanel.ColumnCount = 2;
			this._QueryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._QueryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._QueryTableLayoutPanel.Controls.Add(this._DateTableLayoutPanel, 1, 4);
			this._QueryTableLayoutPanel.Controls.Add(this._DateRangeTableLayoutPanel, 1, 5);
			this._QueryTableLayoutPanel.Controls.Add(this.label4, 0, 0);
			this._QueryTableLayoutPanel.Controls.Add(this.label6, 0, 1);
			this._QueryTableLayoutPanel.Controls.Add(this._QueryFeatureIDTextBox, 1, 1);
			this._QueryTableLayoutPanel.Controls.Add(this.label7, 0, 2);
			this._QueryTableLayoutPanel.Controls.Add(this.label8, 0, 3);
			this._QueryTableLayoutPanel.Controls.Add(this._QueryFSIDTextBox, 1, 2);
			this._QueryTableLayoutPanel.Controls.Add(this._QueryGUIDTextBox, 1, 3);
			this._QueryTableLayoutPanel.Controls.Add(this.label12, 0, 4);
			this._QueryTableLayoutPanel.Controls.Add(this._SearchButton, 1, 6);
			this._QueryTableLayoutPanel.Controls.Add(this.label13, 0, 8);
			this._QueryTableLayoutPanel.Controls.Add(this._DateTakenTableLayoutPanel, 1, 8);
			this._QueryTableLayoutPanel.Controls.Add(this._DateTakenRangeTableLayoutPanel, 1, 9);
			this._QueryTableLayoutPanel.Controls.Add(this.label17, 0, 10);
			this._QueryTableLayoutPanel.Controls.Add(this._QueryAlbumIDTextBox, 1, 10);
			this._QueryTableLayoutPanel.Controls.Add(this._SearchPSButton, 1, 11);
			this._QueryTableLayoutPanel.Controls.Add(this.label19, 0, 7);
			this._QueryTableLayoutPanel.Controls.Add(this._QueryPSIDTextBox, 1, 7);
			this._QueryTableLayoutPanel.Controls.Add(this.label22, 0, 12);
			this._QueryTableLayoutPanel.Controls.Add(this.label23, 0, 13);
			this._QueryTableLayoutPanel.Controls.Add(this._QuerySurveyIDTextbox, 1, 12);
			this._QueryTableLayoutPanel.Controls.Add(this._QueryLocationCombobox, 1, 13);
			this._QueryTableLayoutPanel.Controls.Add(this._SearchCPSButton, 1, 14);
			this._QueryTableLayoutPanel.Location = new System.Drawing.Point(3, 36);
			this._QueryTableLayoutPanel.Name = "_QueryTableLayoutPanel";
			this._QueryTableLayoutPanel.RowCount = 15;
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._QueryTableLayoutPanel.Size = new System.Drawing.Size(260, 501);
			this._QueryTableLayoutPanel.TabIndex = 2;
			// 
			// _DateTableLayoutPanel
			// 
			this._DateTableLayoutPanel.AutoSize = true;
			this._DateTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._DateTableLayoutPanel.ColumnCount = 2;
			this._DateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._DateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._DateTableLayoutPanel.Controls.Add(this._DateCheckBox, 0, 0);
			this._DateTableLayoutPanel.Controls.Add(this._QueryDate, 1, 0);
			this._DateTableLayoutPanel.Location = new System.Drawing.Point(73, 94);
			this._DateTableLayoutPanel.Name = "_DateTableLayoutPanel";
			this._DateTableLayoutPanel.RowCount = 1;
			this._DateTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._DateTableLayoutPanel.Size = new System.Drawing.Size(121, 26);
			this._DateTableLayoutPanel.TabIndex = 2;
			// 
			// _DateCheckBox
			// 
			this._DateCheckBox.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._DateCheckBox.AutoSize = true;
			this._DateCheckBox.Location = new System.Drawing.Point(3, 6);
			this._DateCheckBox.Name = "_DateCheckBox";
			this._DateCheckBox.Size = new System.Drawing.Size(15, 14);
			this._DateCheckBox.TabIndex = 0;
			this._DateCheckBox.UseVisualStyleBackColor = true;
			this._DateCheckBox.CheckedChanged += new System.EventHandler(this._DateCheckBox_CheckedChanged);
			// 
			// _QueryDate
			// 
			this._QueryDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._QueryDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._QueryDate.Location = new System.Drawing.Point(24, 3);
			this._QueryDate.Name = "_QueryDate";
			this._QueryDate.Size = new System.Drawing.Size(94, 20);
			this._QueryDate.TabIndex = 11;
			// 
			// _DateRangeTableLayoutPanel
			// 
			this._DateRangeTableLayoutPanel.ColumnCount = 2;
			this._DateRangeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._DateRangeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._DateRangeTableLayoutPanel.Controls.Add(this._DateRangeCheckbox, 1, 0);
			this._DateRangeTableLayoutPanel.Controls.Add(this.label11, 0, 1);
			this._DateRangeTableLayoutPanel.Controls.Add(this.label9, 0, 0);
			this._DateRangeTableLayoutPanel.Controls.Add(this.label10, 1, 1);
			this._DateRangeTableLayoutPanel.Controls.Add(this._StartDatePicker, 0, 2);
			this._DateRangeTableLayoutPanel.Controls.Add(this._EndDatePicker, 1, 2);
			this._DateRangeTableLayoutPanel.Location = new System.Drawing.Point(73, 126);
			this._DateRangeTableLayoutPanel.Name = "_DateRangeTableLayoutPanel";
			this._DateRangeTableLayoutPanel.RowCount = 3;
			this._DateRangeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._DateRangeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._DateRangeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._DateRangeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._DateRangeTableLayoutPanel.Size = new System.Drawing.Size(174, 71);
			this._DateRangeTableLayoutPanel.TabIndex = 3;
			// 
			// _DateRangeCheckbox
			// 
			this._DateRangeCheckbox.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._DateRangeCheckbox.AutoSize = true;
			this._DateRangeCheckbox.Location = new System.Drawing.Point(123, 3);
			this._DateRangeCheckbox.Name = "_DateRangeCheckbox";
			this._DateRangeCheckbox.Size = new System.Drawing.Size(15, 14);
			this._DateRangeCheckbox.TabIndex = 12;
			this._DateRangeCheckbox.UseVisualStyleBackColor = true;
			this._DateRangeCheckbox.CheckedChanged += new System.EventHandler(this._DateRangeCheckbox_CheckedChanged);
			// 
			// label11
			// 
			this.label11.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label11.AutoSize = true;
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label11.Location = new System.Drawing.Point(27, 20);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(32, 13);
			this.label11.TabIndex = 9;
			this.label11.Text = "Start:";
			// 
			// label9
			// 
			this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.Location = new System.Drawing.Point(3, 7);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(79, 13);
			this.label9.TabIndex = 0;
			this.label9.Text = "Date Range:";
			// 
			// label10
			// 
			this.label10.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label10.AutoSize = true;
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label10.Location = new System.Drawing.Point(116, 20);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(29, 13);
			this.label10.TabIndex = 8;
			this.label10.Text = "End:";
			// 
			// _StartDatePicker
			// 
			this._StartDatePicker.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._StartDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._StartDatePicker.Location = new System.Drawing.Point(3, 36);
			this._StartDatePicker.Name = "_StartDatePicker";
			this._StartDatePicker.Size = new System.Drawing.Size(81, 20);
			this._StartDatePicker.TabIndex = 10;
			// 
			// _EndDatePicker
			// 
			this._EndDatePicker.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._EndDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._EndDatePicker.Location = new System.Drawing.Point(90, 36);
			this._EndDatePicker.Name = "_EndDatePicker";
			this._EndDatePicker.Size = new System.Drawing.Size(81, 20);
			this._EndDatePicker.TabIndex = 11;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(3, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(44, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Query:";
			// 
			// label6
			// 
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.Location = new System.Drawing.Point(7, 19);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 13);
			this.label6.TabIndex = 4;
			this.label6.Text = "Feature ID:";
			// 
			// _QueryFeatureIDTextBox
			// 
			this._QueryFeatureIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._QueryFeatureIDTextBox.Location = new System.Drawing.Point(73, 16);
			this._QueryFeatureIDTextBox.Name = "_QueryFeatureIDTextBox";
			this._QueryFeatureIDTextBox.Size = new System.Drawing.Size(184, 20);
			this._QueryFeatureIDTextBox.TabIndex = 5;
			this._QueryFeatureIDTextBox.TextChanged += new System.EventHandler(this._QueryFeatureIDTextBox_TextChanged);
			// 
			// label7
			// 
			this.label7.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.Location = new System.Drawing.Point(33, 45);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(34, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "FSID:";
			// 
			// label8
			// 
			this.label8.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label8.Location = new System.Drawing.Point(30, 71);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(37, 13);
			this.label8.TabIndex = 7;
			this.label8.Text = "GUID:";
			// 
			// _QueryFSIDTextBox
			// 
			this._QueryFSIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._QueryFSIDTextBox.Location = new System.Drawing.Point(73, 42);
			this._QueryFSIDTextBox.Name = "_QueryFSIDTextBox";
			this._QueryFSIDTextBox.Size = new System.Drawing.Size(184, 20);
			this._QueryFSIDTextBox.TabIndex = 8;
			this._QueryFSIDTextBox.TextChanged += new System.EventHandler(this._QueryIDTextBox_TextChanged);
			// 
			// _QueryGUIDTextBox
			// 
			this._QueryGUIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._QueryGUIDTextBox.Location = new System.Drawing.Point(73, 68);
			this._QueryGUIDTextBox.Name = "_QueryGUIDTextBox";
			this._QueryGUIDTextBox.Size = new System.Drawing.Size(184, 20);
			this._QueryGUIDTextBox.TabIndex = 9;
			this._QueryGUIDTextBox.TextChanged += new System.EventHandler(this._QueryGUIDTextBox_TextChanged);
			// 
			// label12
			// 
			this.label12.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label12.AutoSize = true;
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label12.Location = new System.Drawing.Point(34, 100);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(33, 13);
			this.label12.TabIndex = 10;
			this.label12.Text = "Date:";
			// 
			// _SearchButton
			// 
			this._SearchButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._SearchButton.Location = new System.Drawing.Point(182, 203);
			this._SearchButton.Name = "_SearchButton";
			this._SearchButton.Size = new System.Drawing.Size(75, 23);
			this._SearchButton.TabIndex = 12;
			this._SearchButton.Text = "Search FS...";
			this._SearchButton.UseVisualStyleBackColor = true;
			this._SearchButton.Click += new System.EventHandler(this._SearchFSButton_Click);
			// 
			// label13
			// 
			this.label13.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label13.AutoSize = true;
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label13.Location = new System.Drawing.Point(3, 264);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(64, 13);
			this.label13.TabIndex = 13;
			this.label13.Text = "Photo Date:";
			// 
			// _DateTakenTableLayoutPanel
			// 
			this._DateTakenTableLayoutPanel.AutoSize = true;
			this._DateTakenTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._DateTakenTableLayoutPanel.ColumnCount = 2;
			this._DateTakenTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._DateTakenTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._DateTakenTableLayoutPanel.Controls.Add(this._DateTakenCheckBox, 0, 0);
			this._DateTakenTableLayoutPanel.Controls.Add(this._QueryDateTakenPicker, 1, 0);
			this._DateTakenTableLayoutPanel.Location = new System.Drawing.Point(73, 258);
			this._DateTakenTableLayoutPanel.Name = "_DateTakenTableLayoutPanel";
			this._DateTakenTableLayoutPanel.RowCount = 1;
			this._DateTakenTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._DateTakenTableLayoutPanel.Size = new System.Drawing.Size(121, 26);
			this._DateTakenTableLayoutPanel.TabIndex = 14;
			// 
			// _DateTakenCheckBox
			// 
			this._DateTakenCheckBox.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._DateTakenCheckBox.AutoSize = true;
			this._DateTakenCheckBox.Location = new System.Drawing.Point(3, 6);
			this._DateTakenCheckBox.Name = "_DateTakenCheckBox";
			this._DateTakenCheckBox.Size = new System.Drawing.Size(15, 14);
			this._DateTakenCheckBox.TabIndex = 0;
			this._DateTakenCheckBox.UseVisualStyleBackColor = true;
			// 
			// _QueryDateTakenPicker
			// 
			this._QueryDateTakenPicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._QueryDateTakenPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._QueryDateTakenPicker.Location = new System.Drawing.Point(24, 3);
			this._QueryDateTakenPicker.Name = "_QueryDateTakenPicker";
			this._QueryDateTakenPicker.Size = new System.Drawing.Size(94, 20);
			this._QueryDateTakenPicker.TabIndex = 11;
			// 
			// _DateTakenRangeTableLayoutPanel
			// 
			this._DateTakenRangeTableLayoutPanel.ColumnCount = 2;
			this._DateTakenRangeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._DateTakenRangeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._DateTakenRangeTableLayoutPanel.Controls.Add(this._DateTakenRangeCheckBox, 1, 0);
			this._DateTakenRangeTableLayoutPanel.Controls.Add(this.label14, 0, 1);
			this._DateTakenRangeTableLayoutPanel.Controls.Add(this.label15, 0, 0);
			this._DateTakenRangeTableLayoutPanel.Controls.Add(this.label16, 1, 1);
			this._DateTakenRangeTableLayoutPanel.Controls.Add(this._StartDateTakenPicker, 0, 2);
			this._DateTakenRangeTableLayoutPanel.Controls.Add(this._EndDateTakenPicker, 1, 2);
			this._DateTakenRangeTableLayoutPanel.Location = new System.Drawing.Point(73, 290);
			this._DateTakenRangeTableLayoutPanel.Name = "_DateTakenRangeTableLayoutPanel";
			this._DateTakenRangeTableLayoutPanel.RowCount = 3;
			this._DateTakenRangeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._DateTakenRangeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._DateTakenRangeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._DateTakenRangeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._DateTakenRangeTableLayoutPanel.Size = new System.Drawing.Size(174, 71);
			this._DateTakenRangeTableLayoutPanel.TabIndex = 15;
			// 
			// _DateTakenRangeCheckBox
			// 
			this._DateTakenRangeCheckBox.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._DateTakenRangeCheckBox.AutoSize = true;
			this._DateTakenRangeCheckBox.Location = new System.Drawing.Point(123, 3);
			this._DateTakenRangeCheckBox.Name = "_DateTakenRangeCheckBox";
			this._DateTakenRangeCheckBox.Size = new System.Drawing.Size(15, 14);
			this._DateTakenRangeCheckBox.TabIndex = 12;
			this._DateTakenRangeCheckBox.UseVisualStyleBackColor = true;
			// 
			// label14
			// 
			this.label14.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label14.AutoSize = true;
			this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label14.Location = new System.Drawing.Point(27, 20);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(32, 13);
			this.label14.TabIndex = 9;
			this.label14.Text = "Start:";
			// 
			// label15
			// 
			this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label15.AutoSize = true;
			this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label15.Location = new System.Drawing.Point(3, 7);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(79, 13);
			this.label15.TabIndex = 0;
			this.label15.Text = "Date Range:";
			// 
			// label16
			// 
			this.label16.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label16.AutoSize = true;
			this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label16.Location = new System.Drawing.Point(116, 20);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(29, 13);
			this.label16.TabIndex = 8;
			this.label16.Text = "End:";
			// 
			// _StartDateTakenPicker
			// 
			this._StartDateTakenPicker.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._StartDateTakenPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._StartDateTakenPicker.Location = new System.Drawing.Point(3, 36);
			this._StartDateTakenPicker.Name = "_StartDateTakenPicker";
			this._StartDateTakenPicker.Size = new System.Drawing.Size(81, 20);
			this._StartDateTakenPicker.TabIndex = 10;
			// 
			// _EndDateTakenPicker
			// 
			this._EndDateTakenPicker.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._EndDateTakenPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._EndDateTakenPicker.Location = new System.Drawing.Point(90, 36);
			this._EndDateTakenPicker.Name = "_EndDateTakenPicker";
			this._EndDateTakenPicker.Size = new System.Drawing.Size(81, 20);
			this._EndDateTakenPicker.TabIndex = 11;
			// 
			// label17
			// 
			this.label17.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label17.AutoSize = true;
			this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label17.Location = new System.Drawing.Point(14, 370);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(53, 13);
			this.label17.TabIndex = 16;
			this.label17.Text = "Album ID:";
			// 
			// _QueryAlbumIDTextBox
			// 
			this._QueryAlbumIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._QueryAlbumIDTextBox.Location = new System.Drawing.Point(73, 367);
			this._QueryAlbumIDTextBox.Name = "_QueryAlbumIDTextBox";
			this._QueryAlbumIDTextBox.Size = new System.Drawing.Size(184, 20);
			this._QueryAlbumIDTextBox.TabIndex = 17;
			// 
			// _SearchPSButton
			// 
			this._SearchPSButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._SearchPSButton.Location = new System.Drawing.Point(182, 393);
			this._SearchPSButton.Name = "_SearchPSButton";
			this._SearchPSButton.Size = new System.Drawing.Size(75, 23);
			this._SearchPSButton.TabIndex = 18;
			this._SearchPSButton.Text = "Search PS...";
			this._SearchPSButton.UseVisualStyleBackColor = true;
			this._SearchPSButton.Click += new System.EventHandler(this._SearchPSButton_Click);
			// 
			// label19
			// 
			this.label19.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label19.AutoSize = true;
			this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label19.Location = new System.Drawing.Point(32, 235);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(35, 13);
			this.label19.TabIndex = 19;
			this.label19.Text = "PSID:";
			// 
			// _QueryPSIDTextBox
			// 
			this._QueryPSIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._QueryPSIDTextBox.Location = new System.Drawing.Point(73, 232);
			this._QueryPSIDTextBox.Name = "_QueryPSIDTextBox";
			this._QueryPSIDTextBox.Size = new System.Drawing.Size(184, 20);
			this._QueryPSIDTextBox.TabIndex = 20;
			// 
			// label22
			// 
			this.label22.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label22.AutoSize = true;
			this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label22.Location = new System.Drawing.Point(10, 425);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(57, 13);
			this.label22.TabIndex = 21;
			this.label22.Text = "Survey ID:";
			// 
			// label23
			// 
			this.label23.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label23.AutoSize = true;
			this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label23.Location = new System.Drawing.Point(16, 452);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(51, 13);
			this.label23.TabIndex = 22;
			this.label23.Text = "Location:";
			// 
			// _QuerySurveyIDTextbox
			// 
			this._QuerySurveyIDTextbox.Location = new System.Drawing.Point(73, 422);
			this._QuerySurveyIDTextbox.Name = "_QuerySurveyIDTextbox";
			this._QuerySurveyIDTextbox.Size = new System.Drawing.Size(65, 20);
			this._QuerySurveyIDTextbox.TabIndex = 23;
			// 
			// _QueryLocationCombobox
			// 
			this._QueryLocationCombobox.Enabled = false;
			this._QueryLocationCombobox.FormattingEnabled = true;
			this._QueryLocationCombobox.Location = new System.Drawing.Point(73, 448);
			this._QueryLocationCombobox.Name = "_QueryLocationCombobox";
			this._QueryLocationCombobox.Size = new System.Drawing.Size(184, 21);
			this._QueryLocationCombobox.TabIndex = 24;
			// 
			// _SearchCPSButton
			// 
			this._SearchCPSButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._SearchCPSButton.Location = new System.Drawing.Point(163, 475);
			this._SearchCPSButton.Name = "_SearchCPSButton";
			this._SearchCPSButton.Size = new System.Drawing.Size(94, 23);
			this._SearchCPSButton.TabIndex = 25;
			this._SearchCPSButton.Text = "Search CPS...";
			this._SearchCPSButton.UseVisualStyleBackColor = true;
			this._SearchCPSButton.Click += new System.EventHandler(this._SearchCPSButton_Click);
			// 
			// _AddTableLayoutPanel
			// 
			this._AddTableLayoutPanel.AutoSize = true;
			this._AddTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._AddTableLayoutPanel.ColumnCount = 2;
			this._AddTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._AddTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._AddTableLayoutPanel.Controls.Add(this._MakeCPSFileButton, 1, 10);
			this._AddTableLayoutPanel.Controls.Add(this.label3, 0, 2);
			this._AddTableLayoutPanel.Controls.Add(this._FileChooser, 0, 1);
			this._AddTableLayoutPanel.Controls.Add(this.label2, 0, 0);
			this._AddTableLayoutPanel.Controls.Add(this._AddFSButton, 1, 4);
			this._AddTableLayoutPanel.Controls.Add(this._AddFeatureIDTextBox, 1, 2);
			this._AddTableLayoutPanel.Controls.Add(this.label5, 0, 3);
			this._AddTableLayoutPanel.Controls.Add(this._AddToModuleTextBox, 1, 3);
			this._AddTableLayoutPanel.Controls.Add(this._AddPSButton, 1, 6);
			this._AddTableLayoutPanel.Controls.Add(this.label18, 0, 5);
			this._AddTableLayoutPanel.Controls.Add(this._AddAlbumIDTextBox, 1, 5);
			this._AddTableLayoutPanel.Controls.Add(this.label20, 0, 7);
			this._AddTableLayoutPanel.Controls.Add(this._AddSurveyIDTextBox, 1, 7);
			this._AddTableLayoutPanel.Controls.Add(this.label21, 0, 8);
			this._AddTableLayoutPanel.Controls.Add(this._AddLocationCombobox, 1, 8);
			this._AddTableLayoutPanel.Controls.Add(this._AddCPSButton, 1, 9);
			this._AddTableLayoutPanel.Controls.Add(this._EditPropertyGrid, 1, 11);
			this._AddTableLayoutPanel.Controls.Add(this._SaveChangesButton, 1, 12);
			this._AddTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._AddTableLayoutPanel.Location = new System.Drawing.Point(269, 3);
			this._AddTableLayoutPanel.Name = "_AddTableLayoutPanel";
			this._AddTableLayoutPanel.RowCount = 13;
			this._RootTableLayoutPanel.SetRowSpan(this._AddTableLayoutPanel, 2);
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._AddTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._AddTableLayoutPanel.Size = new System.Drawing.Size(559, 534);
			this._AddTableLayoutPanel.TabIndex = 2;
			// 
			// _MakeCPSFileButton
			// 
			this._MakeCPSFileButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._MakeCPSFileButton.AutoSize = true;
			this._MakeCPSFileButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._MakeCPSFileButton.Enabled = false;
			this._MakeCPSFileButton.Location = new System.Drawing.Point(390, 272);
			this._MakeCPSFileButton.Name = "_MakeCPSFileButton";
			this._MakeCPSFileButton.Padding = new System.Windows.Forms.Padding(5);
			this._MakeCPSFileButton.Size = new System.Drawing.Size(166, 33);
			this._MakeCPSFileButton.TabIndex = 6;
			this._MakeCPSFileButton.Text = "Make Select PS File CPS File";
			this._MakeCPSFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._MakeCPSFileButton.UseVisualStyleBackColor = true;
			this._MakeCPSFileButton.Click += new System.EventHandler(this._MakeCPSFileButton_Click);
			// 
			// label3
			// 
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(3, 57);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Feature ID:";
			// 
			// _FileChooser
			// 
			this._FileChooser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._AddTableLayoutPanel.SetColumnSpan(this._FileChooser, 2);
			this._FileChooser.Label = "File:";
			this._FileChooser.Location = new System.Drawing.Point(3, 16);
			this._FileChooser.MinimumSize = new System.Drawing.Size(128, 30);
			this._FileChooser.Name = "_FileChooser";
			this._FileChooser.Size = new System.Drawing.Size(553, 32);
			this._FileChooser.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(3, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(57, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Add File:";
			// 
			// _AddFSButton
			// 
			this._AddFSButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._AddFSButton.Location = new System.Drawing.Point(481, 106);
			this._AddFSButton.Name = "_AddFSButton";
			this._AddFSButton.Size = new System.Drawing.Size(75, 23);
			this._AddFSButton.TabIndex = 5;
			this._AddFSButton.Text = "Add To FS";
			this._AddFSButton.UseVisualStyleBackColor = true;
			this._AddFSButton.Click += new System.EventHandler(this._AddButton_Click);
			// 
			// _AddFeatureIDTextBox
			// 
			this._AddFeatureIDTextBox.Location = new System.Drawing.Point(69, 54);
			this._AddFeatureIDTextBox.Name = "_AddFeatureIDTextBox";
			this._AddFeatureIDTextBox.Size = new System.Drawing.Size(65, 20);
			this._AddFeatureIDTextBox.TabIndex = 4;
			// 
			// label5
			// 
			this.label5.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(18, 83);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(45, 13);
			this.label5.TabIndex = 6;
			this.label5.Text = "Module:";
			// 
			// _AddToModuleTextBox
			// 
			this._AddToModuleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._AddToModuleTextBox.Location = new System.Drawing.Point(69, 80);
			this._AddToModuleTextBox.Name = "_AddToModuleTextBox";
			this._AddToModuleTextBox.ReadOnly = true;
			this._AddToModuleTextBox.Size = new System.Drawing.Size(487, 20);
			this._AddToModuleTextBox.TabIndex = 7;
			// 
			// _AddPSButton
			// 
			this._AddPSButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._AddPSButton.Location = new System.Drawing.Point(481, 161);
			this._AddPSButton.Name = "_AddPSButton";
			this._AddPSButton.Size = new System.Drawing.Size(75, 23);
			this._AddPSButton.TabIndex = 8;
			this._AddPSButton.Text = "Add To PS";
			this._AddPSButton.UseVisualStyleBackColor = true;
			this._AddPSButton.Click += new System.EventHandler(this._AddButton_Click);
			// 
			// label18
			// 
			this.label18.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label18.AutoSize = true;
			this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label18.Location = new System.Drawing.Point(13, 138);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(50, 13);
			this.label18.TabIndex = 9;
			this.label18.Text = "AlbumID:";
			// 
			// _AddAlbumIDTextBox
			// 
			this._AddAlbumIDTextBox.Location = new System.Drawing.Point(69, 135);
			this._AddAlbumIDTextBox.Name = "_AddAlbumIDTextBox";
			this._AddAlbumIDTextBox.Size = new System.Drawing.Size(65, 20);
			this._AddAlbumIDTextBox.TabIndex = 10;
			// 
			// label20
			// 
			this.label20.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label20.AutoSize = true;
			this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label20.Location = new System.Drawing.Point(6, 193);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(57, 13);
			this.label20.TabIndex = 11;
			this.label20.Text = "Survey ID:";
			// 
			// _AddSurveyIDTextBox
			// 
			this._AddSurveyIDTextBox.Location = new System.Drawing.Point(69, 190);
			this._AddSurveyIDTextBox.Name = "_AddSurveyIDTextBox";
			this._AddSurveyIDTextBox.Size = new System.Drawing.Size(65, 20);
			this._AddSurveyIDTextBox.TabIndex = 12;
			// 
			// label21
			// 
			this.label21.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.label21.AutoSize = true;
			this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label21.Location = new System.Drawing.Point(12, 220);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(51, 13);
			this.label21.TabIndex = 13;
			this.label21.Text = "Location:";
			// 
			// _AddLocationCombobox
			// 
			this._AddLocationCombobox.FormattingEnabled = true;
			this._AddLocationCombobox.Location = new System.Drawing.Point(69, 216);
			this._AddLocationCombobox.Name = "_AddLocationCombobox";
			this._AddLocationCombobox.Size = new System.Drawing.Size(184, 21);
			this._AddLocationCombobox.TabIndex = 14;
			// 
			// _AddCPSButton
			// 
			this._AddCPSButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._AddCPSButton.Location = new System.Drawing.Point(481, 243);
			this._AddCPSButton.Name = "_AddCPSButton";
			this._AddCPSButton.Size = new System.Drawing.Size(75, 23);
			this._AddCPSButton.TabIndex = 15;
			this._AddCPSButton.Text = "Add To CPS";
			this._AddCPSButton.UseVisualStyleBackColor = true;
			this._AddCPSButton.Click += new System.EventHandler(this._AddButton_Click);
			// 
			// _EditPropertyGrid
			// 
			this._EditPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._EditPropertyGrid.HelpVisible = false;
			this._EditPropertyGrid.Location = new System.Drawing.Point(69, 311);
			this._EditPropertyGrid.Name = "_EditPropertyGrid";
			this._EditPropertyGrid.Size = new System.Drawing.Size(487, 181);
			this._EditPropertyGrid.TabIndex = 16;
			this._EditPropertyGrid.ToolbarVisible = false;
			// 
			// _SaveChangesButton
			// 
			this._SaveChangesButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._SaveChangesButton.AutoSize = true;
			this._SaveChangesButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SaveChangesButton.Enabled = false;
			this._SaveChangesButton.Location = new System.Drawing.Point(459, 498);
			this._SaveChangesButton.Name = "_SaveChangesButton";
			this._SaveChangesButton.Padding = new System.Windows.Forms.Padding(5);
			this._SaveChangesButton.Size = new System.Drawing.Size(97, 33);
			this._SaveChangesButton.TabIndex = 17;
			this._SaveChangesButton.Text = "Save Changes";
			this._SaveChangesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveChangesButton.UseVisualStyleBackColor = true;
			this._SaveChangesButton.Click += new System.EventHandler(this._SaveChangesButton_Click);
			// 
			// _DeleteButton
			// 
			this._DeleteButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._DeleteButton.AutoSize = true;
			this._DeleteButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._DeleteButton.Enabled = false;
			this._DeleteButton.Location = new System.Drawing.Point(690, 954);
			this._DeleteButton.Name = "_DeleteButton";
			this._DeleteButton.Padding = new System.Windows.Forms.Padding(5);
			this._DeleteButton.Size = new System.Drawing.Size(138, 33);
			this._DeleteButton.TabIndex = 4;
			this._DeleteButton.Text = "Delete Selected File";
			this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._DeleteButton.UseVisualStyleBackColor = true;
			this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 2;
			this._RootTableLayoutPanel.SetColumnSpan(this.tableLayoutPanel1, 2);
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this._ResultsListBox, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._ThumbnailPictureBox, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 543);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(825, 405);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// _ResultsListBox
			// 
			this._ResultsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ResultsListBox.FormattingEnabled = true;
			this._ResultsListBox.Location = new System.Drawing.Point(3, 3);
			this._ResultsListBox.Name = "_ResultsListBox";
			this._ResultsListBox.Size = new System.Drawing.Size(493, 399);
			this._ResultsListBox.TabIndex = 3;
			this._ResultsListBox.SelectedIndexChanged += new System.EventHandler(this._ResultsListBox_SelectedIndexChanged);
			this._ResultsListBox.DoubleClick += new System.EventHandler(this._ResultsListBox_DoubleClick);
			// 
			// _ThumbnailPictureBox
			// 
			this._ThumbnailPictureBox.Location = new System.Drawing.Point(502, 3);
			this._ThumbnailPictureBox.Name = "_ThumbnailPictureBox";
			this._ThumbnailPictureBox.Size = new System.Drawing.Size(320, 320);
			this._ThumbnailPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._ThumbnailPictureBox.TabIndex = 4;
			this._ThumbnailPictureBox.TabStop = false;
			// 
			// CulvertPhotoStoreTestForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(831, 990);
			this.Controls.Add(this._RootTableLayoutPanel);
			this.Name = "CulvertPhotoStoreTestForm";
			this.Text = "FileStoreTestForm";
			this.Load += new System.EventHandler(this.FileStoreTestForm_Load);
			this._ModuleTableLayoutPanel.ResumeLayout(false);
			this._ModuleTableLayoutPanel.PerformLayout();
			this._RootTableLayoutPanel.ResumeLayout(false);
			this._RootTableLayoutPanel.PerformLayout();
			this._QueryTableLayoutPanel.ResumeLayout(false);
			this._QueryTableLayoutPanel.PerformLayout();
			this._DateTableLayoutPanel.ResumeLayout(false);
			this._DateTableLayoutPanel.PerformLayout();
			this._DateRangeTableLayoutPanel.ResumeLayout(false);
			this._DateRangeTableLayoutPanel.PerformLayout();
			this._DateTakenTableLayoutPanel.ResumeLayout(false);
			this._DateTakenTableLayoutPanel.PerformLayout();
			this._DateTakenRangeTableLayoutPanel.ResumeLayout(false);
			this._DateTakenRangeTableLayoutPanel.PerformLayout();
			this._AddTableLayoutPanel.ResumeLayout(false);
			this._AddTableLayoutPanel.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._ThumbnailPictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.TableLayoutPanel _ModuleTableLayoutPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _ModuleComboBox;
		private DALRINOR.WinForms.Controls.FileDirectoryChooser _FileChooser;
		private System.Windows.Forms.TableLayoutPanel _AddTableLayoutPanel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button _AddFSButton;
		private System.Windows.Forms.TextBox _AddFeatureIDTextBox;
		private System.Windows.Forms.TableLayoutPanel _RootTableLayoutPanel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _AddToModuleTextBox;
		private System.Windows.Forms.TableLayoutPanel _QueryTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel _DateRangeTableLayoutPanel;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.DateTimePicker _StartDatePicker;
		private System.Windows.Forms.DateTimePicker _EndDatePicker;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox _QueryFeatureIDTextBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox _QueryFSIDTextBox;
		private System.Windows.Forms.TextBox _QueryGUIDTextBox;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.DateTimePicker _QueryDate;
		private System.Windows.Forms.Button _SearchButton;
		private System.Windows.Forms.ListBox _ResultsListBox;
		private System.Windows.Forms.TableLayoutPanel _DateTableLayoutPanel;
		private System.Windows.Forms.CheckBox _DateCheckBox;
		private System.Windows.Forms.CheckBox _DateRangeCheckbox;
		private System.Windows.Forms.Button _DeleteButton;
		private System.Windows.Forms.Button _AddPSButton;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TableLayoutPanel _DateTakenTableLayoutPanel;
		private System.Windows.Forms.CheckBox _DateTakenCheckBox;
		private System.Windows.Forms.DateTimePicker _QueryDateTakenPicker;
		private System.Windows.Forms.TableLayoutPanel _DateTakenRangeTableLayoutPanel;
		private System.Windows.Forms.CheckBox _DateTakenRangeCheckBox;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.DateTimePicker _StartDateTakenPicker;
		private System.Windows.Forms.DateTimePicker _EndDateTakenPicker;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox _QueryAlbumIDTextBox;
		private System.Windows.Forms.Button _SearchPSButton;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox _AddAlbumIDTextBox;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox _QueryPSIDTextBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.PictureBox _ThumbnailPictureBox;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox _AddSurveyIDTextBox;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.ComboBox _AddLocationCombobox;
		private System.Windows.Forms.Button _AddCPSButton;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.TextBox _QuerySurveyIDTextbox;
		private System.Windows.Forms.ComboBox _QueryLocationCombobox;
		private System.Windows.Forms.Button _SearchCPSButton;
		private System.Windows.Forms.Button _MakeCPSFileButton;
		private System.Windows.Forms.PropertyGrid _EditPropertyGrid;
		private System.Windows.Forms.Button _SaveChangesButton;
	}
}
