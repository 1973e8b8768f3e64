/*
 * A WinForms control that lets the user say whether the photos linked from a map layer live in a
 * local directory or at web URLs, and checks that choice against sample values read from the
 * layer. Changes to the radio buttons, the directory path, the layer field or the validation layer
 * all lead to ValidateStore. ValidateStore first sets the validity flag to false, returns early
 * when an input is missing, opens the layer if needed and confirms the field exists. It then runs
 * the file or the URI check. Both checks use up to five non-empty field values taken from
 * GetPhotostoreValues.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ReadOnlyAttribute = System.ComponentModel.ReadOnlyAttribute;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL; using VELVATEC.Roadsoft.Core; using VELVATEC.Tatuk;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

using DALRINOR.Common.PCL.RelativeFilePath;
using System.Net;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core.Plugins
{
	public class PhotoStoreLocationControl : UserControl
	{
		#region Public Events

		public event EventHandler PhotoStoreIsValidChanged;

		#endregion

		#region Public Enums

		/// <summary>
		/// Unknown is what StoreLocationType reports when neither radio button is checked; the
		/// numbers are never used arithmetically here.
		/// </summary>
		public enum StoreLocation { Unknown = -1, File = 1, URI = 2 }

		#endregion

		#region Public Properties

		//constants
		const string
			CATEGORY = "Photostore Control";

		[
		Description( "Gets the user-selected photostore path." ),
		Category( CATEGORY ),
		ReadOnly( true )
		]
		public string
		FileStoreLocation
		{
			get
			{
				// Outside File mode the getter returns the enum name, such as "URI" or "Unknown",
				// not the chooser path, so the value is not empty even with no directory chosen.
				if ( StoreLocationType != StoreLocation.File )
				{
					//we're done with this.
					return StoreLocationType.ToString();
				}

				return _FileStoreDirectoryChooser.Path;
			}
			set
			{
				_FileStoreDirectoryChooser.Path = value;
			}
		}

		[
		Description( "Gets whether the specified photostore, in combination with the PhotoStoreLayerField and ValidationMapLayer, appears to be valid" ),
		Category( CATEGORY ),
		ReadOnly( true )
		]
		public bool
		PhotostoreIsValid
		{
			[DebuggerStepThrough]
			get
			{
				return _PhotostoreIsValid;
			}
			private set
			{
				// The hook runs only when the value actually flips, so ValidateStore's reset to
				// false does not call it again when the store was already invalid.
				if ( _PhotostoreIsValid != value )
				{
					_PhotostoreIsValid = value;

					OnPhotoStoreIsValidChanged();
				}
			}
		}
		bool _PhotostoreIsValid;

		private void OnPhotoStoreIsValidChanged()
		{
		}

		[
		Description( @"Gets / Sets the field found in ValidationMapLayer that contains the photostore paths/URIs. Set this at runtime." ),
		Category( CATEGORY ),
		ReadOnly( true )
		]
		public string
		PhotostoreLayerField
		{
			[DebuggerStepThrough]
			get
			{
				return _PhotostoreLayerField;
			}
			set
			{
				// Assigning the same name again does nothing; a new name revalidates at once,
				// which can open the layer and read shapes or download URLs.
				if ( _PhotostoreLayerField != value )
				{
					_PhotostoreLayerField = value;

					ValidateStore();
				}
			}
		}
		string _PhotostoreLayerField;

		[
		Description( "Gets the type of photostore, as specified by the user via the radio buttons." ),
		Category( CATEGORY ),
		]
		public StoreLocation
		StoreLocationType
		{
			// Derived from the radio buttons every time rather than stored, so it always matches
			// the UI.
			get
			{
				if ( _PhotoFieldFileStoreRadioButton.Checked )
				{
					return StoreLocation.File;
				}
				else if ( _PhotoFieldURLRadioButton.Checked )
				{
					return StoreLocation.URI;
				}
				else
				{
					return StoreLocation.Unknown;
				}
			}
			set
			{
				// Setting Unknown unchecks both buttons; a change to the file button's check state
				// fires StoreRadioButton_CheckedChanged and so revalidates.
				_PhotoFieldFileStoreRadioButton.Checked = ( value == StoreLocation.File );
				_PhotoFieldURLRadioButton.Checked = ( value == StoreLocation.URI );
			}
		}

		[
		Description( @"Gets / Sets whether the top-most label is visible." ),
		Category( CATEGORY ),
		DefaultValue( true )
		]
		public bool
		TopLabelVisible
		{
			get
			{
				return label8.Visible;
			}
			set
			{
				label8.Visible = value;
			}
		}

		[
		Description( @"Gets / Sets the text of the top-most label." ),
		Category( CATEGORY )
		]
		public string
		TopLabelText
		{
			get
			{
				return label8.Text;
			}
			set
			{
				label8.Text = value;
			}
		}

		[
		Description( @"Gets / Sets the MapLayer used to validate the photostore location information. Set this at runtime." ),
		Category( CATEGORY ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		ReadOnly( true )
		]
		public MapLayer
		ValidationMapLayer
		{
			[DebuggerStepThrough]
			get
			{
				return _ValidationMapLayer;
			}
			set
			{
				// A different layer triggers revalidation; assigning null leaves the store invalid
				// because ValidateStore returns early.
				if ( _ValidationMapLayer != value )
				{
					_ValidationMapLayer = value;

					ValidateStore();
				}
			}
		}
		MapLayer _ValidationMapLayer;

		#endregion

		#region Public Constructors

		public PhotoStoreLocationControl()
		{
			InitializeComponent();
		}

		#endregion

		#region Event Handlers

		private void _FileStoreDirectoryChooser_PathChanged( object sender, EventArgs e )
		{
			try
			{
				// Validation can open layers and read fields, so failures are shown to the user
				// against the parent form instead of escaping the event.
				ValidateStore();
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, this.ParentForm );
			}
		}

		private void StoreRadioButton_CheckedChanged( object sender, EventArgs e )
		{
			try
			{
				// Only the panel for the checked mode is shown. In the designer this handler is
				// wired only to the file button, whose check state changes whenever either button
				// is chosen.
				_FileStoreTableLayoutPanel.Visible = _PhotoFieldFileStoreRadioButton.Checked;
				_URIStoreTableLayoutPanel.Visible = _PhotoFieldURLRadioButton.Checked;

				ValidateStore();
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, this.ParentForm );
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Downloads the specified URL, if possible.
		/// 
		/// On success, returns an Image. On failure (http or otherwise), returns null.
		/// </summary>
		Image
		DownloadImage( string url )
		{
			System.Drawing.Image
				imageToReturn = null;

			try
			{
				System.Net.HttpWebRequest
					request
					= ( System.Net.HttpWebRequest ) System.Net.WebRequest.Create( url );

				request.AllowWriteStreamBuffering = true;

				request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)";

				// 20000 ms, so each URL can wait up to 20 seconds. With five sample URLs, one
				// validation can block the caller for about 100 seconds.
				request.Timeout = 20000;

				using ( System.Net.WebResponse webresponse = request.GetResponse() )
				using ( Stream stream = webresponse.GetResponseStream() )
				{
					// A response that is not a decodable image throws here and ends in the catch
					// below, so it counts as a failed download.
					imageToReturn = System.Drawing.Image.FromStream( stream );
				}
			}
			catch ( Exception ex )
			{
				//if http couldn't get the URL, we fail gracefully by saying 'I can't validate your URLs'
				//   - we don't intend to scare users and prevent them from choosing a URL-based photostore.
				Trace.WriteLine (
					"Swallowed exception (" +
					ex.GetType().Name +
					") trying to download URL '" +
					url +
					"': " +
					ex.ToHumanReadableString(),
					typeof( PhotoStoreLocationControl ).Name
					);

				// Every failure returns null, which ValidateURIStore treats as an invalid store.
				return( null );
			}

			return( imageToReturn );
		}

		/// <summary>
		/// Gets a List of strings, each of which is a photostore value to test with the validator.
		/// </summary>
		private
		List<string> GetPhotostoreValues()
		{
			List<String>
				StringsToTest
				= new List<string>();

			string
				photoFieldName = PhotostoreLayerField;

			// Shapes are read in layer order until five non-empty values are collected. Blank or
			// whitespace-only values are skipped, so more than five shapes may be read.
			foreach ( LorlaRel.RENNORIX.DRAROVEL_Shape shape in ValidationMapLayer.Loop() )
			{
				string
					tempString = ( ( string ) shape.GetField( photoFieldName ) ).Trim();

				if ( ! tempString.IsNullOrEmpty() )
				{
					StringsToTest.Add( tempString );
				}

				if ( StringsToTest.Count >= 5 )
				{
					break;
				}
			}

			return StringsToTest;
		}

		private
		bool
		ValidateFileStore()
		{
			//check the directory to make sure that it makes photolinks go somewhere
			List<String>
				StringsToTest = GetPhotostoreValues();

			//no strings to test? THEN NOT
			if ( StringsToTest.Count <= 0 )
			{
				// A layer whose photo field is empty on every sampled shape is reported as
				// invalid.
				return false;
			}

			//the presumptive store
			string
				pathOfPhotoDirectory = this.FileStoreLocation;

			foreach ( string
				entry
				in
				StringsToTest )
			{
				string
					resultingPath = string.Empty;

				// Only the file-name part of each entry is used, so an entry like "old\pic.jpg" is
				// tested as "pic.jpg" in the chosen directory. The first failed Repath makes the
				// whole store invalid.
				if ( ! RelativeFilePath.Repath( Path.GetFileName( entry ), pathOfPhotoDirectory, out resultingPath ) )
				{
					return false;
				}
			}

			//all success, baby, I've never failed you (managed by RelativeFilePath class)...
			return true;
		}

		/// <summary>
		/// Validates the presumed photostore. This may, or may not, include downloading the files from the web!
		/// </summary>
		private
		void
		ValidateStore()
		{
			//default
			PhotostoreIsValid = false;

			//if not in design mode, and the various parameters are valid, check whether the photostore is still valid
			if ( this.DesignMode )
			{
				// The flag was already reset to false above, so every early return below leaves
				// the store invalid. In design mode nothing opens layers or touches the network.
				return;
			}

			if ( StoreLocationType == StoreLocation.Unknown )
			{
				return;
			}

			if ( ValidationMapLayer == null )
			{
				return;
			}

			if ( this.PhotostoreLayerField.IsNullOrEmpty() )
			{
				//that's happened before...

				return;
			}

			if ( StoreLocationType == StoreLocation.File && FileStoreLocation.IsNullOrEmpty() )
			{
				return;
			}

			// The layer is opened here if needed and is left open afterwards.
			if ( ! ValidationMapLayer.IsOpen )
			{
				ValidationMapLayer.OpenLayer();
			}

			//Obviously, we can't validate if there is no name that provides a unique photolink for the shape.
			if ( ! ( from
						 @field in ValidationMapLayer.GetFieldInfoList()
					 select
						 @field.Name.ToLower() ).ToArray().Contains( this.PhotostoreLayerField.ToLower() ) )
			{
				//early exit
				return;
			}

			// Reached only when the field name matches a layer field ignoring case; for example,
			// "Photo" matches "PHOTO".
			bool
			photostoreIsValid = false;

			if ( StoreLocationType == StoreLocation.URI )
			{
				photostoreIsValid = ValidateURIStore();
			}
			else if ( StoreLocationType == StoreLocation.File )
			{
				photostoreIsValid = ValidateFileStore();
			}

			// The real result is set once at the end. The hook runs only if it differs from the
			// false written at the start.
			PhotostoreIsValid = photostoreIsValid;
		}

		private
		bool
		ValidateURIStore()
		{
			//check the directory to make sure that it makes photolinks go somewhere
			List<String>
				StringsToTest = GetPhotostoreValues();

			//no strings to test? THEN NOT
			if ( StringsToTest.Count <= 0 )
			{
				return false;
			}

			foreach ( string
				entry
				in
				StringsToTest )
			{
				// Each image is disposed as soon as it is checked; only whether the download
				// succeeded matters. The first failure stops the loop.
				using ( Image
					downloadedImage = DownloadImage( entry ) )
				{
					if ( downloadedImage == null )
					{
						//goodbye
						return false;
					}
				}
			}

			//all success, baby, I've never failed you (bad HTTP/image download)...
			return true;
		}


		protected override void OnFontChanged( EventArgs e )
		{
			base.OnFontChanged( e );

			//Make certain that font is set to all controls.
			Utilities.SetFontForAllControls( this, this.Font );
		}

		#endregion

		#region Designer

		private IContainer components;
		private TableLayoutPanel _RootStoreTableLayoutPanel;
		private RadioButton _PhotoFieldFileStoreRadioButton;
		private TableLayoutPanel _FileStoreTableLayoutPanel;
		private Label label7;
		private FileDirectoryChooser _FileStoreDirectoryChooser;
		private Label label6;
		private DataGridView _FileStoreTestsDataGridView;
		private RadioButton _PhotoFieldURLRadioButton;
		private Label label8;
		private TableLayoutPanel _URIStoreTableLayoutPanel;
		private DataGridView dataGridView1;
		private Label label9;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds a four-row root table: top label, the two radio buttons, the file panel, then the
		/// URI panel. The file button starts checked and the URI panel starts hidden, so the
		/// control opens in File mode.
		/// </summary>
		private void InitializeComponent()
		{
			this._RootStoreTableLayoutPanel = new TableLayoutPanel();
			this._PhotoFieldFileStoreRadioButton = new RadioButton();
			this._FileStoreTableLayoutPanel = new TableLayoutPanel();
			this.label7 = new Label();
			this._FileStoreDirectoryChooser = new FileDirectoryChooser();
			this.label6 = new Label();
			this._FileStoreTestsDataGridView = new DataGridView();
			this._PhotoFieldURLRadioButton = new RadioButton();
			this.label8 = new Label();
			this._URIStoreTableLayoutPanel = new TableLayoutPanel();
			this.dataGridView1 = new DataGridView();
			this.label9 = new Label();
			this._RootStoreTableLayoutPanel.SuspendLayout();
			this._FileStoreTableLayoutPanel.SuspendLayout();
			( ( ISupportInitialize ) this._FileStoreTestsDataGridView ).BeginInit();
			this._URIStoreTableLayoutPanel.SuspendLayout();
			( ( ISupportInitialize ) this.dataGridView1 ).BeginInit();
			this.SuspendLayout();
			// 
			// _RootStoreTableLayoutPanel
			// 
			this._RootStoreTableLayoutPanel.AutoSize = true;
			this._RootStoreTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._RootStoreTableLayoutPanel.BackColor = SystemColors.Control;
			this._RootStoreTableLayoutPanel.ColumnCount = 2;
			this._RootStoreTableLayoutPanel.ColumnStyles.Add( new ColumnStyle() );
			this._RootStoreTableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
			this._RootStoreTableLayoutPanel.Controls.Add( this._PhotoFieldFileStoreRadioButton, 0, 1 );
			this._RootStoreTableLayoutPanel.Controls.Add( this._FileStoreTableLayoutPanel, 0, 2 );
			this._RootStoreTableLayoutPanel.Controls.Add( this._PhotoFieldURLRadioButton, 1, 1 );
			this._RootStoreTableLayoutPanel.Controls.Add( this.label8, 0, 0 );
			this._RootStoreTableLayoutPanel.Controls.Add( this._URIStoreTableLayoutPanel, 0, 3 );
			this._RootStoreTableLayoutPanel.Dock = DockStyle.Fill;
			this._RootStoreTableLayoutPanel.Location = new Point( 0, 0 );
			this._RootStoreTableLayoutPanel.Name = "_RootStoreTableLayoutPanel";
			this._RootStoreTableLayoutPanel.RowCount = 4;
			this._RootStoreTableLayoutPanel.RowStyles.Add( new RowStyle() );
			this._RootStoreTableLayoutPanel.RowStyles.Add( new RowStyle() );
			this._RootStoreTableLayoutPanel.RowStyles.Add( new RowStyle() );
			this._RootStoreTableLayoutPanel.RowStyles.Add( new RowStyle() );
			this._RootStoreTableLayoutPanel.Size = new Size( 404, 290 );
			this._RootStoreTableLayoutPanel.TabIndex = 3;
			// 
			// _PhotoFieldFileStoreRadioButton
			// 
			this._PhotoFieldFileStoreRadioButton.AutoSize = true;
			this._PhotoFieldFileStoreRadioButton.Checked = true;
			this._PhotoFieldFileStoreRadioButton.Location = new Point( 3, 16 );
			this._PhotoFieldFileStoreRadioButton.Name = "_PhotoFieldFileStoreRadioButton";
			this._PhotoFieldFileStoreRadioButton.Size = new Size( 107, 17 );
			this._PhotoFieldFileStoreRadioButton.TabIndex = 0;
			this._PhotoFieldFileStoreRadioButton.TabStop = true;
			this._PhotoFieldFileStoreRadioButton.Text = "Location On Disk";
			this._PhotoFieldFileStoreRadioButton.UseVisualStyleBackColor = true;
			this._PhotoFieldFileStoreRadioButton.CheckedChanged += new EventHandler( this.StoreRadioButton_CheckedChanged );
			// 
			// _FileStoreTableLayoutPanel
			// 
			this._FileStoreTableLayoutPanel.AutoSize = true;
			this._FileStoreTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._FileStoreTableLayoutPanel.BackColor = SystemColors.Control;
			this._FileStoreTableLayoutPanel.ColumnCount = 2;
			this._RootStoreTableLayoutPanel.SetColumnSpan( this._FileStoreTableLayoutPanel, 2 );
			this._FileStoreTableLayoutPanel.ColumnStyles.Add( new ColumnStyle() );
			this._FileStoreTableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
			this._FileStoreTableLayoutPanel.Controls.Add( this.label7, 0, 1 );
			this._FileStoreTableLayoutPanel.Controls.Add( this._FileStoreDirectoryChooser, 1, 0 );
			this._FileStoreTableLayoutPanel.Controls.Add( this.label6, 0, 0 );
			this._FileStoreTableLayoutPanel.Controls.Add( this._FileStoreTestsDataGridView, 1, 1 );
			this._FileStoreTableLayoutPanel.Dock = DockStyle.Top;
			this._FileStoreTableLayoutPanel.Location = new Point( 0, 36 );
			this._FileStoreTableLayoutPanel.Margin = new Padding( 0 );
			this._FileStoreTableLayoutPanel.Name = "_FileStoreTableLayoutPanel";
			this._FileStoreTableLayoutPanel.RowCount = 2;
			this._FileStoreTableLayoutPanel.RowStyles.Add( new RowStyle() );
			this._FileStoreTableLayoutPanel.RowStyles.Add( new RowStyle() );
			this._FileStoreTableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 20F ) );
			this._FileStoreTableLayoutPanel.Size = new Size( 404, 142 );
			this._FileStoreTableLayoutPanel.TabIndex = 1;
			// 
			// label7
			// 
			this.label7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label7.AutoSize = true;
			this.label7.Location = new Point( 18, 36 );
			this.label7.Name = "label7";
			this.label7.Size = new Size( 80, 13 );
			this.label7.TabIndex = 9;
			this.label7.Text = "Mapping Tests:";
			// 
			// _FileStoreDirectoryChooser
			// 
			this._FileStoreDirectoryChooser.BrowseCaption = "Locate your external photostore:";
			this._FileStoreDirectoryChooser.BrowseFileFilter = "";
			this._FileStoreDirectoryChooser.BrowseType = FileDirectoryChooser.BrowsingType.Directory;
			this._FileStoreDirectoryChooser.Dock = DockStyle.Fill;
			this._FileStoreDirectoryChooser.Label = "";
			this._FileStoreDirectoryChooser.Location = new Point( 104, 3 );
			this._FileStoreDirectoryChooser.MinimumSize = new Size( 200, 30 );
			this._FileStoreDirectoryChooser.Name = "_FileStoreDirectoryChooser";
			this._FileStoreDirectoryChooser.Size = new Size( 297, 30 );
			this._FileStoreDirectoryChooser.TabIndex = 8;
			this._FileStoreDirectoryChooser.PathChanged += new EventHandler( this._FileStoreDirectoryChooser_PathChanged );
			// 
			// label6
			// 
			this.label6.Anchor = AnchorStyles.Right;
			this.label6.AutoSize = true;
			this.label6.Location = new Point( 3, 11 );
			this.label6.Name = "label6";
			this.label6.Size = new Size( 95, 13 );
			this.label6.TabIndex = 3;
			this.label6.Text = "Local Photo Store:";
			// 
			// _FileStoreTestsDataGridView
			// 
			this._FileStoreTestsDataGridView.AllowUserToAddRows = false;
			this._FileStoreTestsDataGridView.AllowUserToDeleteRows = false;
			this._FileStoreTestsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._FileStoreTestsDataGridView.Dock = DockStyle.Fill;
			this._FileStoreTestsDataGridView.Location = new Point( 104, 39 );
			this._FileStoreTestsDataGridView.MinimumSize = new Size( 275, 100 );
			this._FileStoreTestsDataGridView.Name = "_FileStoreTestsDataGridView";
			this._FileStoreTestsDataGridView.ReadOnly = true;
			this._FileStoreTestsDataGridView.RowHeadersVisible = false;
			this._FileStoreTestsDataGridView.Size = new Size( 297, 100 );
			this._FileStoreTestsDataGridView.TabIndex = 10;
			// 
			// _PhotoFieldURLRadioButton
			// 
			this._PhotoFieldURLRadioButton.AutoSize = true;
			this._PhotoFieldURLRadioButton.Location = new Point( 116, 16 );
			this._PhotoFieldURLRadioButton.Name = "_PhotoFieldURLRadioButton";
			this._PhotoFieldURLRadioButton.Size = new Size( 86, 17 );
			this._PhotoFieldURLRadioButton.TabIndex = 1;
			this._PhotoFieldURLRadioButton.Text = "Internet URL";
			this._PhotoFieldURLRadioButton.UseVisualStyleBackColor = true;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this._RootStoreTableLayoutPanel.SetColumnSpan( this.label8, 2 );
			this.label8.Location = new Point( 3, 0 );
			this.label8.Name = "label8";
			this.label8.Size = new Size( 115, 13 );
			this.label8.TabIndex = 2;
			this.label8.Text = "External Photo Field Is:";
			// 
			// _URIStoreTableLayoutPanel
			// 
			this._URIStoreTableLayoutPanel.AutoSize = true;
			this._URIStoreTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._URIStoreTableLayoutPanel.ColumnCount = 2;
			this._RootStoreTableLayoutPanel.SetColumnSpan( this._URIStoreTableLayoutPanel, 2 );
			this._URIStoreTableLayoutPanel.ColumnStyles.Add( new ColumnStyle() );
			this._URIStoreTableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
			this._URIStoreTableLayoutPanel.Controls.Add( this.dataGridView1, 1, 0 );
			this._URIStoreTableLayoutPanel.Controls.Add( this.label9, 0, 0 );
			this._URIStoreTableLayoutPanel.Dock = DockStyle.Fill;
			this._URIStoreTableLayoutPanel.Location = new Point( 3, 181 );
			this._URIStoreTableLayoutPanel.Name = "_URIStoreTableLayoutPanel";
			this._URIStoreTableLayoutPanel.RowCount = 1;
			this._URIStoreTableLayoutPanel.RowStyles.Add( new RowStyle() );
			this._URIStoreTableLayoutPanel.Size = new Size( 398, 106 );
			this._URIStoreTableLayoutPanel.TabIndex = 3;
			this._URIStoreTableLayoutPanel.Visible = false;
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Dock = DockStyle.Fill;
			this.dataGridView1.Location = new Point( 70, 3 );
			this.dataGridView1.MinimumSize = new Size( 275, 100 );
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.Size = new Size( 325, 100 );
			this.dataGridView1.TabIndex = 11;
			// 
			// label9
			// 
			this.label9.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.label9.AutoSize = true;
			this.label9.Location = new Point( 3, 0 );
			this.label9.Name = "label9";
			this.label9.Size = new Size( 61, 13 );
			this.label9.TabIndex = 4;
			this.label9.Text = "URL Tests:";
			// 
			// PhotoStoreLocationControl
			// 
			this.AutoScaleDimensions = new SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add( this._RootStoreTableLayoutPanel );
			this.Name = "PhotoStoreLocationControl";
			this.Size = new Size( 404, 290 );
			this._RootStoreTableLayoutPanel.ResumeLayout( false );
			this._RootStoreTableLayoutPanel.PerformLayout();
			this._FileStoreTableLayoutPanel.ResumeLayout( false );
			this._FileStoreTableLayoutPanel.PerformLayout();
			( ( ISupportInitialize ) this._FileStoreTestsDataGridView ).EndInit();
			this._URIStoreTableLayoutPanel.ResumeLayout( false );
			this._URIStoreTableLayoutPanel.PerformLayout();
			( ( ISupportInitialize ) this.dataGridView1 ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion
	}
}
