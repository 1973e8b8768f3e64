#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

using VELVATEC.Common.DB.DALUtils;

using LorlaRel.RENNORIX;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;

using VELVATEC.Tatuk;

using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX.WinForms;

#endregion

namespace VELVATEC.Roadsoft.TrafficCount
{
	internal partial class EditSegmentSelectionMapForm : RSLDCBaseForm
	{
		#region Constructors

		public EditSegmentSelectionMapForm( ViewManager viewManager, int stationID )
			: base()
		{
			InitializeComponent();

            _ToolStripAddSegmentsButton.Image = Shared.Properties.Resources.cursor;
            _ToolStripPanButton.Image = Shared.Properties.Resources.pan_big;
            _ToolStripZoomButton.Image = Shared.Properties.Resources.zoom_fit;
            _ToolStripZoomExButton.Image = Shared.Properties.Resources.zoom_extend_big;
            _ToolStripZoomInButton.Image = Shared.Properties.Resources.zoom_in_big;
            _ToolStripZoomOutButton.Image = Shared.Properties.Resources.zoom_out_big;
            _ToolStripZoomSelectionButton.Image = Shared.Properties.Resources.Zoom_to_Selection_Big;
            _SaveButton.Image = TrafficCount.Properties.Resources.save_close;

			_ViewManager = viewManager;

			_Station = new Station( stationID );
			_StationRoadSegID = _Station.GetStationSegmentID();

			// KeyPreview lets the form see key events before the child controls, so the Ctrl/Shift
			// flag is updated whatever has focus.
			_Invoker = this as Form;
			_Invoker.KeyPreview = true;
			_Invoker.KeyDown += _Invoker_KeyDown;
			_Invoker.KeyUp += _Invoker_KeyUp;

			_RectangleRubberband = new MapRectangleRubberband( _NetworkViewerWnd );
			_RectangleRubberband.Finished += _Rubberband_Finished;

			InitializeLayers();

            // The form-level wheel handler forwards to the viewer handler so scrolling zooms the
            // map even when the viewer does not have focus.
            MouseWheel += ( s, e ) =>
            {
                if ( _NetworkViewerWnd.IsEmpty ) return;
                _Viewer_MouseWheel( s, e );
            };
            _NetworkViewerWnd.MouseWheel += _Viewer_MouseWheel;
		}

        private void _Viewer_MouseWheel( object sender, MouseEventArgs e )
        {
            if ( _NetworkViewerWnd.IsEmpty ) return;

            try
            {
                // Each wheel notch halves or doubles the zoom, e.g. zoom 4 becomes 2 on a downward
                // scroll and 8 on an upward one.
                double zoomFactor = ( ( e.Delta < 0 ) ? 0.5 : 2.0 );
                _NetworkViewerWnd.Zoom *= zoomFactor;
            }
            catch ( Exception exc )
            {
                CommonUtils.DisplayException( exc );
            }
        }


