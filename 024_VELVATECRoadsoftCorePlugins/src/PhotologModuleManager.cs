#region Namespace Imports

using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DALRINOR.Common;
using

	DALRINOR.Common.DB.PCL;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms.Interfaces;
using DALRINOR.Common.PCL;

using DALRINOR.Common.Utils;

using DALRINOR.Common.WinForms;
using DALRINOR.Common.WinForms.Controls;
using DALRINOR.Common.WinForms.Controls.SPG;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Diagnostics;
using System.IO;
using LorlaRel.RENNORIX;
using VELVATEC.Common.ExceptionHandling;
using Microsoft.SqlServer.MessageBox;

#endregion

namespace VELVATEC.Roadsoft.Core.Plugins
{
	/// <summary>
	/// Photolog slave module manager: opens the image behind a selected photolog map point in an
	/// outside viewer, after moving its path onto the current user's photo store.
	/// </summary>
	public class PhotologModuleManager : SlaveModuleManagerBase, ISlaveModuleManager, INotifyPropertyChanged
	{
		private PhotologModuleSettings _Settings;
		private PhotologSlaveSettings _SlaveSettings;


		public override ILookupManager Lookups
		{
			get
			{
				return null;
			}
		}
		public override IModuleSettings Settings
		{
			get { return _Settings; }
		}

		/// <summary>
		/// Resolved lazily on first use and then cached, because the master manager and slave
		/// module info must already be set; both casts throw if they are other types.
		/// </summary>
		private PhotologSlaveSettings SlaveSettings
		{
			get
			{
				if ( _SlaveSettings == null )
				{
					var plMasterManager = (PhotologMasterModuleManager)MasterModuleManager;
					var plModuleInfo = (PhotologSlaveModuleInfo)SlaveModuleInfo;

					_SlaveSettings = plMasterManager.PluginSettings.SlaveSettings[plModuleInfo];

				}
				return _SlaveSettings;
			}
		}

		/// <summary>
		/// Runs on a single shape selection only when auto-view is switched on. Any failure is
		/// shown to the user here rather than thrown back into the map layer's event.
		/// </summary>
		private void plMapLayer_SingleShapeSelected( PhotologMapLayer layer, int uid )
		{
			try
			{
				if ( SlaveSettings.SingleSelectionAutoView )
				{
					var shapeInfo = ( (PhotologMapLayer)ModuleLayer ).GetPLShapeInfo( uid );
					ShowImageInExternalViewer( shapeInfo, HostingForm );

				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}


		/// <summary>
		/// Attaches or detaches the selection handler before the base binding runs. Unbind must be
		/// called with the same layer so the handler is removed from the instance it was added to.
		/// </summary>
		protected override void BindModuleLayer( RSMapLayer moduleLayer, bool unbind )
		{
			
			var plLayer = (PhotologMapLayer)moduleLayer;
			if ( unbind )
			{
				plLayer.SingleShapeSelected -= this.plMapLayer_SingleShapeSelected;
			}
			else
			{
				plLayer.SingleShapeSelected += this.plMapLayer_SingleShapeSelected;
			}

			base.BindModuleLayer( moduleLayer, unbind );

			
		}

		public override void Close()
		{
			//nothing for now
		}

		/// <summary>
		/// Reads the photo store for this photolog and session from the stored procedure. Returns
		/// an empty string when no row comes back.
		/// </summary>
		public string GetUsersPhotostore()
		{
			object[] parms = { "@PhotologID", SlaveModuleInfo.ID, "@UserID", null, "@SessionID", CoreUtils.GlobalUserInfo.SessionID };
			string store = string.Empty;
			using (DataTable dt = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "PL_StoreLocation_DURPSert", parms))
			{
				if ( dt.Rows.Count > 0 )
				{
					store = dt.Rows[0]["StoreLocation"].ToSafeString();
				}
			}

			return store;
		}

		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.Photolog;
		}

		protected override void InitializeSettings()
		{
			_Settings = new PhotologModuleSettings();
			_Settings.Initialize( this, this.ImplementsModule() );
		}

		public override bool IsModuleOpen()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Relocates the photolog image (given the path embedded in the photologs .shp file) to the current user's photostore path.
		/// (This returned path may be invalid any time after the function returns.  Why?  Because recording sets could theoretically be removed at any). So don't count on it unless you *just* validated it.
		/// </summary>
		/// <param name="plPath">The absolute path contained in the plog shapefile.</param>
		/// <returns>Relocated path or <see cref="String.Empty"/> if it failed to relocate.</returns>
		public string RepathPLImage( string plPath )
		{
			// Stays empty when the user has no photo store, so callers can treat empty as "not
			// found".
			var relocatedPath = string.Empty;

			var photoStorePath = GetUsersPhotostore();
			if ( !photoStorePath.IsNullOrEmpty() )
			{
				// Repath moves plPath onto photoStorePath. Its out value is not relied on when it
				// returns false.
				if ( !DALRINOR.Common.PCL.RelativeFilePath.RelativeFilePath.Repath( plPath, photoStorePath, out relocatedPath ) )
				{
					//Not needed but keeping it reminds to clean up on errors if we use the result not knowing if it's an error :)
					relocatedPath = string.Empty;
				}
			}

			return relocatedPath;
		}
		public override void SetCurrentModuleInfo(ModuleInfo info)
		{
			throw new NotImplementedException();
		}
		public override void Show()
		{
			Show( null );
		}
		public override void Show( object args )
		{
			throw new NotImplementedException();
		}



