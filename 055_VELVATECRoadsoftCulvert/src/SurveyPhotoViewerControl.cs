/*
 * Shows the photos linked to one stream crossing survey, either as a photo list or, when there are
 * none, as a read-only notice. PopulateData must run first: it stores the module manager, survey
 * and culvert, and the PhotoManager and ViewManager properties read the module manager field
 * without a null check. Both buttons open AssociateCulvertPhotosForm modally, then query the
 * survey's photos again and assign the result to CPSFiles. The CPSFiles setter rebuilds the list
 * and switches which controls are visible. Double-clicking a photo loads it from the file store
 * and opens it in a viewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;

using VELVATEC.Roadsoft.Shared.FileStore;


namespace VELVATEC.Roadsoft.Culvert
{
	public partial class SurveyPhotoViewerControl: UserControl
	{
		private List	<CulvertPhotoStoreFile>	_CPSFiles	= null;
		private OM.PCL.Culvert						_Culvert		= null;
		private StreamCrossingSurvey				_Survey     = null;
		private CulvertModuleManager	_ModuleManager			= null;

		public SurveyPhotoViewerControl()
		{
			InitializeComponent();
			_ModifyAssociationsButton.Image = global::VELVATEC.Roadsoft.Culvert.Properties.Resources.camera_edit;
			_AssociateButton.Image = global::VELVATEC.Roadsoft.Culvert.Properties.Resources.camera_go;
		}

		[Browsable(false), ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private List<CulvertPhotoStoreFile> CPSFiles
		{
			get { return _CPSFiles; }
			set
			{
				// Only a different list reference triggers a rebuild. Each query result goes
				// through ToList, so every refresh produces a new list and always passes this
				// check.
				if (_CPSFiles != value)
				{
					// The list view is cleared only when the previous list held items.
					if (_CPSFiles != null && _CPSFiles.Count > 0)
					{
						// Clear the photos...
						_PSListView.ClearPhotos();
					}
					_CPSFiles = value;
					if (_CPSFiles != null)
					{
						// Insert the photos...
						_PSListView.SetPhotos(_CPSFiles, ListViewLabelMaker);
					}
					// With one or more photos, the list and the Modify button show. With a null or
					// empty list, the notice and the Associate button show instead, so exactly one
					// button is visible at a time.
					Boolean numberOfPhotos = _CPSFiles != null && _CPSFiles.Count > 0;
					_PSListView.Visible	= numberOfPhotos;
					_NoPhotosTextBox.Visible	= !numberOfPhotos;
					_ModifyAssociationsButton.Visible = numberOfPhotos;
					_AssociateButton.Visible = !numberOfPhotos;
				}
			}
		}

		private CulvertModuleManager	ModuleManager
		{
			get { return _ModuleManager;}
		}


		private CulvertPhotoStoreManager PhotoManager
		{
			get { return _ModuleManager.PhotoStoreManager;}
		}

		private ViewManager ViewManager
		{
			get { return _ModuleManager.ViewManager;}
		}

		private void _AssociateButton_Click(object sender, EventArgs e)
		{
			// Display the Associate Photos form...
			using (var dlg = new AssociateCulvertPhotosForm(_Culvert, _Survey, ModuleManager))
			{
				dlg.ShowDialog(this);
			}

			// The photos are queried again whatever result the dialog returns, so the view
			// reflects any changes made in the form.
			CPSFiles = PhotoManager.GetCulvertPhotos(CulvertPhotoStoreIDQueryType.SurveyID, _Survey.ID).ToList();          
		}

		private void PSListView_DoubleClick(object sender, EventArgs e)
		{
			// Each item's Name holds a GUID string, which is parsed below. Only the first selected
			// item is opened.
			String	GUID = ((PhotoStoreListView)sender).SelectedItems[0].Name;
			
			IFileStoreFile	psf	= (new FileStoreManager(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo)).GetFile(Guid.Parse(GUID));

			IFileStoreFile[] Photos = new IFileStoreFile[] {psf};
			new RSFileStoreViewModel(new CulvertDataManager(_Culvert, _ModuleManager), _ModuleManager).View(Photos);
		}

		private void _ModifyAssociationsButton_Click(object sender, EventArgs e)
		{
			// Display the Associate Photos form...
			using (var dlg = new AssociateCulvertPhotosForm(_Culvert, _Survey, ModuleManager))
			{
				dlg.ShowDialog(this);
			}

			CPSFiles = PhotoManager.GetCulvertPhotos(CulvertPhotoStoreIDQueryType.SurveyID, _Survey.ID).ToList();            
		}

		/// <summary>
		/// SetPhotos calls this for each item to get its label. A photo with an Unknown location
		/// gets the fixed "[Non-Located Additional Photo]" text; any other photo shows its
		/// location's description. A file that is not a culvert photo raises an exception, which is
		/// shown to the user and produces an empty label.
		/// </summary>
		private String ListViewLabelMaker(PhotoStoreListViewItem psLvi)
		{
			if (psLvi == null)
			{
				throw new ArgumentNullException("pslvi", "Argument cannot be null.");
			}

			String	lvLabel	= String.Empty;
			try
			{
				CulvertPhotoStoreFile	cpsFile;
				if (PhotoManager.IsCulvertPhotoStoreFile(psLvi.PhotoStoreFile, out cpsFile))
				{
					lvLabel = cpsFile.PhotoLocation == PhotoLocationLookupValue.Unknown ? "[Non-Located Additional Photo]" : cpsFile.PhotoLocation.Description;
				}
				else
				{
					throw new CulvertPhotoStoreException("Expected a CulvertPhotoStoreFile for PhotoStore FSID #" + psLvi.PhotoStoreFile.FSID.ToString() + " / " + psLvi.PhotoStoreFile.GUID.ToString());
				}
			}
			catch (Exception ex)
			{
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this.ParentForm);
				return String.Empty;
			}

			return lvLabel;
		}

		public void PopulateData(CulvertModuleManager moduleManager, StreamCrossingSurvey survey, OM.PCL.Culvert culvert)
		{
			if (moduleManager == null)
			{
				throw new ArgumentNullException("moduleManager", "Parameter 'moduleManager' can not be null.");
			}
			if (survey == null)
			{
				throw new ArgumentNullException("survey", "Parameter 'survey' can not be null.");
			}
			if (culvert == null)
			{
				throw new ArgumentNullException("culvert", "Parameter 'culvert' can not be null.");
			}

			// These fields must be set before the query below, because PhotoManager reads
			// _ModuleManager.
			_ModuleManager = moduleManager;
			_Survey = survey;
			_Culvert = culvert;

			CPSFiles = PhotoManager.GetCulvertPhotos(CulvertPhotoStoreIDQueryType.SurveyID, _Survey.ID).ToList();   
		}
	}
}