        private void EditSegmentSelectionMapForm_Shown( object sender, EventArgs e )
		{
			//bring up the proper map

			try
			{
				UpdateCurrentSample();
				SetMapModeToolbarButtons();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void _Invoker_KeyDown( object sender, KeyEventArgs e )
		{
			// The same expression on key down and key up means the flag reflects the modifiers
			// still held after each key event.
			_CtrlShiftPressed = ( e.Control || e.Shift );
		}

		private void _Invoker_KeyUp( object sender, KeyEventArgs e )
		{
			_CtrlShiftPressed = ( e.Control || e.Shift );
		}

		private void _SaveButton_Click( object sender, EventArgs e )
		{
			try
			{
				// The whole selection is sent as one XML list of Uids in a single stored-procedure
				// call inside a transaction, so a failure leaves the stored segments as they were
				// and the dialog stays open.
				string uidsXml = _SelectedSegs.CreateXmlIDString( "UIDS", "UID" );
                object[] parms = new object[] { "@StationID", _Station.ID, "@UidsXml", uidsXml };
                DALBase.ExecuteDbTransaction(
                    transaction =>
                    {
                        Procs.ExecuteNonQuery( transaction, "TCOUNT_StationROADSegsInsert", parms );
                    },
                    CoreUtils.GlobalUserInfo.ConnectionInfo );
                // Close runs only after the transaction returns without throwing.
                Close();
			}
			catch( Exception exc )
			{
				CommonUtils.DisplayException( exc, this );
			}

		}

		private void _Rubberband_Finished( object sender, EventArgs e )
		{
			try
			{
				// Select using yellow color
				MapSelectionMode selectionMode = MapSelectionMode.Select;	//default to select mode

				// Holding Alt when the drag ends switches the whole box to deselect mode;
				// otherwise the box toggles segments.
				if ( ( ModifierKeys & Keys.Alt ) == Keys.Alt )
				{
					selectionMode = MapSelectionMode.Deselect;
				}

				if( sender == _RectangleRubberband )
				{
					Extent mapExtent = Extent.Create( _NetworkViewerWnd.ScreenToMapRect( _RectangleRubberband.MapRectangle ) );

					//If the rubberband was just a click, give the mapper three pixels in each direction
					//as a target.
					if ( mapExtent.XMin == mapExtent.XMax && mapExtent.YMin == mapExtent.YMax )
					{
						double mapRangeOffset = TatukUtils.PixelsToMapUnits( _NetworkViewerWnd, 3 );
						mapExtent.XMin -= mapRangeOffset;
						mapExtent.XMax += mapRangeOffset;

						mapExtent.YMin -= mapRangeOffset;
						mapExtent.YMax += mapRangeOffset;
					}

					DRAROVEL_LayerVector roadSegLayer = (DRAROVEL_LayerVector)_RoadLayer;	//source layer for searching

                    //We need to transform our rubberband extent into the extent of the road layer.
                    //If the source data layer have the same CS of the current view, no need to take action.
                    //Some layers, such as mapinfo layers, may define their cs, but it is irrelevant because
                    //the ExtentFromCS() function returns a valid extent anyways. However,
                    //if their cs is undefined, do not call it on them because each call will throw
                    //a "projection equal zero" exception which causes more overhead.
                    Extent queryExtent = mapExtent;
                    // The reprojected extent is used both to fetch candidates from the layer and
                    // for the centroid test, so both work in the layer's coordinate system.
                    if ( roadSegLayer.CS.EPSG != DRAROVEL_Utils.CSUnknownCoordinateSystem.EPSG
                        && roadSegLayer.CS.EPSG != roadSegLayer.Viewer.CS.EPSG )
                    {
                        queryExtent = (Extent)roadSegLayer.CS.ExtentFromCS( roadSegLayer.Viewer.CS, mapExtent );
                    }

                    Extent selectionExtent = Extent.Empty;

					// Select road segments
					// Iterate over each shape
					foreach ( DRAROVEL_Shape shape in roadSegLayer.Loop( queryExtent ) )
					{
						// Only shapes whose centroid falls inside the box count, so a segment
						// merely crossing the box edge is left alone even though the layer loop
						// returned it for the query extent.
						if ( shape.IsInsideExtent(queryExtent, DRAROVEL_InsideType.Centroid) == true )
						{
							int roadSegID = (int)shape.Uid;
							bool deselect = false;

							// The station check compares the "ID" field against the station's
							// segment ID, while the selection list stores the shape Uid; the two
							// keys are different values and must not be swapped.
							int rsegID = (int)shape.GetField( "ID" );
							bool isStationSegment = false;
							if ( rsegID == _StationRoadSegID )
								isStationSegment = true;

							if ( selectionMode == MapSelectionMode.Select )
							{
								// If in selection mode
								if ( !_SelectedSegs.Contains( roadSegID ) )
								{
									_SelectedSegs.Add( roadSegID );  // Add to selected road segments
								}
								else
								{	//if it's not the station segment and is already selected
									if ( isStationSegment == true )
									{
										// Selecting again over an already selected station segment
										// leaves it selected, so one drag in select mode toggles
										// every other segment but never drops the station's own
										// segment.
										continue;
									}
									else
									{
										deselect = true;
										// Removing from the list and then deleting the highlight
										// shape below keeps the saved set and the yellow overlay
										// in step; changing one without the other makes the map
										// disagree with what gets saved.
										_SelectedSegs.Remove( roadSegID );
									}
								}
							}
							else
							{
								// The station segment is protected in deselect mode as well, so
								// neither mode can remove it from the selection or from the
								// highlight layer.
								if ( isStationSegment == true )
									continue;

								deselect = true;
								// If in deselection mode
								if ( _SelectedSegs.Contains( roadSegID ) )
								{
									_SelectedSegs.Remove( roadSegID );  // Remove from selected road segments
								}
							}

							//if we don't want to deselect, add it to the selection
							if ( deselect == false )
							{
								//The selectionExtent here is used to zoom to the selection, we will need to translate these
								//extents to the correct coordinate system before zooming to them
								_SegmentSelectionLayer.AddShape( shape.MakeEditable().CreateCopy() )
									.SetField( "segUID", roadSegID );

								//update the selection's extent
								if ( selectionExtent.Equals( Extent.Empty ) )
								{
									selectionExtent = (Extent)shape.Extent;
								}
								else
								{
									selectionExtent = (Extent)DRAROVEL_Utils.GisMaxExtent( selectionExtent, shape.Extent );
								}
							}
							else
							{
								// The highlight shape is found by the "segUID" field set when it
								// was added, so that field name must match the one used in the
								// AddShape calls.
								DRAROVEL_Shape deleteShape = _SegmentSelectionLayer.FindFirst(
									_SegmentSelectionLayer.Extent,
									"segUID=" + roadSegID.ToString() );
								if ( deleteShape != null )
									deleteShape.Delete();
							}
						}
					}

					//Update the _SelectionExtent
					if ( !selectionExtent.Equals( Extent.Empty ) )
					{
						// The zoom-to-selection extent only grows; deselecting segments never
						// shrinks it.
						if ( !_SelectionExtent.Equals( Extent.Empty ) )
						{
							_SelectionExtent = (Extent)DRAROVEL_Utils.GisMaxExtent(
								selectionExtent,
								_SelectionExtent );
						}
						else
						{
							_SelectionExtent = selectionExtent;
						}
					}

					_NetworkViewerWnd.Update();
				}
				else
				{
					throw new NotImplementedException( "An unknown rubberband has finished it's work." );
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void _ToolStripButton_Click( object sender, EventArgs e )
		{
			try
			{
				//note that if you add any buttons here, you need to update the
				//SetMapModeToolbarButtons function to check the appropriate box
				//and uncheck the other modes

				if ( sender == _ToolStripAddSegmentsButton )
				{
					_NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.Select;
					_RectangleRubberband.Enabled = true;
                    SetMapModeToolbarButtons();
				}
				else if ( sender == _ToolStripPanButton )
				{
					_RectangleRubberband.Enabled = false;
					_NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.Drag;
					SetMapModeToolbarButtons();
				}
				else if ( sender == _ToolStripZoomButton )
				{
					_RectangleRubberband.Enabled = false;
					_NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.Zoom;
					SetMapModeToolbarButtons();
				}
				else if ( sender == _ToolStripZoomExButton )
				{
					_RectangleRubberband.Enabled = false;
					_NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.ZoomEx;
					SetMapModeToolbarButtons();
				}
				else if ( sender == _ToolStripZoomSelectionButton )
				{
					// With nothing selected the extent stays empty and this button does nothing.
					if ( _SelectionExtent != Extent.Empty )
					{
						_NetworkViewerWnd.VisibleExtent = _SelectionExtent;
					}
				}
				else if ( sender == _ToolStripZoomInButton )
				{
					ZoomIn();
				}
				else if ( sender == _ToolStripZoomOutButton )
				{
					ZoomOut();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void _ViewManager_Disposed( object sender, EventArgs e )
		{
			try
			{
				// When the view manager is disposed the form drops its reference and unhooks the
				// event.
				ViewManager = null;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException( ex, this );
			}
		}
		#endregion

		#region Properties

		private ViewManager ViewManager
		{
			[DebuggerStepThrough]
			get { return _ViewManager; }
			set
			{
				if ( _ViewManager != value )
				{
					// The Disposed handler is moved from the old manager to the new one so only
					// one manager keeps this form alive through its event.
					if ( ViewManager != null )
						_ViewManager.Disposed -= _ViewManager_Disposed;

					_ViewManager = value;

					if ( ViewManager != null )
						_ViewManager.Disposed += _ViewManager_Disposed;
				}
			}
		}

		#endregion

		#region Methods
		private void InitializeLayers()
		{
			try
			{
				_SelectedSegs = new List<int>();

                //Adjust the _NetworkViewerWnd to the proper projection
                int tc = 0;
                // The projection string is tried first as a numeric EPSG code and otherwise
                // treated as WKT text.
                if ( int.TryParse( _ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection, out tc ) )
                    _NetworkViewerWnd.SetCSByEPSG( tc );
                else
                    _NetworkViewerWnd.SetCSByWKT( _ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection );


				_NetworkViewerWnd.SelectionColor = Color.Yellow;
				_NetworkViewerWnd.SelectionTransparency = 70;
				_NetworkViewerWnd.Cursor = Cursors.Default;

				_NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.Select;
				_RectangleRubberband.Enabled = true;

				// Draw network/TC sites
				foreach ( RSMapLayer srcLayer in ( (IEnumerable<RSMapLayer>)_ViewManager.CurrentView.MapLayers ).Reverse() )
				{
					// Road and traffic count layers are skipped here because dedicated copies are
					// added below; intersection layers are never shown in this dialog.
					if ( srcLayer.Visible && srcLayer.RSLayerType != RoadsoftLayerType.Intersection
							&& srcLayer.RSLayerType != RoadsoftLayerType.TrafficCount
							&& srcLayer.RSLayerType != RoadsoftLayerType.Road )
					{
						if ( srcLayer.RSLayerType == RoadsoftLayerType.External )
						{
							ExternalFileMapLayer cloneLayer = (ExternalFileMapLayer)( srcLayer.Clone() );

							cloneLayer.AddLayerToViewer( _NetworkViewerWnd );
						}
						else
						{
							RSMapLayer cloneLayer = (RSMapLayer)( srcLayer.Clone() );
							cloneLayer.AddLayerToViewer( _NetworkViewerWnd );
						}
					}
				}

                // The road layer is loaded fresh from the built-in definition rather than taken
                // from the current view, so it is present even when the view has it hidden.
                var builtinLayer = BuiltinMapLayer.Load( RoadsoftLayerType.Road );
				_RoadLayer = (RSMapLayer)( builtinLayer.Clone() );
				_RoadLayer.AddLayerToViewer( _NetworkViewerWnd );

				_TCLayer = (RSMapLayer)( _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.TrafficCount].Clone() );
				_TCLayer.AddLayerToViewer( _NetworkViewerWnd );

				// The highlight layer is added after the road and count layers so the yellow
				// copies draw over the road lines.
				_SegmentSelectionLayer = new DRAROVEL_LayerVector();
				_SegmentSelectionLayer.Params.Line.Color = Color.Yellow;
				_SegmentSelectionLayer.Params.Line.OutlineColor = Color.Black;
				_SegmentSelectionLayer.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Solid;
				_SegmentSelectionLayer.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Solid;
				// Negative widths are used for both the outline and the line, matching the station
				// layer below.
				_SegmentSelectionLayer.Params.Line.OutlineWidth = -1;
				_SegmentSelectionLayer.Params.Line.Width = -4;
				_NetworkViewerWnd.Add( _SegmentSelectionLayer );

				_RoadLayer.VectorParameters.Labels.Visible = true;
				_RoadLayer.VectorParameters.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
				_RoadLayer.VectorParameters.Labels.Allocator = true;
                _RoadLayer.VectorParameters.Labels.ColorOle = 65793;
				_RoadLayer.VectorParameters.Labels.Duplicates = false;   // Don't allow duplicate labels
				_RoadLayer.VectorParameters.Labels.Field = "Label";     // Specify the field to be used as label text
				_RoadLayer.VectorParameters.Labels.Color = Color.Black;
				_RoadLayer.VectorParameters.Labels.FontColor = Color.Black;
				_RoadLayer.VectorParameters.Labels.Color = Color.Black;
                var font = new Font( _RoadLayer.VectorParameters.Labels.Font.FontFamily, 10 );
				_RoadLayer.VectorParameters.Labels.Font = font;
				_RoadLayer.VectorParameters.Labels.Position = default( DRAROVEL_LabelPosition );

				// Add selection fields
				_SegmentSelectionLayer.AddField( "SegUID", DRAROVEL_FieldType.Number, 15, 0 );


				_TCLayerVector = new DRAROVEL_LayerVector();
				_TCLayerVector.Params.Line.Color = Color.Red;
				_TCLayerVector.Params.Line.OutlineColor = Color.Black;
				_TCLayerVector.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Solid;
				_TCLayerVector.Params.Line.OutlinePattern = DRAROVEL_BrushStyle.Solid;
				_TCLayerVector.Params.Line.OutlineWidth = -1;
				// The station highlight is drawn two units narrower than the count layer's own
				// line width.
				_TCLayerVector.Params.Line.Width = _TCLayer.VectorParameters.Line.Width - 2;
				_NetworkViewerWnd.Add( _TCLayerVector );

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException( ex, this );
			}
		}

		private void SetMapModeToolbarButtons()
		{
			_ToolStripAddSegmentsButton.Checked = ( _NetworkViewerWnd.Mode == DRAROVEL_ViewerMode.Select );
			_ToolStripPanButton.Checked = ( _NetworkViewerWnd.Mode == DRAROVEL_ViewerMode.Drag );
			_ToolStripZoomButton.Checked = ( _NetworkViewerWnd.Mode == DRAROVEL_ViewerMode.Zoom );
			_ToolStripZoomExButton.Checked = ( _NetworkViewerWnd.Mode == DRAROVEL_ViewerMode.ZoomEx );
		}

		private void UpdateCurrentSample()
		{
			// Library selections are cleared first because this dialog draws its own selection
			// with copied shapes on separate layers.
			_TCLayer.ClearSelections( false );
			_RoadLayer.ClearSelections( false );

			if ( _Station != null )
			{
				_TCLayerVector.RevertAll();
				// The station must be processed before the roads: it sets the selection extent,
				// which the road pass then widens to include every linked segment.
				UpdateStationSelection();
				UpdateRoadSelection();
			}
			else
			{
				_SelectedSegs.Clear();
				_SegmentSelectionLayer.Items.Clear();
				_TCLayerVector.Items.Clear();
			}
		}

		private void UpdateRoadSelection()
		{
			//We're going to select road segments for each road segment for the station
			DataTable segDT = new DataTable();
			Extent resultExtent = Extent.Empty;

			try
			{
				segDT = _Station.GetSegments();
			}
			catch (Exception ex)
			{
				throw new TrafficCountException( "Exception loading selected segments on map.", ex );
			}
			// The list is rebuilt from the database rows, so anything selected on the map before
			// this call is discarded.
			_SelectedSegs.Clear();

			//Iterate over the selected road segments
			DRAROVEL_LayerVector vectorRoadLayer = (DRAROVEL_LayerVector)_RoadLayer;
			foreach (DataRow row in segDT.Rows)
			{
				int rseguid = (int)row["UID"];
				int idmeasID = (int)row["RSegID"];

				// Each stored Uid is expected to exist in the road layer; a missing shape throws
				// on the next line and the error reaches the Shown handler.
				DRAROVEL_Shape shape = vectorRoadLayer.GetShape( rseguid );

				//... add the selected road segment to our selection layer
				//Adding the shape to the _SegmentSelectionLayer layer will transform the
				//shape to the _SegmentSelectionLayer's cs.

				//First make a duplicate copy
				DRAROVEL_Shape duplicateShape = shape.MakeEditable();

				//Second add the duplicate copy as a shape to the selection layer
				_SegmentSelectionLayer.AddShape( duplicateShape.CreateCopy() )
					.SetField( "segUID", rseguid );

				//Third, update the _SelectionExtent
				if ( resultExtent.Equals( Extent.Empty ) )
				{
					resultExtent = (Extent)shape.Extent;
				}
				else
				{
					resultExtent = (Extent)DRAROVEL_Utils.GisMaxExtent( resultExtent, shape.Extent );
				}

				if ( !_SelectedSegs.Contains( rseguid ) )
				{
					// Add selected road segments
					_SelectedSegs.Add( rseguid );
				}
			}

			if ( !_SelectionExtent.Equals( Extent.Empty ) )
			{
				_SelectionExtent = (Extent)DRAROVEL_Utils.GisMaxExtent( resultExtent, _SelectionExtent );
				// Both branches pad the combined extent by 20 before it becomes the visible
				// extent, so the station and its segments are not drawn against the map edge.
				TatukUtils.BufferExtent( ref _SelectionExtent, 20, null, null );
			}
			else
			{
				_SelectionExtent = resultExtent;
				TatukUtils.BufferExtent( ref _SelectionExtent, 20, null, null );
			}

			_NetworkViewerWnd.VisibleExtent = _SelectionExtent;
			_NetworkViewerWnd.Update();
		}

		private void UpdateStationSelection()
		{
			try
			{
				//add the segment to the _TCLayerVector layer
				DRAROVEL_Shape stationShape = ( (DRAROVEL_LayerVector)_TCLayer )
					.GetShape( _Station.UID );
				_TCLayerVector.AddShape( stationShape.MakeEditable().CreateCopy() );

				//make the map selection extent that of the station, this is what we zoom to
				_SelectionExtent = (Extent)( stationShape.Extent );
			}
			catch( Exception ex )
			{
				throw new TrafficCountException( "Exception trying to update the map station selection.", ex );
			}
		}

		private void ZoomIn()
		{
			if ( _NetworkViewerWnd.IsEmpty ) return;

			// The original cursor is restored in finally so a failing zoom does not leave the wait
			// cursor showing.
			Cursor origCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				_NetworkViewerWnd.Zoom *= 2;
			}
			finally
			{
				Cursor = origCursor;
			}
		}

		private void ZoomOut()
		{
			if ( _NetworkViewerWnd.IsEmpty ) return;

			Cursor origCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				_NetworkViewerWnd.Zoom /= 2;
			}
			finally
			{
				Cursor = origCursor;
			}
		}
		#endregion

		#region Dispose Methods
		protected override void Dispose( bool disposing )
		{
			// Clean up any resources 
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}

				try
				{
					ViewManager = null;
				}
				catch (Exception exc)
				{
					Trace.WriteLine( "Swallowed exception (" + exc.GetType().Name + ") setting ViewManager = null: " + exc.ToHumanReadableString(), this.GetType().Name);
				}
			}

			// Let parent dispose
			base.Dispose( disposing );
		}

		#endregion

		#region Fields
		Extent _SelectionExtent = Extent.Empty;
		private ViewManager _ViewManager = null;
		private RSMapLayer _RoadLayer = null;
		private RSMapLayer _TCLayer = null;
		private DRAROVEL_LayerVector _TCLayerVector = null;
		private DRAROVEL_LayerVector _SegmentSelectionLayer = null;
		private List<int> _SelectedSegs = null;
		private MapRectangleRubberband _RectangleRubberband = null;
		private Form _Invoker = null;
		private bool _CtrlShiftPressed = false;
		private Station _Station = null;
		private int _StationRoadSegID = -1;
		#endregion
	}
}
