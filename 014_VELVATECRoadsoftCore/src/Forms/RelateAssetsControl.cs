/*
 * Shows a map viewer, a layer list and two property grids so the user can pick map assets to
 * relate. The constructor clones the visible layers, keeps the point and line clones whose type is
 * relateable as the selectable set, picks the active layer and loads every clone into the viewer.
 * In Select mode a click finds a shape on the active layer and lists its fields; single-asset mode
 * puts it straight into Selections, while multi-asset mode waits for the grid's "Add To Selection"
 * link. Changes to Selections select or deselect shapes on the active layer, and the host reads
 * the final list through Selections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.WinForms.Controls;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Core.Forms
{
  public partial class RelateAssetsControl : Control
  {
    #region Classes

    /// <summary>
    /// Carries the fixed inputs for one relate session. The constructor reads them once, and the
    /// lazily built viewer reads StartingActiveLayer.
    /// </summary>
    public class RelateConstraints
    {
      public RelateConstraints(RelatedShapeConstraint shapeConstraint, int relateableCount, RSMapLayerBindingList relateableLayers, RSMapLayerBindingList visibleLayers, RSMapLayer startingActiveLayer, Extent startingExtent)
      {
        VisibleLayers = visibleLayers;
        ShapeConstraint = shapeConstraint;
        RelateableCount = relateableCount;
        RelateableLayers = relateableLayers;
        StartingActiveLayer = startingActiveLayer;
        StartingExtent = startingExtent;
      }

      /// <summary>
      /// Must be at least 1; a value of exactly 1 switches the control into single-asset mode.
      /// </summary>
      public int RelateableCount { get; }

      /// <summary>
      /// A count of 1 hides the layer list. The layer types listed here decide which visible layers
      /// can become active.
      /// </summary>
      public RSMapLayerBindingList RelateableLayers { get; }

      public RelatedShapeConstraint ShapeConstraint { get; }

      /// <summary>
      /// Its coordinate system is applied to the viewer. Its layer type picks the first active
      /// layer among the cloned visible layers.
      /// </summary>
      public RSMapLayer StartingActiveLayer { get; }

      public Extent StartingExtent { get; }

      public RSMapLayerBindingList VisibleLayers { get; }
    }
    #endregion

    #region Fields
    /// <summary>
    /// Holds the assets chosen so far. Its change handler keeps shape selection on the active layer
    /// in step with it.
    /// </summary>
    private readonly ObservableCollection<MapSelectionData> _Selections = new ObservableCollection<MapSelectionData>();

    /// <summary>
    /// Set before any lazily built control is touched, because the viewer getter reads
    /// StartingActiveLayer from it.
    /// </summary>
    private readonly RelateConstraints _Constraints;
    private readonly Button _OkayButton;
    private readonly Button _CancelButton;

    /// <summary>
    /// Holds only clones from _VisibleMapLayers, so the list view can make a layer active by
    /// looking it up with Contains.
    /// </summary>
    private readonly RSMapLayerBindingList _SelectableMapLayers;
    /// <summary>
    /// Holds clones of the caller's visible layers, in reverse order, and these clones are what the
    /// viewer draws.
    /// </summary>
    private readonly RSMapLayerBindingList _VisibleMapLayers;
    
    private RSMapLayer _CurrentActiveLayer;
    /// <summary>
    /// Holds the last shape clicked, which is not always one of _Selections.
    /// </summary>
    private MapSelectionData _CurrentSelection;
    private PropertyGrid _CurrentSelectionSmartPropertyGrid;
    private readonly IRelateAssetsViewModel _RelatedAssetsViewModel;
    #endregion

    #region Constructor
    public RelateAssetsControl(RelateConstraints constraints, Button okayButton, Button cancelButton,
      IRelateAssetsViewModel relatedAssetsViewModel = null)
    {
      // These assignments must come before MainPanel is first read, since its getter builds the
      // save/cancel panel from the two buttons and the viewer from _Constraints.
      _Constraints = constraints;
      _OkayButton = okayButton;
      _CancelButton = cancelButton;
      _RelatedAssetsViewModel = relatedAssetsViewModel;

      this._Selections.CollectionChanged += _Selections_CollectionChanged;

      // A count of 0 or less is rejected before any UI is built.
      if (_Constraints.RelateableCount <= 0)
        throw new NotImplementedException("RelateableCount must be greater than 0.");
      IsSingleAssetMode = _Constraints.RelateableCount == 1;
      if (IsSingleAssetMode)
      {
        // if we're only relating one asset, don't display that property grid
        RelatedShapesSmartPropertyGrid.Visible = false;
      }

      // With one relateable layer there is nothing to switch between, so the list column is
      // collapsed to zero width.
      IsSingleLayerMode = _Constraints.RelateableLayers.Count == 1;
      if (IsSingleLayerMode)
      {
        ListViewLayers.Visible = false;
        MainPanel.ColumnStyles[0].Width = 0;
      }

      // The first read of MainPanel builds the viewer, list view, grids and tool strip, so _Viewer
      // and _ListViewLayers exist from here on.
      Controls.Add(MainPanel);

      _SelectableMapLayers = new RSMapLayerBindingList();
      
      _VisibleMapLayers = new RSMapLayerBindingList();

      // The loop walks the caller's layers in reverse. Each visible layer that is not an
      // intersection layer is cloned for display. A clone also becomes selectable when it is a
      // line or point layer, not external, and its type appears in RelateableLayers.
      foreach (var mapLayer in _Constraints.VisibleLayers.Reverse())
      {
        RSMapLayer displayLayer = null;
        if (mapLayer.Visible && mapLayer.RSLayerType != RoadsoftLayerType.Intersection)
        {
          displayLayer = (RSMapLayer) mapLayer.Clone();
          this._VisibleMapLayers.Add(displayLayer);
        }

        if ((mapLayer.VectorTypes & VectorType.Line) == VectorType.Line ||
            (mapLayer.VectorTypes & VectorType.Point) == VectorType.Point)
        {
          if (mapLayer.RSLayerType != RoadsoftLayerType.External && 
            displayLayer != null &&
            _Constraints.RelateableLayers.Any(rs=>rs.RSLayerType == displayLayer.RSLayerType))
            _SelectableMapLayers.Add(displayLayer);
        }
      }
      // Set the current layer to the first visible layer that corresponds to the layer we're trying to relate.
      // We won't actually be relating to this layer.  We need this approach because we're trying to have the
      // layer being displayed and its clone selected simultaneously.
      CurrentActiveLayer = _VisibleMapLayers.First(mp =>
        mp.RSLayerType == _Constraints.StartingActiveLayer.RSLayerType);

      // Runs after CurrentActiveLayer is set, since list items are owner-drawn and compare their
      // text with the active layer's display name.
      BindToCurrentView();

      foreach (RSMapLayer mapLayer in _VisibleMapLayers)
        _Viewer.Add((MapLayer) mapLayer);

      // The extent is set only after all layers are added to the viewer.
      _Viewer.VisibleExtent = _Constraints.StartingExtent;
      _Viewer.Update();
    }
    #endregion

    #region Public Enumerations
    public enum RelatedShapeConstraint
    {
      Touching,
      None
    }
    #endregion

    #region Constants
    /// <summary>
    /// Click tolerance in screen pixels. It is divided by the viewer's zoom to get map units.
    /// </summary>
    private const double PIXEL_SIZE_HIGHLIGHT_LAYER = 5;
    #endregion

    #region Static Declarations

    /// <summary>
    /// One shared instance set as the viewer's initial coordinate system. The viewer getter then
    /// replaces it with the starting layer's WKT.
    /// </summary>
    private static readonly DRAROVEL_CSUnknownCoordinateSystem _DrarovelCSUnknownCoordinateSystem2;

    static RelateAssetsControl()
    {
      _DrarovelCSUnknownCoordinateSystem2 =
        new DRAROVEL_CSUnknownCoordinateSystem {DescriptionEx = null, ReversedCoordinates = false};
    }
    #endregion

    #region Private Fields

    private ListView _ListViewLayers;
    private TableLayoutPanel _MainPanel;
    private ToolStrip _MapToolStrip;
    private ToolStripButton _PanButton;
    private TableLayoutPanel _PropertyGridsLayoutPanel;
    private PropertyGrid _RelatedShapesSmartPropertyGrid;
    private FlowLayoutPanel _SaveCancelPanel;
    private ListViewBinder<VectorType, RSMapLayer> _ListViewBinder;
    private ToolStripButton _SelectButton;
    private ToolStripSeparator _Separator;
    private DRAROVEL_ViewerWnd _Viewer;
    private ToolStripButton _ZoomButton;
    private ToolStripButton _ZoomExButton;
    private ToolStripButton _ZoomFullExtentButton;
    private ToolStripButton _ZoomOutButton;
    #endregion

    #region Public Properties

    public bool IsSingleLayerMode { get; set; }

    /// <summary>
    /// Exposes the live collection, so callers see later additions without calling this again.
    /// </summary>
    public IEnumerable<MapSelectionData> Selections => _Selections;

    #endregion

    #region Private Properties

    private RSMapLayer CurrentActiveLayer
    {
      get => _CurrentActiveLayer;
      // Also copies the layer's selection colour to the viewer, so _Viewer must already exist.
      set
      {
        _CurrentActiveLayer = value;
        _Viewer.SelectionColor = _CurrentActiveLayer.SelectionColor;
      }
    }

    private MapSelectionData CurrentSelection
    {
      get => this._CurrentSelection;
      // Setting null keeps the grid as it is. Any other value rebuilds the current-selection grid.
      set
      {
        this._CurrentSelection = value;
        if (this._CurrentSelection != null)
          this.BuildCurrentSelectionGrid();
      }
    }

    private bool IsSingleAssetMode { get; set; }

    #endregion

    #region Internal Methods
    /// <summary>
    /// Rebuilds both grids after the form is shown. Associations added earlier through
    /// InitializeExistingAssociations appear only once the related grid is rebuilt here or by the
    /// add link.
    /// </summary>
    public void FormShown()
    {
      this._Viewer.Update();
      BuildRelatedShapesSmartPropertyGrid();
      BuildCurrentSelectionGrid();
    }

    /// <summary>
    /// Each add raises CollectionChanged, which selects the matching shape on the active layer.
    /// </summary>
    public void InitializeExistingAssociations(IEnumerable<MapSelectionData> associations)
    {
      foreach (var association in associations)
      {
        _Selections.Add(association);
      }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Entity-mirror layers give a per-asset description looked up by shape UID. Other layers use
    /// the layer type's name. AssetID comes from the shape's "ID" field.
    /// </summary>
    private static MapSelectionData GetMapSelectionData(DRAROVEL_Shape shp, RSMapLayer currentActiveLayer)
    {
      string shpName;
      if (currentActiveLayer.RSLayerType.IsEntityMirrorModule)
      {
        shpName = (currentActiveLayer as EntityMirrorMapLayer).GetAssetDescriptionForUID((int)shp.Uid);
      }
      else
      {
        shpName = currentActiveLayer.RSLayerType.Name;
      }

      return new MapSelectionData
      {
        LayerType = currentActiveLayer.RSLayerType,
        AssetID = (int) shp.GetField("ID"),
        DisplayString = shpName
      };
    }

    /// <summary>
    /// Disposes any earlier binder first so that two binders never fill the same list view. It then
    /// adds one column, maps each vector type to a group heading and binds the list to the visible
    /// layers.
    /// </summary>
    private void BindToCurrentView()
    {
      if (_ListViewBinder != null)
      {
        this._ListViewBinder.Dispose();
        _ListViewBinder = null;
      }
      _ListViewLayers.Clear();
      _ListViewLayers.Columns.Add("", -1);
      Dictionary<VectorType, string> layerHeadings = new Dictionary<VectorType, string>();
      layerHeadings.Add(VectorType.Point, "Point Layers");
      layerHeadings.Add(VectorType.Line, "Line Layers");
      layerHeadings.Add(VectorType.Polygon, "Polygon Layers");
      layerHeadings.Add(VectorType.Unknown, "Other Layers");

      BindingList<RSMapLayer> layersToDisplay = null;

      layersToDisplay = new RSMapLayerBindingList(this._VisibleMapLayers.Reverse()); // flip the visible layers so they'll be listed in the correct order in the list view.

      this._ListViewBinder = new ListViewBinder<VectorType, RSMapLayer>(this._ListViewLayers, layerHeadings,
        layersToDisplay,
        nameof(RSMapLayer.VectorTypes),
        nameof(RSMapLayer.Name),
        "DisplayName",
        "Visible",
        VectorType.Unknown);
    }

    /// <summary>
    /// Lists every shape selected on the active layer under a subcategory keyed by its UID. Rows
    /// carry the layer as Tag. In multi-asset mode each shape also gets an "Add To Selection" link
    /// tagged with its UID.
    /// </summary>
    private void BuildCurrentSelectionGrid()
    {
      this.CurrentSelectionSmartPropertyGrid.Clear();
      var root = this.CurrentSelectionSmartPropertyGrid.AppendRootCategory(0, "Selected Shape");
      // The root has a null tag, so nothing is tied to it.
      root.Property.Tag = null;
      // Non-vector layers get only the empty root category.
      if (this.CurrentActiveLayer.Type == LayerType.Vector)
      {
        //Display shape information
        //Get fields
        IEnumerable<DRAROVEL_FieldInfo> fieldInfoList = CurrentActiveLayer.GetFieldInfoList();

        //Display shape fields
        foreach (int shpUID in CurrentActiveLayer.SelectedUIDs)
        {
          DRAROVEL_Shape shp = ((DRAROVEL_LayerVector)(object)CurrentActiveLayer.DRAROVELLayer).GetShape(shpUID);

          var prop = this.CurrentSelectionSmartPropertyGrid.AppendSubCategory(root, (int)shp.Uid, "Shape UID: " + shp.Uid.ToSafeString());
          prop.Property.Tag = CurrentActiveLayer;

          foreach (DRAROVEL_FieldInfo fieldInfo in fieldInfoList)
          {
            string fieldValue = ((object) shp.GetField(fieldInfo.NewName)).ToSafeString();

            SpatialShapeField shpField = new SpatialShapeField(fieldInfo.NewName, fieldValue, shp.Uid,
              CurrentActiveLayer.Name);
            CurrentSelectionSmartPropertyGrid.AppendProperty(prop, (int)shp.Uid, fieldInfo.NewName, shpField,
              "FieldValue").Property.Tag = CurrentActiveLayer;
          }
          // Single-asset mode leaves out the link, because a click already replaces the single
          // selection.
          if (!this.IsSingleAssetMode)
            this.CurrentSelectionSmartPropertyGrid.AppendHyperLinkProperty(root, (int)shp.Uid, "Add To Selection...", "Add To Selection").Property.Tag = (int)shp.Uid;
        } //foreach shpUID      
      }
    }

    /// <summary>
    /// Lists each asset in Selections with its fields. The shape is looked up by its ID within the
    /// viewer's current extent, so the ID must match a shape in that extent for the lookup to
    /// return one.
    /// </summary>
    private void BuildRelatedShapesSmartPropertyGrid()
    {
      this.RelatedShapesSmartPropertyGrid.Clear();
      var fieldInfoList = CurrentActiveLayer.GetFieldInfoList();
      DRAROVEL_LayerVector shapefile = (DRAROVEL_LayerVector) (MapLayer) CurrentActiveLayer;
      var root = this.RelatedShapesSmartPropertyGrid.AppendRootCategory(0, "Associated Shapes");


      foreach (MapSelectionData selection in this.Selections)
      {
        // Builds the filter from the asset ID; for example, AssetID 42 gives "ID=42".
        DRAROVEL_Shape shp = shapefile.FindFirst(this._Viewer.Extent,
          "ID=" + selection.AssetID,
          null, "T********", true);
        var prop = this.RelatedShapesSmartPropertyGrid.AppendSubCategory(root, (int)shp.Uid, "Shape UID: " + shp.Uid.ToSafeString());
        prop.Property.Tag = CurrentActiveLayer;

        foreach (DRAROVEL_FieldInfo fieldInfo in fieldInfoList)
        {
          string fieldValue = ((object)shp.GetField(fieldInfo.NewName)).ToSafeString();

          SpatialShapeField shpField = new SpatialShapeField(fieldInfo.NewName, fieldValue, shp.Uid,
            CurrentActiveLayer.Name);
          this.RelatedShapesSmartPropertyGrid.AppendProperty(prop, (int)shp.Uid, fieldInfo.NewName, shpField,
            "FieldValue").Property.Tag = CurrentActiveLayer;
        }
        // Each asset's subcategory is added collapsed.
        this.RelatedShapesSmartPropertyGrid.ExpandProperty(prop, false);
      }
    }
    #endregion

    #region Private Methods - Menu Commands

    /// <summary>
    /// Halves the viewer's Zoom value, for example from 4 to 2. It does nothing when the viewer is
    /// empty, and the finally block puts the cursor back even if the zoom throws.
    /// </summary>
    private void ZoomOut()
    {
      if (this._Viewer.IsEmpty)
        return;

      Cursor oldCursor = this.Cursor;
      try
      {
        this.Cursor = Cursors.WaitCursor;
        this._Viewer.Zoom = this._Viewer.Zoom / 2;
      }
      finally
      {
        this.Cursor = oldCursor;
      }
    }

    /// <summary>
    /// Same cursor handling as ZoomOut, but shows the full extent of the loaded layers.
    /// </summary>
    private void ZoomtoFullExtent()
    {
      if (this._Viewer.IsEmpty)
        return;

      Cursor oldCursor = this.Cursor;
      try
      {
        this.Cursor = Cursors.WaitCursor;
        this._Viewer.FullExtent();
      }
      finally
      {
        this.Cursor = oldCursor;
      }
    }
    #endregion

    #region Private Methods - Event Handling

    #region Tatuk Events

    /// <summary>
    /// Clicks only pick shapes in Select mode. In Pan or Zoom mode they fall through to the viewer.
    /// </summary>
    private void _Viewer_MouseDown(object sender, MouseEventArgs e)
    {
      if (this._Viewer.Mode != DRAROVEL_ViewerMode.Select)
        return;

      // Locate gets a tolerance of 5 pixels in map units; at zoom 2 this is 2.5.
      DRAROVEL_Point ptg = this._Viewer.ScreenToMap(new System.Drawing.Point(e.X, e.Y));
      var shp = ((DRAROVEL_LayerVector) ((MapLayer) this.CurrentActiveLayer)).Locate(ptg,
        PIXEL_SIZE_HIGHLIGHT_LAYER /
        this._Viewer.Zoom);

      if (shp != null)
      {
        MapSelectionData mapSelectionData = GetMapSelectionData(shp, this.CurrentActiveLayer);

        // The shape is selected on the layer, and CurrentSelection then rebuilds the details grid.
        this.CurrentActiveLayer.SelectShape((int)shp.Uid, true);

        this.CurrentSelection = mapSelectionData;
        // In single-asset mode the click replaces the whole selection. Clear raises Reset and Add
        // raises Add, and the collection handler handles both.
        if (this.IsSingleAssetMode)
        {
          this._Selections.Clear();
          this._Selections.Add(mapSelectionData);
        }

        this._Viewer.Update();

      }
    }

    /// <summary>
    /// Keeps the four mode buttons' check marks in step with the viewer. Zoom out and full extent
    /// change no mode, so they have no check state.
    /// </summary>
    private void _Viewer_ModeChange(object sender, EventArgs e)
    {
      try
      {
        this._SelectButton.Checked = this._Viewer.Mode == DRAROVEL_ViewerMode.Select ? true : false;
        this._PanButton.Checked = this._Viewer.Mode == DRAROVEL_ViewerMode.Drag ? true : false;
        this._ZoomButton.Checked = this._Viewer.Mode == DRAROVEL_ViewerMode.Zoom ? true : false;
        this._ZoomExButton.Checked = this._Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx ? true : false;
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex);
      }
    }

    #endregion

    #region ControlEvents
    /// <summary>
    /// Draws each row by hand. A row counts as active when its text matches the active layer's
    /// display name, ignoring case. The checkbox is 16x16 at the row's top-left and the text starts
    /// 23 pixels to the right.
    /// </summary>
    private void _ListViewLayers_DrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
    {
      try
      {
        bool layerIsActive = e.Item.Text.Equals(this.CurrentActiveLayer.DisplayName, StringComparison.OrdinalIgnoreCase);
        e.DrawBackground();

        var checkBoxLocation = new System.Drawing.Rectangle(new System.Drawing.Point(e.Bounds.Left, e.Bounds.Top),
          new System.Drawing.Size(16, 16));
        System.Drawing.Rectangle textLocation =
            new System.Drawing.Rectangle(e.Bounds.X + 23, e.Bounds.Y + 1, e.Bounds.Width - 23,
              e.Bounds.Height);

        System.Windows.Forms.VisualStyles.VisualStyleElement checkedNormal = System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.CheckedNormal;
        System.Windows.Forms.VisualStyles.VisualStyleElement unCheckedNormal =
          System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedNormal;

        // Falls back to classic drawing when visual styles or either checkbox element are missing.
        // The active row is then filled with highlight colours.
        if (!System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported ||
            !System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(checkedNormal) ||
            !System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(unCheckedNormal))
        {
          System.Windows.Forms.ButtonState buttonState = System.Windows.Forms.ButtonState.Normal;

          if (e.Item.Checked)
            buttonState |= System.Windows.Forms.ButtonState.Checked;

          System.Drawing.Brush background = System.Drawing.SystemBrushes.Window;
          System.Drawing.Brush foreground = System.Drawing.SystemBrushes.WindowText;

          if (layerIsActive)
          {
            background = System.Drawing.SystemBrushes.Highlight;
            foreground = System.Drawing.SystemBrushes.HighlightText;
          }

          System.Windows.Forms.ControlPaint.DrawCheckBox(e.Graphics, checkBoxLocation, buttonState);

          e.Graphics.FillRectangle(background, textLocation);

          e.Graphics.DrawString(e.Item.Text, e.Item.Font, foreground,
            new System.Drawing.PointF(textLocation.X, textLocation.Y));
        }
        else
        {
          System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer =
              new System.Windows.Forms.VisualStyles.VisualStyleRenderer(e.Item.Checked ? checkedNormal : unCheckedNormal);
          renderer.DrawBackground(e.Graphics, checkBoxLocation);

          if (layerIsActive)
          {
            var edges = System.Windows.Forms.VisualStyles.Edges.Left | System.Windows.Forms.VisualStyles.Edges.Top | System.Windows.Forms.VisualStyles.Edges.Right | System.Windows.Forms.VisualStyles.Edges.Bottom;


            renderer.DrawEdge(e.Graphics, textLocation, edges, System.Windows.Forms.VisualStyles.EdgeStyle.Etched,
              System.Windows.Forms.VisualStyles.EdgeEffects.FillInterior);
          }

          // Moves the text 5 pixels further in so it clears the etched edge. With bounds X=0 and
          // width 336, the text runs from X=28 with width 308.
          textLocation = new System.Drawing.Rectangle(new System.Drawing.Point(textLocation.Location.X + 5, textLocation.Location.Y),
            new System.Drawing.Size(textLocation.Size.Width - 5, textLocation.Size.Height));
          renderer.DrawText(e.Graphics, textLocation, e.Item.Text);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex);
      }
    }

    /// <summary>
    /// Only a layer in _SelectableMapLayers can become active; picking any other row leaves the
    /// active layer unchanged. The item's Tag is cast to RSMapLayer.
    /// </summary>
    private void _listViewLayers_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if (this._ListViewLayers.SelectedItems.Count > 0)
        {
          var selectedLayer = (RSMapLayer) this._ListViewLayers.SelectedItems[0].Tag;

          if (this._SelectableMapLayers.Contains(selectedLayer))
          {
            this.CurrentActiveLayer = selectedLayer;
            System.Diagnostics.Trace.WriteLine("Selected layer changed.");
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex);
      }
    }
    
    /// <summary>
    /// Flashes the shape behind the selected row. Rows without a tag are skipped, and for tagged
    /// rows the Id is the shape UID given when the row was appended.
    /// </summary>
    private void _RelatedShapesSmartPropertyGrid_PropertySelected(object sender, PropertySelectedEventArgs e)
    {
      try
      {
        var propEnumerator = e.PropertyEnum;

        if (propEnumerator.Property.Tag == null)
          return;
        VELVATEC.Tatuk.MapLayer layer = (VELVATEC.Tatuk.MapLayer) propEnumerator.Property.Tag;

        int shpUid = (int) propEnumerator.Property.Id;

        const int cNumPoints = 5;
        const int cMsInterval = 70;

        // Passes 5 and 70 to FlashShape as its count and interval.
        layer.FlashShape(shpUid, cNumPoints, cMsInterval);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex);
      }
    }

    #endregion

    /// <summary>
    /// Pushes the new font down to all child controls.
    /// </summary>
    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
      this.SetFontForAllControls(this.Font);
    }

    /// <summary>
    /// Maps each asset ID to a shape UID on the active layer, then selects it on Add or deselects
    /// it on Remove/Reset. The active layer is cast to EntityMirrorMapLayer, so any other layer
    /// type throws here. Replace and Move throw.
    /// </summary>
    private void _Selections_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
          if (e.NewItems != null)
            foreach (MapSelectionData item in e.NewItems)
            {
              int shpUid = ((EntityMirrorMapLayer)this.CurrentActiveLayer).GetUIDForID(item.AssetID.ToString());

              this.CurrentActiveLayer.SelectShape(shpUid);
            }
          break;
        case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
        case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
          if (e.OldItems != null)
            foreach (MapSelectionData item in e.OldItems)
            {
              int shpUid = ((EntityMirrorMapLayer)this.CurrentActiveLayer).GetUIDForID(item.AssetID.ToString());

              this.CurrentActiveLayer.DeselectShape(shpUid);
            }
          break;
        case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
        case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
          throw new ArgumentOutOfRangeException();
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// The link's Tag is the shape UID set in BuildCurrentSelectionGrid. Contains uses
    /// MapSelectionData's equality, and only an asset it does not find is added and the related
    /// grid rebuilt.
    /// </summary>
    private void CurrentSelectionSmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
    {
      var shpUid = (int) e.PropertyEnum.Property.Tag;
      var shp = ((DRAROVEL_LayerVector)(MapLayer)this.CurrentActiveLayer).GetShape(shpUid);

      var mapSelectionData = GetMapSelectionData(shp, this.CurrentActiveLayer);

      if (!this._Selections.Contains(mapSelectionData))
      {
        this._Selections.Add(mapSelectionData);
        this.BuildRelatedShapesSmartPropertyGrid();
      }

      System.Diagnostics.Trace.WriteLine("HyperLinkPropertyClicked");
    }
    #endregion
  }
}