		private Process _CurrentPhotologExternalViewer;
		/// <summary>
		/// Starts the viewer for one shape. When LimitToOneViewer is set, any viewer this manager
		/// started earlier is closed first, so at most one stays tracked.
		/// </summary>
		internal void ShowImageInExternalViewer( PhotologShapeInfo shapeInfo, IWin32Window owner )
		{

			//Hey, if the user wants to only open one windown, let's do it.  Saves memory.
			if ( SlaveSettings.LimitToOneViewer && _CurrentPhotologExternalViewer != null )
			{
				//We're a professional, so let's try and be nice first
				if ( !_CurrentPhotologExternalViewer.HasExited )
				{
					// CloseMainWindow only asks the viewer to close. Close and Dispose then
					// release this handle whether or not the viewer has gone.
					_CurrentPhotologExternalViewer.CloseMainWindow();
				}
				//Get this shit out of here
				_CurrentPhotologExternalViewer.Close();
				_CurrentPhotologExternalViewer.Dispose();
				_CurrentPhotologExternalViewer = null;

			}

			// The old viewer is already closed here, so a path that fails to relocate leaves no
			// viewer open.
			var imagePath = this.RepathPLImage( shapeInfo.ImagePath );
			//Oops, we can't find the image, just quit here
			if ( imagePath.IsNullOrEmpty() )
			{
				return;
			}

			//Check if we're opening with default OS viewer
			if ( SlaveSettings.UseDefaultOSViewer )
			{
				//The default Os viewer is end of story, GUI bitchez
				_CurrentPhotologExternalViewer = Process.Start( imagePath );
			}
			else //we're using custom viewer
			{
				//Do some validation to make sure we don't have a retard using an external viewer that doesn't exist or is blank
				if ( SlaveSettings.ImageViewerExecutable.IsNullOrEmpty() || !File.Exists( SlaveSettings.ImageViewerExecutable ) )
				{
					// No process is started and the tracked viewer stays null.
					MessageBox.Show( owner, "Invalid external image viewer specified.", "Invalid Viewer:", MessageBoxButtons.OK, MessageBoxIcon.Information );
					return;
				}
				//Cool we have a valid executable, let's veer straight off the rails here
				var startInfo = new ProcessStartInfo( SlaveSettings.ImageViewerExecutable, "\"" + imagePath + "\"" );

				startInfo.CreateNoWindow = false;
				startInfo.WindowStyle = ProcessWindowStyle.Normal;
				
				_CurrentPhotologExternalViewer = Process.Start( startInfo );

			}



		}


		/// <summary>
		/// Adds the photolog layer to the current view once. It does nothing when ModuleLayer is
		/// already set, and the wait cursor is always put back.
		/// </summary>
		protected override void SneakyLoadLayer( RoadsoftLayerType layerType )
		{
			if ( ModuleLayer != null )
			{
				//Already loaded
				return;
			}
			var oldCursor = HostingForm.Cursor;
			try
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				var newPhotologLayer = new PhotologMapLayer( (PhotologSlaveModuleInfo)this.SlaveModuleInfo );
				this.ViewManager.CurrentView.AddMapLayer( newPhotologLayer, true );
			}

			catch ( Exception ex )
			{
				// Wraps any failure with the module info so the caller can tell which layer
				// failed.
				throw new CoreException( "Exception trying to sneakily load photolog layer (" + this.SlaveModuleInfo + ") to viewer.", ex );
			}
			finally
			{
				HostingForm.Cursor = oldCursor;
			}
		}

		#region Database Ops
		private static object[] CreateStoreLocationParams( PhotologSlaveModuleInfo moduleInfo, string photoStore )
		{
			if ( moduleInfo == null )
			{
				throw new ArgumentNullException( "moduleInfo", "Parameter 'moduleInfo' can not be null." );
			}

			object[] parms = { "@PhotologID", moduleInfo.ID, "@UserID", CoreUtils.GlobalUserInfo.ID, "@SessionID", CoreUtils.GlobalUserInfo.SessionID, "@StoreLocation", photoStore };
			return parms;
		}

		/// <summary>
		/// Writes the store location outside any transaction, using the session but no user ID.
		/// </summary>
		internal static void SetUsersPhotostore( PhotologSlaveModuleInfo moduleInfo, string photoStore )
		{
			object[] parms = { "@PhotologID", moduleInfo.ID, "@UserID", null, "@SessionID", CoreUtils.GlobalUserInfo.SessionID, "@StoreLocation", photoStore };
			VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, true, "PL_StoreLocation_DURPSert", parms);
		}
		/// <summary>
		/// Writes inside the caller's transaction, which must not be null; this overload also
		/// passes the current user's ID.
		/// </summary>
		internal static void SetUsersPhotostore( System.Data.Common.DbTransaction transaction, PhotologSlaveModuleInfo moduleInfo, string photoStore )
		{
			if ( transaction == null )
			{
				throw new ArgumentNullException( "transaction", "Parameter 'transaction' can not be null.");
			}
			//Arrange connection params
			var parms = CreateStoreLocationParams(moduleInfo, photoStore);
			VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(transaction, "PL_StoreLocation_DURPSert", parms);

			
		}


		#endregion

	}
}
