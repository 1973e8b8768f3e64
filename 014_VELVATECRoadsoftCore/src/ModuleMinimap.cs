/*
 * Drives a secondary map viewer that shows a module's minimap features, the framework road
 * segments they sit on, markers at those segments' begin and end milepoints, and the current
 * feature. The constructor hooks data-manager and minimap-info events. Assigning MapViewer once
 * hooks mouse events and runs Initialize. When the current feature changes, PopulateMap rebuilds
 * the segment, intersection and main scratch layers as needed, clones the view's background layers
 * on the first pass, then has HighlightCurrentShape copy the current shape into its own layer and
 * zoom to it. Left clicks select main-layer shapes and push them back to the module layer. Dispose
 * unhooks the events.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Roadsoft.Core
{
	public class ModuleMinimap : IDisposable
	{
		/// <summary>
		/// Hidden layer created on the first handled left click; it holds the point and its buffer
		/// used to find clicked shapes, and is cleared on later clicks.
		/// </summary>
		private ScratchMapLayer _ClickScratchLayer;
		/// <summary>
		/// Holds a copy of only the current feature, drawn with the outline colour; created lazily
		/// by HighlightCurrentShape.
		/// </summary>
		private ScratchMapLayer _CurrentScratchLayer;
		private IModuleDataManager _DataManager;
		/// <summary>
		/// Point markers at segment begin and end milepoints, each carrying an "MP" field that the
		/// tooltip reads.
		/// </summary>
		protected ScratchMapLayer _IntersectionScratchLayer;
		protected RoadsoftLayerType _LayerType;
		/// <summary>
		/// Copies of the module shapes for the rows in MiniMapFeatures, with "ID", "origUID" and
		/// "Label" fields; their selection state follows the module layer's SelectedUIDs.
		/// </summary>
		protected ScratchMapLayer _MainScratchLayer;
		/// <summary>
		/// Number of shapes actually added by the last PopulateMainScratchLayer; rows with no
		/// matching module shape are not counted.
		/// </summary>
		private int _MainScratchLayerShapeCount;
		protected DRAROVEL_ViewerWnd _MapViewer;
		private IModuleManager _ModuleManager;
		protected RSMapLayer _ModuleMapLayer;
		/// <summary>
		/// Viewer mode saved when the middle button goes down and restored when it comes up.
		/// </summary>
		private DRAROVEL_ViewerMode _PrevMode;
		protected ScratchMapLayer _SegmentScratchLayer;
		/// <summary>
		/// Copies of the work-section segments keyed by segment ID, rebuilt on every
		/// PopulateMapSegmentsAndInts call and used to place the milepoint markers.
		/// </summary>
		protected Dictionary<int, DRAROVEL_Shape> _SegmentShapes;
		protected ViewManager _ViewManager;
		/// <summary>
		/// Set on the first PopulateMap so the background layers are cloned into the viewer only
		/// once.
		/// </summary>
		private bool _MiniMapSetup;
		private Form _HostingForm;
		[NonSerialized]
		private bool _Disposed;
		[NonSerialized]
		private bool _IsDisposing;
		[NonSerialized]
		protected object _DisposeLock;
		[NonSerialized]
		private bool _OnDisposingRaised;

		protected IModuleDataManager DataManager
		{
			get
			{
				return _DataManager;
			}
			set
			{
				// Handlers move from the old manager to the new one; assigning the same instance
				// does nothing, so a handler is never subscribed twice. The minimap-info handler
				// is tied to the same lifetime, so assigning null removes both.
				var dataManager = _DataManager;
				if (dataManager != value)
				{
					if (dataManager != null)
					{
						dataManager.CurrentFeatureIDChanged -= _DataManager_SelectionChanged;
						ModuleMinimapInfo.MiniMapCurrentFeatureSelectionFlagChanged -=
							ModuleMinimapInfo_MiniMapCurrentFeatureSelectionFlagChanged;
					}
					_DataManager = value;
					var crtMgr = _DataManager;
					if (crtMgr != null)
					{
						crtMgr.CurrentFeatureIDChanged += _DataManager_SelectionChanged;
						ModuleMinimapInfo.MiniMapCurrentFeatureSelectionFlagChanged +=
							ModuleMinimapInfo_MiniMapCurrentFeatureSelectionFlagChanged;
					}
				}
			}
		}

		private Form HostingForm
		{
			get
			{
				// Looked up from the viewer on first use and cached; it is the owner for the
				// exception dialogs.
				if (_HostingForm == null)
				{
					_HostingForm = _MapViewer.FindForm();
				}
				return _HostingForm;
			}
		}

		public string MinimapTooltip { get; private set; }

		public bool MinimapToolstripVisible { get; private set; }

		public DRAROVEL_ViewerWnd MapViewer
		{
			get
			{
				return _MapViewer;
			}
			set
			{
				// Only the first assignment takes effect and later ones are ignored, so the mouse
				// handlers and Initialize run once per instance.
				if (_MapViewer == null)
				{
					_MapViewer = value;
					_MapViewer.MouseDown += _MiniMapViewer_MouseDown;
					_MapViewer.MouseUp += _MiniMapViewer_MouseUp;
					// Needs _ModuleMapLayer, which the constructor sets. Point and line module
					// layers get a zero selection width and transparency; polygon layers keep the
					// viewer's defaults.
					if (_ModuleMapLayer.VectorTypes != VectorType.Polygon)
					{
						_MapViewer.SelectionWidth = 0;
						_MapViewer.SelectionTransparency = 0;
					}
					_MapViewer.SelectionColor = Color.Yellow;
					_MapViewer.BackColor = Color.Beige;
					Initialize();
				}
			}
		}

		public IModuleMiniMapInfo ModuleMinimapInfo { get; private set; }

		public event EventHandler MinimapToolstripVisibilityChanged;

		private void OnMinimapToolstripVisibilityChanged()
		{
			MinimapToolstripVisibilityChanged?.Invoke(this, System.EventArgs.Empty);
		}

		public event EventHandler InitializeSplitToolbarRequested;

		private void OnInitializeSplitToolbarRequested()
		{
			InitializeSplitToolbarRequested?.Invoke(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Starts at -2, which differs from the 0 that GetPRNo returns for an empty table, so the
		/// first PopulateMap still rebuilds.
		/// </summary>
		protected int _CurrentPRNo = -2;
		protected Color _OutlineColor = Color.Red;
		protected Color _SelectedColor = Color.Yellow;
		protected Color _UnselectedColorLine = Color.Gray;
		protected Color _UnselectedColorPoint = Color.White;

		public ModuleMinimap(IModuleMiniMapInfo moduleMiniMapInfo, IModuleDataManager dataManager, IModuleManager moduleManager,
			ViewManager viewManager, RSMapLayer rsMapLayer)
		{
			ModuleMinimapInfo = moduleMiniMapInfo;
			// Must come after ModuleMinimapInfo is assigned, because the DataManager setter
			// subscribes to an event on it.
			DataManager = dataManager;
			_ModuleManager = moduleManager;
			_ViewManager = viewManager;
			_ModuleMapLayer = rsMapLayer;
			_LayerType = (moduleManager.ModuleType).GetLayerForModule();
		}

		private void _DataManager_SelectionChanged(object sender, EventArgs e)
		{
			// Mouse-down handling wraps its selection changes in a HushHelper on the viewer, so
			// selection changes raised during a click are ignored here.
			if (HushHelper.IsKeyHushed(_MapViewer))
			{
				return;
			}

			try
			{
				// Fewer rows than counted shapes means features were removed, so the main layer is
				// rebuilt. For example, 5 shapes against 4 rows triggers a rebuild. A row count
				// that has grown is left to PopulateMap.
				if (ModuleMinimapInfo.MiniMapFeatures.Rows.Count < _MainScratchLayerShapeCount)
				{
					PopulateMainScratchLayer();
				}

				// With no selection, the main and current highlights are cleared and the full
				// PopulateMap pass is skipped.
				if (!_DataManager.HasSelection())
				{
					((DRAROVEL_LayerVector)_MainScratchLayer.DRAROVELLayer).RevertShapes();
					((DRAROVEL_LayerVector)_CurrentScratchLayer.DRAROVELLayer).RevertShapes();
					_MapViewer.Update();
					return;
				}

				PopulateMap();
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		private void _MiniMapViewer_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				// First if middle button = recenter map
				if (e.Button == MouseButtons.Middle)
				{
					// The middle button temporarily drags the map with the middle button; MouseUp
					// restores the saved mode.
					_PrevMode = _MapViewer.Mode;
					_MapViewer.Mode = DRAROVEL_ViewerMode.Drag;
					_MapViewer.ModeMouseButton = MouseButtons.Middle;
				}
	            else if ( e.Button == MouseButtons.Left )
	            {
					// We only want to intercept clicks while in select mode
					if (_MapViewer.Mode != DRAROVEL_ViewerMode.Select)
					{
						return;
					}

					// We don't want to intercept clicks on Intersection layer
					if (_LayerType == RoadsoftLayerType.Intersection)
					{
						return;
					}

					// The click layer is added to the viewer but hidden, so the probe shapes it
					// holds are never drawn.
					if ( _ClickScratchLayer == null )
					{
						_ClickScratchLayer = ScratchMapLayer.Create();
						_ClickScratchLayer.AddLayerToViewer( _MapViewer );
						_ClickScratchLayer.Visible = false;
					}
					else
					{
						((DRAROVEL_LayerVector)_ClickScratchLayer.DRAROVELLayer).RevertShapes();
					}

					// do a mini buffer to identify which Shape to highlight
					var point = _MapViewer.ScreenToMap( DRAROVEL_Utils.Point( e.X, e.Y ) );
					// A zero-size point at the click is buffered by 4 pixels, converted to map
					// units, into a polygon used below as the search geometry.
					var ptShape = ( ( DRAROVEL_LayerVector ) _ClickScratchLayer ).CreateShape( DRAROVEL_ShapeType.Point );
					ptShape.AddPart();
					ptShape.AddPoint( point );
					ptShape.Params.Marker.Size = 0;
					ptShape.Params.Marker.OutlineWidth = 0;
					var bufferPoint = ( ( DRAROVEL_LayerVector ) _ClickScratchLayer ).AddShape( TatukUtils.TatukTopology.MakeBuffer( ptShape, TatukUtils.PixelsToMapUnits( _MapViewer, 4 ),
						9, true ) );

					// Process!
					int currentUID = ModuleMinimapInfo.MiniMapCurrentUID;
					int newSelID = -1;
					List<int> uidsToSelect = new List<int>();

					// This is a quick hit test within 5.0 divided by the zoom in map units. A
					// click that hits nothing on the main layer goes to HandleViewerMouseDown
					// instead.
					if ( ( ( DRAROVEL_LayerVector ) _MainScratchLayer ).Locate( _MapViewer.ScreenToMap( DRAROVEL_Utils.Point( e.X, e.Y ) ), 5.0 / _MapViewer.Zoom ) != null )
					{
						// Hushes the viewer so the data manager's selection-changed handler skips
						// the events raised by the changes below.
						using ( new HushHelper( _MapViewer ) )
						{
							// Finds main-layer shapes related to the buffer by the relation
							// pattern "T********", in DE-9IM form: the interiors must intersect.
							// Every match is then walked with FindNext.
							DRAROVEL_Shape feat = ( ( DRAROVEL_LayerVector ) _MainScratchLayer.DRAROVELLayer ).FindFirst( bufferPoint.Extent,"", bufferPoint, "T********", true );
							if ( feat == null )
							{
								return;
							}

							while ( feat != null )
							{
								int shapeUID = ( int ) feat.GetField( "origUID" );
								int shapeID = ( int ) feat.GetField( "ID" );

								// On road layers each hit only becomes the new current feature,
								// and the last hit found wins. On other layers, an already
								// selected hit other than the current UID becomes the candidate.
								// An unselected hit is selected, recoloured and queued. Example:
								// hits A (selected, current) and B (unselected) give newSelID =
								// B's ID and queue only B.
								if ( ( ( feat.IsSelected ) && ( currentUID != shapeUID ) ) || ( _LayerType == RoadsoftLayerType.Road ) )
								{
									newSelID = shapeID;
								}

								if ( !feat.IsSelected && _LayerType != RoadsoftLayerType.Road )
								{
									_MainScratchLayer.SelectShape( feat );
									feat.Params.Line.Color = _SelectedColor;
									feat.Params.Marker.Color = _SelectedColor;
									newSelID = shapeID;
									uidsToSelect.Add( shapeUID );
								}

								feat = ( ( DRAROVEL_LayerVector ) _MainScratchLayer.DRAROVELLayer ).FindNext();
							}
						}

						//this allows the selected row in the grid view to be updated
						if (uidsToSelect.Count > 0)
						{
							// Pushes the newly selected UIDs to the module layer, so the grid's
							// selected row follows the click.
							_ModuleMapLayer.SelectShapes( uidsToSelect, false );
						}

						// -1 means no hit qualified, so the current feature is left unchanged.
						if ( newSelID > -1 )
						{
							ModuleMinimapInfo.UpdateCurrentFeature( newSelID );
						}
					}
					else
					{
						HandleViewerMouseDown( e );
					}

					_MapViewer.Update();
				}
			}
			catch ( Exception ex )
			{
				ex.DisplayException( HostingForm );
			}
		}

		private void _MiniMapViewer_MouseUp( object sender, MouseEventArgs e )
		{
			try
			{
				if ( e.Button == MouseButtons.Middle )
				{
					// Restores the mode saved on middle-button down; the mouse button always goes
					// back to Left.
					_MapViewer.Mode = _PrevMode;
					_MapViewer.ModeMouseButton = MouseButtons.Left;
				}
			}
			catch ( Exception ex )
			{
				ex.DisplayException();
			}
		}

		private void ModuleMinimapInfo_MiniMapCurrentFeatureSelectionFlagChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Recolours the main-layer shapes when minimap-info reports that the selection
				// flag changed.
				UpdateSelectionColor();
			}
			catch (Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		public void FlashSegmentShape(int segmentID)
		{
			// Nothing to flash before the first PopulateMapSegmentsAndInts has created the segment
			// layer.
			if (_SegmentScratchLayer == null)
			{
				return;
			}

			// Every segment shape whose "ID" equals segmentID flashes, not only the first one.
			foreach ( DRAROVEL_Shape feat in ( ( DRAROVEL_LayerVector ) _SegmentScratchLayer.DRAROVELLayer ).Loop() )
			{
				var featSegmentID = feat.GetField( "ID" ).ToValueOrDefault<int>();
				if ( segmentID == featSegmentID )
				{
					feat.Flash( 2, 100 );
				}
			}
		}

		private int GetPRNo( DataTable dt )
		{
			int prNo = 0;

			// Reads "PRNo" from the first row only; an empty table gives 0. The cell may hold a PR
			// value, which is converted to int explicitly, or a boxed int.
			if ( dt.Rows.Count > 0 )
			{
				var prCell = dt.Rows[ 0 ];
				if ( prCell[ "PRNo" ] is PR )
				{
					prNo = ( int ) ( PR ) prCell[ "PRNo" ];
				}
				else
				{
					prNo = ( int ) ( prCell[ "PRNo" ] );
				}
			}

			return prNo;
		}

		/// <summary>
		/// Called when a select-mode left click misses every main-layer shape; the base class does
		/// nothing.
		/// </summary>
		protected virtual void HandleViewerMouseDown( MouseEventArgs e )
		{
		}

		public void HighlightCurrentShape(int uid, bool rebuildingAllShapes)
		{
			try
			{
				DRAROVEL_LayerVector currentLayer = null;

				// Create scratch layer if it doesn't exist
				if (_CurrentScratchLayer == null)
				{
					// Created on first use with the module layer's point, line and polygon
					// parameters. Widths are then set smaller than the module layer's. For
					// example, a line width of 6 with outline 3 gives 4 with outline 2.
					_CurrentScratchLayer = new ScratchMapLayer();

					FeatureParameters.CopyValues(_ModuleMapLayer.VectorParameters.Point, _CurrentScratchLayer.VectorParameters.Point);
					FeatureParameters.CopyValues(_ModuleMapLayer.VectorParameters.Line, _CurrentScratchLayer.VectorParameters.Line);
					FeatureParameters.CopyValues(_ModuleMapLayer.VectorParameters.Polygon, _CurrentScratchLayer.VectorParameters.Polygon);
	                _CurrentScratchLayer.AddLayerToViewer( _MapViewer );
	                currentLayer = (DRAROVEL_LayerVector)_CurrentScratchLayer.DRAROVELLayer;

	                if ( _LayerType == RoadsoftLayerType.Intersection ) // This makes intersection highlighting look better
	                {
						currentLayer.Transparency = 50;
					}

                    _CurrentScratchLayer.VectorParameters.Polygon.Pattern = Pattern.Diagonal;
                    _CurrentScratchLayer.VectorParameters.Line.Pattern = Pattern.Dashes;

					// Adjust shape highlighting
					currentLayer.Params.Line.Width = ((DRAROVEL_LayerVector)_ModuleMapLayer.DRAROVELLayer).Params.Line.Width - 2;
					currentLayer.Params.Line.OutlineWidth = ((DRAROVEL_LayerVector)_ModuleMapLayer.DRAROVELLayer).Params.Line.OutlineWidth - 1;
					currentLayer.Params.Line.OutlineColor = _OutlineColor;

					currentLayer.Params.Marker.Style = 0;
					currentLayer.Params.Marker.Size = ((DRAROVEL_LayerVector)_ModuleMapLayer.DRAROVELLayer).Params.Marker.Size - 3;
					currentLayer.Params.Marker.OutlineWidth = ((DRAROVEL_LayerVector)_ModuleMapLayer.DRAROVELLayer).Params.Marker.OutlineWidth - 2;
					currentLayer.Params.Marker.Pattern = DRAROVEL_BrushStyle.Clear;
					currentLayer.Params.Marker.OutlineColor = _OutlineColor;
				}
				else
				{
					currentLayer = (DRAROVEL_LayerVector)_CurrentScratchLayer.DRAROVELLayer;
					// On later calls the previous highlight is discarded before the new shape is
					// added.
					currentLayer.RevertAll();
				}

				if (uid > -1)
				{
					// A missing shape returns early, which skips the selection recolouring and the
					// layer update below.
					DRAROVEL_Shape currentShape = ((DRAROVEL_LayerVector)_ModuleMapLayer.DRAROVELLayer).GetShape(uid);

					// Couldn't find the feature - if rebuildAll happened and this wasn't reset, this could be why it's not found
					if (currentShape == null)
					{
						return;
					}

					HighlightCurrentShape_AddShape(currentLayer, currentShape);
					// Inside PopulateMap the viewer is locked, so zooming is skipped here;
					// PopulateMap's finally block zooms after it unlocks.
					if (!_MapViewer.IsLocked)
					{
						ZoomToSelection();
					}

					// Showing a highlight also shows the viewer and raises the
					// toolstrip-visibility event, so listeners can show the minimap toolstrip.
					_MapViewer.Visible = true;
					MinimapToolstripVisible = true;

					var handler = MinimapToolstripVisibilityChanged;
					if (handler != null)
					{
						handler.Invoke(this, System.EventArgs.Empty);
					}
				}
				else
				{
					//if there was a shape, clear it out
					((DRAROVEL_LayerVector)_MainScratchLayer.DRAROVELLayer).RevertShapes();
					((DRAROVEL_LayerVector)_IntersectionScratchLayer.DRAROVELLayer).RevertShapes();
					((DRAROVEL_LayerVector)_CurrentScratchLayer.DRAROVELLayer).RevertShapes();
					_MapViewer.Visible = false;
					MinimapToolstripVisible = false;

					var handler = MinimapToolstripVisibilityChanged;
					if (handler != null)
					{
						handler.Invoke(this, System.EventArgs.Empty);
					}
				}

				// After a full rebuild, PopulateMainScratchLayer has already coloured every shape,
				// so recolouring is skipped.
				if (!rebuildingAllShapes)
				{
					UpdateSelectionColor();
				}

				_CurrentScratchLayer.Update();
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		protected virtual void HighlightCurrentShape_AddShape( DRAROVEL_LayerVector layer, DRAROVEL_Shape currentShape )
		{
		    // Adds a copy, not the module layer's own shape, and clears the copy's selection flag.
		    layer.AddShape( currentShape.CreateCopy() ).IsSelected = false;
		}

		protected virtual void Initialize()
		{
			// Runs once, from the MapViewer setter. The base version only raises
			// InitializeSplitToolbarRequested.
			OnInitializeSplitToolbarRequested();
		}

		public void PopulateMap()
		{
			try
			{
				// A locked viewer marks a pass already under way. The finally block still runs on
				// this return: it clears MiniMapRebuildAll, then unlocks, updates and zooms.
				if (_MapViewer.IsLocked)
				{
					return;
				}

				_MapViewer.Lock();

				bool rebuildingAllShapes = false;

				var newPRNo = GetPRNo(ModuleMinimapInfo.MiniMapFeatures);
				// The layers are fully rebuilt when the first row's PR number changes (for
				// example, 12 to 15), when a rebuild is requested, or always for intersection
				// layers.
				if (newPRNo != _CurrentPRNo || ModuleMinimapInfo.MiniMapRebuildAll || _LayerType == RoadsoftLayerType.Intersection)
				{
					rebuildingAllShapes = true;
					PopulateMapSegmentsAndInts();
					PopulateMainScratchLayer();
					_CurrentPRNo = newPRNo;
				}

				// The background layers are copied in only once, on the first pass.
				if (!_MiniMapSetup)
				{
					_MiniMapSetup = true;
					SetupMiniMapViewer();
				}

				//only happens if rebuildingAllShapes is never true, like if Work by Section wasn't starting on the correct form/grid.
				if (_MainScratchLayer == null)
				{
					// Covers the case where no rebuild ever ran, so the main layer was never
					// created.
					PopulateMainScratchLayer();
				}

				HighlightCurrentShape(ModuleMinimapInfo.MiniMapCurrentUID, rebuildingAllShapes);
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
			finally
			{
				// Clears the rebuild request whether or not the pass succeeded, so each request
				// causes one rebuild.
				ModuleMinimapInfo.MiniMapRebuildAll = false;
				_MapViewer.Unlock();
				_MapViewer.Update();
				ZoomToSelection();
			}
		}

		private void SetupMiniMapViewer()
		{
			// Gives the minimap the same coordinate system as the current main view, by EPSG code.
			_MapViewer.SetCSByEPSG(_ViewManager.CurrentView.Viewer.CS.EPSG);

			// Walks the view's layers from last to first and adds a clone of each visible layer
			// except intersection layers.
			foreach (var rsMapLayer in Enumerable.Reverse(_ViewManager.CurrentView.MapLayers))
			{
				if (rsMapLayer.Visible && rsMapLayer.RSLayerType != RoadsoftLayerType.Intersection)
				{
					var newMapLayer = (RSMapLayer) rsMapLayer.Clone();
					newMapLayer.AddLayerToViewer(_MapViewer);
				}
			}
		}

		protected virtual void PopulateMapSegmentsAndInts()
		{
			var fSegMap = BuiltinMapLayer.Load( RoadsoftLayerType.FrameworkSegment );
			var connectedSegsUIDDictionary = new Dictionary<int, DRAROVEL_Shape>();

			DRAROVEL_LayerVector roadLayer = null;

			// Show Work Section roads
			if ( _SegmentScratchLayer == null )
			{
				// The "Roads" layer is created and given its fields on the first call. Later calls
				// find it by that name and clear its shapes.
				_SegmentScratchLayer = new ScratchMapLayer();
				_SegmentScratchLayer.AddLayerToViewer( _MapViewer );
				roadLayer = (DRAROVEL_LayerVector) _SegmentScratchLayer.DRAROVELLayer;
				roadLayer.Name = "Roads";
				roadLayer.Params.Line.Width = -3;
				roadLayer.Params.Line.OutlineWidth = -1;
				roadLayer.Params.Line.Color = Color.White;
				roadLayer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
				roadLayer.Params.Labels.Allocator = true;
				roadLayer.Params.Labels.Position = DRAROVEL_LabelPosition.Flow;
				roadLayer.Params.Labels.Field = "Label";
				roadLayer.Params.Labels.Color = Color.Black;
				roadLayer.Params.Labels.OutlineColor = Color.Black;
				roadLayer.Params.Labels.FontColor = Color.Black;

				// Add our fields
				roadLayer.AddField( "ID", DRAROVEL_FieldType.Number, 15, 0 );
				roadLayer.AddField( "Label", DRAROVEL_FieldType.String, 255, 0 );
				roadLayer.AddField( "BMP", DRAROVEL_FieldType.String, 50, 0 );
				roadLayer.AddField( "EMP", DRAROVEL_FieldType.String, 50, 0 );
			}
			else
			{
				roadLayer = (DRAROVEL_LayerVector) _MapViewer.Get( "Roads" );
				roadLayer.RevertShapes();
			}

			_SegmentShapes = new Dictionary<int, DRAROVEL_Shape>();

			// Each work-section UID found in the framework segment layer is copied in with its
			// name as the label. BMP and EMP are reformatted to three decimals, so "1.5" becomes
			// "1.500". Segment IDs must not repeat, because Dictionary.Add throws on a duplicate
			// key.
			foreach ( int segmentUID in ModuleMinimapInfo.MiniMapFWSegUIDs )
			{
				var segmentShape = ( ( DRAROVEL_LayerVector ) fSegMap.DRAROVELLayer ).GetShape( segmentUID );
				if (segmentShape != null)
				{
					var id = int.Parse( segmentShape.GetField( "ID" ).ToString() );
					var blah = roadLayer.AddShape( segmentShape.CreateCopy() );
					blah.SetField( "ID", id );
					blah.SetField( "Label", segmentShape.GetField( "Name" ) );
					blah.SetField("BMP", decimal.Parse(segmentShape.GetField( "BMP" ).ToString()).ToString("0.000"));
					blah.SetField("EMP", decimal.Parse(segmentShape.GetField( "EMP" ).ToString()).ToString("0.000"));
					
					_SegmentShapes.Add( id, blah.CreateCopy() );

					// Find Connected Roads
					var connectedRoads = fSegMap.GetIntersectingShapes( segmentShape, 40.0, "ID" );
					foreach ( var connSegmentShape in connectedRoads.Keys )
					{
						int uid = (int)connSegmentShape.Uid;
						int connSegmentID = int.Parse( connSegmentShape.GetField( "ID" ).ToSafeString() );

						if ( !connectedSegsUIDDictionary.ContainsKey( connSegmentID ) && !ModuleMinimapInfo.MiniMapFWSegUIDs.Contains( uid ) )
						{
							connectedSegsUIDDictionary.Add( connSegmentID, connSegmentShape.CreateCopy() );
						}
					}
				}
			}

			foreach ( var connSegmentKV in connectedSegsUIDDictionary )
			{
				if (!ModuleMinimapInfo.MiniMapFWSegUIDs.Contains(connSegmentKV.Key))
				{
					var blah = roadLayer.AddShape(connSegmentKV.Value);
					blah.SetField("ID", connSegmentKV.Key);
					blah.SetField("Label", connSegmentKV.Value.GetField("Name"));
					// Connected roads are drawn black and thinner, with no outline, unlike the
					// white work-section roads.
					blah.Params.Line.Width = -1;
					blah.Params.Line.Color = Color.Black;
					blah.Params.Line.OutlineWidth = 0;
				}
			}

			// Show Work Section intersections
			DRAROVEL_LayerVector intLayer = null;

			if (_IntersectionScratchLayer == null)
			{
				// The "Intersections" layer is created on the first call. Later calls find it by
				// name and clear it.
				_IntersectionScratchLayer = new ScratchMapLayer();
				_IntersectionScratchLayer.AddLayerToViewer(_MapViewer);
				intLayer = (DRAROVEL_LayerVector)_IntersectionScratchLayer.DRAROVELLayer;
				intLayer.Name = "Intersections";
				intLayer.Params.Marker.Size = -5;
				intLayer.Params.Marker.OutlineWidth = -1;

				// Add our fields
				intLayer.AddField("MP", DRAROVEL_FieldType.String, 50, 0);
			}
			else
			{
				intLayer = (DRAROVEL_LayerVector)_MapViewer.Get("Intersections");
				intLayer.RevertShapes();
			}

			// Holds every milepoint string already marked, BMPs and EMPs alike, so a point shared
			// by adjoining segments gets one marker. Example: A 0.000–1.250 and B 1.250–2.000 give
			// three markers, not four.
			var beginMilepoints = new List<string>();
			foreach ( var backgroundShape in _SegmentShapes )
			{
				var segment = backgroundShape.Value;
				var bmp = segment.GetField( "BMP" ).ToString();

				if ( !beginMilepoints.Contains( bmp ) )
				{
					beginMilepoints.Add( bmp );

					if ( segment != null )
					{
						// Not sure why, but we can't add a Point directly to some layer types (such as polyline)
						// so we need to explicitly cast it to a Shapelib shape.
						var newShape = intLayer.CreateShape( DRAROVEL_ShapeType.Point ) as DRAROVEL_ShapePoint;
						newShape.AddPart();
						// A begin milepoint is marked at the segment's first vertex, and an end
						// milepoint at its last vertex.
						newShape.AddPoint( segment.GetFirstPoint() );
						newShape.SetField( "MP", bmp );
					}
				}

				var emp = segment.GetField( "EMP" ).ToString();

				if ( !beginMilepoints.Contains( emp ) )
				{
					beginMilepoints.Add( emp );

					if ( segment != null )
					{
						var newShape = intLayer.CreateShape( DRAROVEL_ShapeType.Point ) as DRAROVEL_ShapePoint;
						newShape.AddPart();
						newShape.AddPoint( segment.GetLastPoint() );
						newShape.SetField( "MP", emp );
					}
				}
			}

			_SegmentScratchLayer.Update();
		}

		private void PopulateMainScratchLayer()
		{
			DRAROVEL_LayerVector layer = null;

			// Main select layer
			if (_MainScratchLayer == null)
			{
				// On first creation the module layer's line and point colours are captured as the
				// unselected colours, which later recolouring restores.
				_MainScratchLayer = ScratchMapLayer.Create();
				_UnselectedColorLine = _ModuleMapLayer.VectorParameters.Line.Color;
				_UnselectedColorPoint = _ModuleMapLayer.VectorParameters.Point.Color;

				FeatureParameters.CopyValues(_ModuleMapLayer.VectorParameters.Point, _MainScratchLayer.VectorParameters.Point);
				FeatureParameters.CopyValues(_ModuleMapLayer.VectorParameters.Line, _MainScratchLayer.VectorParameters.Line);
				FeatureParameters.CopyValues(_ModuleMapLayer.VectorParameters.Polygon, _MainScratchLayer.VectorParameters.Polygon);
				_MainScratchLayer.AddLayerToViewer(_MapViewer);
				layer = (DRAROVEL_LayerVector)_MainScratchLayer.DRAROVELLayer;

				layer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
				layer.Params.Labels.Allocator = true;
				layer.Params.Labels.Position = DRAROVEL_LabelPosition.Flow;
				layer.Params.Labels.Field = "Label";
				layer.Params.Labels.Color = Color.Black;
				layer.Params.Labels.OutlineColor = Color.Black;
				layer.Params.Labels.FontColor = Color.Black;

				layer.Name = "main";

	            if ( _LayerType == RoadsoftLayerType.Intersection ) // This makes intersection highlighting look better
	            {
		            layer.Transparency = 50;
	            }

	            _MainScratchLayer.VectorParameters.Polygon.Pattern = Pattern.Diagonal;

	            layer.AddField( "ID", DRAROVEL_FieldType.Number, 15, 0 );
	            layer.AddField( "origUID", DRAROVEL_FieldType.Number, 15, 0 );
	            layer.AddField( "Label", DRAROVEL_FieldType.String, 255, 0 );
            }
			else
			{
				// Later calls reuse the layer named "main" and clear its shapes; the field setup
				// above runs only once.
				layer = (DRAROVEL_LayerVector)_MapViewer.Get("main");
				layer.RevertShapes();
			}

			// The count restarts here, so it reflects only shapes whose module feature was found
			// in this pass.
			_MainScratchLayerShapeCount = 0;
			foreach (DataRow row in ModuleMinimapInfo.MiniMapFeatures.Rows)
			{
				int origUID = ( int ) row[ "UID" ];
				int id;

				//intersections have AssetID not ID
				if (ModuleMinimapInfo.MiniMapFeatures.Columns.Contains("AssetID"))
				{
					id = (int) row[ "AssetID" ];
				}
				else
				{
					id = (int) row[ "ID" ];
				}

				var origShape = (DRAROVEL_LayerVector) _ModuleMapLayer.DRAROVELLayer;
				// Takes the first module shape whose ID matches within the whole layer extent; a
				// row without a match is skipped.
				DRAROVEL_Shape currentShape = origShape.FindFirst( _ModuleMapLayer.DRAROVELLayer.Extent, "ID = " + id );
				if (currentShape != null)
				{
					DRAROVEL_Shape mainShape = ( ( DRAROVEL_LayerVector ) _MainScratchLayer.DRAROVELLayer ).AddShape( currentShape.CreateCopy() );
					_MainScratchLayerShapeCount++;

					mainShape.SetField( "ID", id );
					mainShape.SetField( "origUID", origUID );
					mainShape.SetField( "Label", currentShape.GetField( "Label" ) );

					// check if selected shape
					if ( _ModuleMapLayer.SelectedUIDs.Contains( origUID ) )
					{
						mainShape.IsSelected = true;
						mainShape.Params.Line.Color = _SelectedColor;
						mainShape.Params.Marker.Color = _SelectedColor;
					}
					else
					{
						mainShape.IsSelected = false;
						mainShape.Params.Line.Color = _UnselectedColorLine;
						mainShape.Params.Marker.Color = _UnselectedColorPoint;
					}
				}
			}

			_MainScratchLayer.Update();
		}

		public void UpdateMinimapViewerTooltip(MouseEventArgs e)
		{
			//just exit if we don't have the intersection layer, which only happens when refreshing a selected module subform on the map
			if (_IntersectionScratchLayer == null || _IntersectionScratchLayer.DRAROVELLayer == null || _MapViewer.IsDisposed ||
				_MapViewer.Disposing)
			{
				return;
			}

			var point = _MapViewer.ScreenToMap(new Point(e.X, e.Y));
			// Finds a milepoint marker within 5.0 divided by the zoom of the cursor. A miss clears
			// the tooltip, while a hit with an empty label keeps the previous text. No event is
			// raised; callers read MinimapTooltip.
			var shape = ((DRAROVEL_LayerVector)_IntersectionScratchLayer.DRAROVELLayer).Locate(point, 5.0 / _MapViewer.Zoom);
			if ( shape == null )
			{
				MinimapTooltip = String.Empty;
				return;
			}

			var label = shape.GetField( "MP" ).ToSafeString();
			if (!string.IsNullOrEmpty(label))
			{
				if (MinimapTooltip != label)
				{
					MinimapTooltip = label;
				}
			}
		}

		protected virtual void UpdateSelectionColor()
		{
			//loop through selected shapes (scratch layer only, not framework layer) and set their colors
			DRAROVEL_Shape feat = ((DRAROVEL_LayerVector)_MainScratchLayer.DRAROVELLayer).FindFirst();
			if ( feat == null )
			{
				return;
			}

			// Every main-layer shape takes its selection state and colour from the module layer's
			// SelectedUIDs. This undoes any click selection that was not pushed to the module
			// layer.
			while ( feat != null )
			{
				int origUID = ( int ) feat.GetField( "origUID" );

				// Update the scratch layer
				if ( _ModuleMapLayer.SelectedUIDs.Contains( origUID ) )
				{
					feat.IsSelected = true;
					feat.Params.Line.Color = _SelectedColor;
					feat.Params.Marker.Color = _SelectedColor;
				}
				else
				{
					feat.IsSelected = false;
					feat.Params.Line.Color = _UnselectedColorLine;
					feat.Params.Marker.Color = _UnselectedColorPoint;
				}

				feat = ( ( DRAROVEL_LayerVector ) _MainScratchLayer.DRAROVELLayer ).FindNext();
			}

			_MainScratchLayer.Update();
		}

		public virtual void ZoomToSelection()
		{
			try
			{
				// Zooms to the current-feature layer, so it shows the highlighted shape; failures
				// are shown rather than thrown.
				_CurrentScratchLayer.ZoomTo(1, 25);
			}
			catch ( Exception ex )
			{
				ex.DisplayException(HostingForm);
			}
		}

		#region Implementation of IDisposable

		[field: NonSerialized]

		public event EventHandler Disposed;

		[field: NonSerialized]

		public event EventHandler Disposing;

		#region public void Dispose()

		[System.ComponentModel.Browsable(false)]

		public bool IsDisposed
		{
			get
			{
				return _Disposed;
			}
		}

		[System.ComponentModel.Browsable(false)]

		public bool IsDisposing
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return _IsDisposing;
			}
			[System.Diagnostics.DebuggerStepThrough]
			protected set
			{
				_IsDisposing = value;
			}
		}

		/// <summary>
		///     Releases all resources used by this <see cref="T:VELVATEC.Roadsoft.Core.ModuleMinimap" /> object.
		/// </summary>

		public void Dispose()
		{
			// Suppresses finalization after the managed cleanup has run.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		void IDisposable.Dispose()
		{
			// The explicit interface member forwards to the public Dispose, so both paths share
			// one run.
			Dispose();
		}

		/// <summary>
		///     Releases the unmanaged resources used by the <see cref="T:VELVATEC.Roadsoft.Core.ModuleMinimap" /> and optionally releases the managed
		///     resources.
		/// </summary>
		/// <param name="disposing">
		///     Whether unmanaged and managed resources should be disposed of, or only unmanaged data.
		/// </param>

		protected virtual void Dispose(bool disposing)
		{
			// Only the managed path does work. A second call returns once _Disposed is set.
			if (disposing)
			{
				if (Equals(_Disposed, true))
				{
					return;
				}
				// CompareExchange installs the lock object only if none exists, so concurrent
				// disposers lock the same object.
				System.Threading.Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
				lock (_DisposeLock)
				{
					// Order inside the lock: Disposing is raised, then assigning DataManager null
					// unhooks both event handlers, then the flags flip and Disposed is raised.
					_IsDisposing = true;
					OnDisposing();
					DataManager = null;
					_Disposed = true;
					_IsDisposing = false;
					OnDisposed();
				}
			}
		}

		/// <summary>
		///     When overridden in a derived type, Raises the <see cref="M:VELVATEC.Roadsoft.Core.ModuleMinimap.Disposed" /> event.
		/// </summary>

		protected virtual void OnDisposed()
		{
			var handler = Disposed;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		///     When overridden in a derived type, raises the
		///     <see cref="M:VELVATEC.Roadsoft.Core.ModuleMinimap.Disposing" /> event.
		/// </summary>

		protected virtual void OnDisposing()
		{
			// The flag makes Disposing fire at most once per instance.
			if (_OnDisposingRaised)
			{
				return;
			}
			var handler = Disposing;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
			_OnDisposingRaised = true;
		}

		#endregion

		#endregion
	}
}
