/*
 * Hosts a dockable mini-map: a map viewer under a toolbar, driven by a ModuleMinimap object passed
 * to the constructor. The constructor sets up the designer controls and wheel zoom, then
 * subscribes to the ModuleMinimap's events so it can rebuild the action drop-down and show or hide
 * the toolbar. Last, it hands the viewer to both the ModuleMinimap and the toolbar. After that,
 * mouse moves ask the ModuleMinimap for tooltip text, and the zoom buttons change the viewer's
 * Zoom directly. The fixed Split, Adjust and Delete menu items raise this form's own events, and
 * Dispose also disposes the ModuleMinimap.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using VELVATEC.Tatuk.Controls;
using Resources = VELVATEC.Roadsoft.Shared.Properties.Resources;

namespace VELVATEC.Roadsoft.Core {

	public partial class ModuleMinimapForm : RSLDCBaseDockableForm {

		/// <summary>
		/// Set once in the constructor. The form sends tooltip, zoom-to-selection, flash and
		/// dispose calls to it, and reads its toolbar visibility and action list.
		/// </summary>
		private ModuleMinimap _Minimap;

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleMinimapForm( ModuleMinimap miniMap ) {

			// Must come first, because every following line sets properties on controls that this
			// call creates.
			InitializeComponent( );

			// Assign button images from resources.
			this._ZoomInButton.Image = Resources.zoom_in;
			this._ToolbarZoomOutButton.Image = Resources.zoom_out;
			this._ToolbarZoomToSelectionButton.Image = Resources.Zoom_to_Selection;
			this._SplitToolStripDropDownButton.Image = Properties.Resources.split_segment;

			// new event handler for tooltips
			this._MiniMapViewer.MouseMove += this._MiniMapViewer_MouseMove;

			// dont recenter the map around selected features
			this._MiniMapViewer.AutoCenter = false;
			this._MiniMapViewer.SelectionOutlineOnly = true;
			this._MiniMapViewer.SelectionWidth = -2;

			// Mouse zoom, rolling the mouse wheel zooms in and out
			this._MiniMapViewer.MouseWheel += ( object sender, MouseEventArgs args ) => {

				// Exceptions are logged and swallowed so a failed zoom never escapes the wheel
				// event.
				try {
					if ( !this._MiniMapViewer.IsEmpty ) {
						// Zoom in or out depending on direction
						double factor = ( args.Delta < 0 ) ? 0.8 : 1.25;
						this._MiniMapViewer.ZoomBy( factor, args.X, args.Y );
					}
				} catch ( Exception exception ) {
					Trace.WriteLine( "Swallowed exception (" + exception.GetType( ).Name + ") responding to Map MouseWheel: " + exception.ToHumanReadableString( ) );
				}
			};

			this._Minimap = miniMap;
			this._Minimap.InitializeSplitToolbarRequested += ( object o, EventArgs e ) => {

				// With any actions, Clear removes the designer's Split, Adjust and Delete items,
				// and the menu is rebuilt from the actions. With none, the separator and drop-down
				// are only hidden, and the existing items stay.
				if ( _Minimap.ModuleMinimapInfo.MiniMapActions.Any( ) ) {
					this._SplitToolStripDropDownButton.DropDownItems.Clear( );
					this._SplitToolStripSeparator.Visible = true;
					this._SplitToolStripDropDownButton.Visible = true;
					
					List<ToolStripItem> toolStripItems = new List<ToolStripItem>( );
					foreach ( MiniMapAction action in this._Minimap.ModuleMinimapInfo.MiniMapActions ) {
						ToolStripMenuItem item = new ToolStripMenuItem( );
						item.Text = action.Text;
						item.ToolTipText = action.HoverText;
						// Each foreach iteration has its own copy of action, so each menu item
						// calls the action it was built from.
						item.Click += ( ob, ev ) => { action.Clicked( ); };
						toolStripItems.Add( item );
					}
					this._SplitToolStripDropDownButton.DropDownItems.AddRange( toolStripItems.ToArray( ) );
				} else {
					this._SplitToolStripSeparator.Visible = false;
					this._SplitToolStripDropDownButton.Visible = false;
				}
			};

			this._Minimap.MinimapToolstripVisibilityChanged += (o, e) => {
				// Reads the current flag from the minimap, not from the event arguments.
				this._MiniMapToolStrip.Visible = this._Minimap.MinimapToolstripVisible;
			};
			
			// set map viewer
			this._Minimap.MapViewer = this._MiniMapViewer;
			// The toolbar's tools, such as the default Pan, act on the same viewer the minimap was
			// given.
			this._MiniMapToolStrip.Viewer = this._MiniMapViewer;
			// set to pan as default
			this._MiniMapToolStrip.CurrentButton = GisToolstripButtons.Pan;

		}

		public string PersistString => this.GetPersistString( );

		/// <summary>
		/// Adjust Feature event
		/// </summary>
		public event EventHandler AdjustFeatureClicked;
		/// <summary>
		/// The null-conditional call means raising the event with no subscribers does nothing.
		/// </summary>
		private void OnAdjustFeatureClicked( ) => AdjustFeatureClicked?.Invoke( this, EventArgs.Empty );

		/// <summary>
		/// Delete Feature event
		/// </summary>
		public event EventHandler DeleteFeatureClicked;
		private void OnDeleteFeatureClicked( ) => DeleteFeatureClicked?.Invoke( this, EventArgs.Empty );

		/// <summary>
		/// Split Feature event
		/// </summary>
		public event EventHandler SplitFeatureClicked;
		private void OnSplitFeatureClicked( ) => SplitFeatureClicked?.Invoke( this, EventArgs.Empty );

		/// <summary>
		/// Wired by the designer. It can only fire while the designer items are still in the
		/// drop-down, which stops once a rebuild with actions clears them.
		/// </summary>
		private void _SplitCurrentSegmentToolStripMenuItem_Click( object sender, EventArgs e ) {
			OnSplitFeatureClicked( );
		}

		private void _AdjustCurrentSegmentToolStripMenuItem_Click( object sender, EventArgs e ) {
			OnAdjustFeatureClicked( );
		}

		private void _DeleteCurrentSegmentToolStripMenuItem_Click( object sender, EventArgs e ) {
			OnDeleteFeatureClicked( );
		}

		private void _MiniMapViewer_MouseMove( object sender, MouseEventArgs e ) {
			try {
				// The minimap first works out the tooltip text for this mouse position. The
				// tooltip is then set to that text and is active only when the text is non-empty,
				// so empty text hides it.
				this._Minimap.UpdateMinimapViewerTooltip( e );

				this._MinimapTooltip.SetToolTip( this._MiniMapViewer, this._Minimap.MinimapTooltip );

				this._MinimapTooltip.Active = StringExtensions.IsNullOrEmpty( this._Minimap.MinimapTooltip ) == false;
			} catch ( Exception ex ) {
				Trace.WriteLine( "Swallowed exception (" + ex.GetType( ).Name + ") Setting Milepoint Tooltip on minimap: " + ex.ToHumanReadableString( ), typeof( ModuleMinimapForm ).Name );
			}
		}


		/// <summary>
		/// Zoom out button click
		/// </summary>
		private void _ToolbarZoomOutButton_Click( object sender, EventArgs e ) {
			// Exit if no layers
			if ( this._MiniMapViewer.IsEmpty ) {
				// Zoom halves the value here, for example 4 becomes 2. The zoom-in handler doubles
				// it instead. The finally block restores the cursor even if setting Zoom throws.
				return;
			}

			// Temporarily show hourglass cursor
			Cursor oldCursor = this.Cursor;

			try {
				// Show hourglass
				this.Cursor = Cursors.WaitCursor;

				// Zoom out
				this._MiniMapViewer.Zoom = this._MiniMapViewer.Zoom / 2;

			} finally {
				// Restore cursor
				this.Cursor = oldCursor;
			}
		}

		/// <summary>
		/// Zoom in button click
		/// </summary>
		private void _ToolbarZoomInButton_Click( object sender, EventArgs e ) {
			// Exit if no layers
			if ( this._MiniMapViewer.IsEmpty ) {
				return;
			}

			// Temporarily show hourglass cursor
			Cursor oldCursor = this.Cursor;

			try {
				// Show hourglass
				this.Cursor = Cursors.WaitCursor;

				// Zoom in
				this._MiniMapViewer.Zoom = this._MiniMapViewer.Zoom * 2;

			} finally {
				// Restore cursor
				this.Cursor = oldCursor;
			}
		}

		/// <summary>
		/// Zoom to Selection click
		/// </summary>
		private void _ToolbarZoomToSelectionButton_Click( object sender, EventArgs e ) {
			// Zoom to for selection 
			this._Minimap.ZoomToSelection( );
		}

		/// <summary>
		/// Get an image version of the map
		/// </summary>
		public byte[] ExportMapImageToByteArray( ) {
			// Every call uses the same fixed path under the temp folder. Any previous file is
			// deleted first, and File.Delete does not throw when the file is absent.
			string tempImage = Path.Combine( Path.GetTempPath( ), "RSMinimap", "map.jpg" );
			string tempFolder = Path.GetDirectoryName( tempImage );
			if ( !Directory.Exists( tempFolder ) ) {
				Directory.CreateDirectory( tempFolder );
			}

			File.Delete( tempImage );

			// Only the currently visible extent is exported, not the full map.
			this._MiniMapViewer.ExportToImage( tempImage, this._MiniMapViewer.VisibleExtent );

			byte[] imageBytes = null;

			using ( FileStream fileData = new FileStream( tempImage, FileMode.Open, FileAccess.Read, FileShare.Read ) ) {
				imageBytes = new byte[ fileData.Length ];
				fileData.Read( imageBytes, 0, ( int ) fileData.Length );
			}

			// A cleanup failure is only logged, and the bytes already read are still returned.
			try {
				SharedUtils.EmptyFolder( tempFolder );
			} catch ( Exception ex ) {
				Trace.WriteLine( "Swallowed exception (" + ex.GetType( ).Name + ") emptying temp folder: " + ex.ToHumanReadableString( ), typeof( ModuleMinimapForm ).Name );
			}

			return imageBytes;
		}

		public void FlashSegmentShape( int segmentID ) {
			_Minimap.FlashSegmentShape( segmentID );
		}

		protected override void Dispose( bool disposing ) {

			// The ModuleMinimap is disposed in the same branch as components. A failure there is
			// logged, so base.Dispose still runs.
			if ( disposing && ( components != null ) ) {
				components.Dispose( );

				try {
					this._Minimap.Dispose( );
				} catch ( Exception e ) {
					Trace.WriteLine( $"Swallowed exception ({ e.GetType( ).Name }) disposing of ModuleMinimap: { e.ToString( ) }", typeof( ModuleMinimapForm ).Name );
				}

			}
			base.Dispose( disposing );
		}
	}
}
