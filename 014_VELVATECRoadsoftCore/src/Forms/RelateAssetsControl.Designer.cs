using System;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared.Properties;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Core.Forms
{
  public partial class RelateAssetsControl : Control
  {
    #region Private Properties

    private PropertyGrid CurrentSelectionSmartPropertyGrid
    {
      get
      {
        if (_CurrentSelectionSmartPropertyGrid == null)
        {
          _CurrentSelectionSmartPropertyGrid = new PropertyGrid();
          _CurrentSelectionSmartPropertyGrid.SetStyle(
            DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
          _CurrentSelectionSmartPropertyGrid.HyperLinkPropertyClicked += CurrentSelectionSmartPropertyGrid_HyperLinkPropertyClicked;
        }
        return _CurrentSelectionSmartPropertyGrid;
      }
    }

    private ListView ListViewLayers
    {
      get
      {
        if (_ListViewLayers == null)
        {
          _ListViewLayers = new ListView
          {
            Activation = ItemActivation.OneClick,
            AllowDrop = true,
            AutoArrange = false,
            CheckBoxes = true,
            Dock = DockStyle.Fill,
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0),
            FullRowSelect = true,
            GridLines = true,
            HeaderStyle = ColumnHeaderStyle.None,
            Location = new Point(0, 0),
            MultiSelect = false,
            Name = "_ListViewLayers",
            OwnerDraw = true,
            Size = new Size(336, 336),
            TabIndex = 1,
            UseCompatibleStateImageBehavior = false,
            View = System.Windows.Forms.View.Details
          };
          _ListViewLayers.DrawItem += _ListViewLayers_DrawItem;
          _ListViewLayers.SelectedIndexChanged += _listViewLayers_SelectedIndexChanged;
        }
        return _ListViewLayers;
      }
    }

    private TableLayoutPanel MainPanel
    {
      get
      {
        if (_MainPanel == null)
        {
          _MainPanel = new TableLayoutPanel
          {
            ColumnStyles =
            {
              new ColumnStyle(SizeType.Absolute, 250),
              new ColumnStyle(SizeType.Percent, 100),
              new ColumnStyle(SizeType.Absolute, 250)
            },
            RowStyles =
            {
              new RowStyle(SizeType.Absolute, 45),
              new RowStyle(SizeType.Percent, 100),
              new RowStyle(SizeType.Absolute, 81)
            },
            Controls =
            {
              {ListViewLayers, 0, 0},
              {Viewer, 1, 1},
              {MapToolStrip, 1, 0},
              {PropertyGridsLayoutPanel, 2, 1},
              {SaveCancelPanel, 2, 2}
            },
            Dock = DockStyle.Fill
          };
          _MainPanel.SetRowSpan(ListViewLayers, 2);
        }
        return _MainPanel;
      }
    }

    private ToolStrip MapToolStrip
    {
      get
      {
        if (_MapToolStrip == null)
        {
          _MapToolStrip = new ToolStrip
          {
            Items =
            {
              SelectButton,
              PanButton,
              ZoomButton,
              ZoomExButton,
              Separator,
              ZoomOutButton,
              ZoomFullExtentButton
            },
            Dock = DockStyle.None,
            ImageScalingSize = new Size(32, 32),
            Location = new Point(0, 0),
            Name = "_MapToolStrip",
            Padding = new Padding(1),
            Size = new Size(654, 46),
            Stretch = true,
            TabIndex = 8,
            TextDirection = ToolStripTextDirection.Vertical270
          };
        }
        return _MapToolStrip;
      }
    }

    private ToolStripButton PanButton
    {
      get
      {
        if (_PanButton == null)
        {
          _PanButton = new ToolStripButton
          {
            Image = Resources.pan_big,
            ImageTransparentColor = Color.Magenta,
            Margin = new Padding(4),
            Name = "_PanButton",
            Size = new Size(36, 36),
            ToolTipText = "Pan"
          };
          _PanButton.Click += delegate
          {
            try
            {
              _Viewer.Mode = DRAROVEL_ViewerMode.Drag;
            }
            catch (Exception ex)
            {
              CommonUtils.DisplayException(ex);
            }
          };
        }

        return _PanButton;
      }
    }

    private TableLayoutPanel PropertyGridsLayoutPanel
    {
      get
      {
        if (_PropertyGridsLayoutPanel == null)
        {
          _PropertyGridsLayoutPanel = new TableLayoutPanel
          {
            Dock = DockStyle.Fill,
            RowStyles =
            {
              new RowStyle(SizeType.Percent, 50),
              new RowStyle(SizeType.Percent, 50)
            },
            Controls = {
              {CurrentSelectionSmartPropertyGrid, 0, 0},
              {RelatedShapesSmartPropertyGrid, 0, 1}
            }
          };
        }
        return _PropertyGridsLayoutPanel;
      }
    }

    private PropertyGrid RelatedShapesSmartPropertyGrid
    {
      get
      {
        if (_RelatedShapesSmartPropertyGrid == null)
        {
          _RelatedShapesSmartPropertyGrid = new PropertyGrid();
          _RelatedShapesSmartPropertyGrid.SetStyle(
            DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
          _RelatedShapesSmartPropertyGrid.PropertySelected += _RelatedShapesSmartPropertyGrid_PropertySelected;
        }
        return _RelatedShapesSmartPropertyGrid;
      }
    }

    private FlowLayoutPanel SaveCancelPanel
    {
      get
      {
        if (_SaveCancelPanel == null)
        {
          _SaveCancelPanel = new FlowLayoutPanel
          {
            Dock = DockStyle.Fill,
            FlowDirection = FlowDirection.RightToLeft,
            Controls = { _CancelButton, _OkayButton }
          };
        }
        return _SaveCancelPanel;
      }
    }

    private ToolStripButton SelectButton
    {
      get
      {
        if (_SelectButton == null)
        {
          _SelectButton = new ToolStripButton
          {
            Checked = true,
            CheckState = CheckState.Checked,
            Image = Resources.cursor,
            ImageTransparentColor = Color.Magenta,
            Margin = new Padding(4),
            Name = "_SelectButton",
            Size = new Size(36, 36),
            ToolTipText = "Select Features"
          };
          _SelectButton.Click += delegate
          {
            try
            {
              _Viewer.Mode = DRAROVEL_ViewerMode.Select;
            }
            catch (Exception ex)
            {
              CommonUtils.DisplayException(ex);
            }
          };
        }
        return _SelectButton;
      }
    }

    private ToolStripSeparator Separator
    {
      get
      {
        if (_Separator == null)
        {
          _Separator = new ToolStripSeparator
          {
            Name = "_toolStripSeparator",
            Size = new Size(6, 44),
            TextDirection = ToolStripTextDirection.Vertical270
          };
        }
        return _Separator;
      }
    }

    private DRAROVEL_ViewerWnd Viewer
    {
      get
      {
        if (_Viewer == null)
        {
          _Viewer = new DRAROVEL_ViewerWnd
          {
            AllowDrop = true,
            BackColor = SystemColors.Window,
            BorderStyle = BorderStyle.Fixed3D,
            Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.",
            CS = _DrarovelCSUnknownCoordinateSystem2,
            Cursor = Cursors.Default,
            CursorForDrag = Cursors.Default,
            CursorForEdit = Cursors.Default,
            CursorForSelect = Cursors.Default,
            CursorForUserDefined = Cursors.Default,
            CursorForZoom = Cursors.Default,
            CursorForZoomEx = Cursors.Default,
            Device = DRAROVEL_Device.GDI,
            Dock = DockStyle.Fill,
            FullPaint = true,
            Location = new Point(0, 0),
            MultiUserMode = DRAROVEL_MultiUser.Default,
            Name = "_Viewer",
            PrinterModeForceBitmap = false,
            PrinterTileSize = 1024,
            PrintFooter = null,
            PrintFooterFont = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 0),
            PrintFooterFontColor = SystemColors.WindowText,
            PrintSubtitle = null,
            PrintSubtitleFont = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, 0),
            PrintSubtitleFontColor = SystemColors.WindowText,
            PrintTitle = null,
            PrintTitleFont = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, 0),
            PrintTitleFontColor = SystemColors.WindowText,
            RotationAngle = 0D,
            ScaleAsFloat = 1D,
            ScaleAsText = "1:1",
            SelectionColor = Color.White,
            SelectionPattern = null,
            Size = new Size(300, 200),
            TabIndex = 4,
            TemporaryScaleInternal = 0D,
            View3D = false,
            ViewportOffset = new Point(0, 0),
            Zoom = 0D,
            ZoomEx = 15.047123889803848D,
            AutoCenter = false,
            SelectionOutlineOnly = true,
            SelectionWidth = -2,
            SelectionTransparency = 50,
            Mode = DRAROVEL_ViewerMode.Select
          };
          _Viewer.SetCSByWKT(_Constraints.StartingActiveLayer.DRAROVELLayer.CS.FullWKT);
          _Viewer.MouseDown += _Viewer_MouseDown;
          _Viewer.ModeChange += _Viewer_ModeChange;
        }
        return _Viewer;
      }
    }

    private ToolStripButton ZoomButton
    {
      get
      {
        if (_ZoomButton == null)
        {
          _ZoomButton = new ToolStripButton
          {
            Image = Resources.zoom_fit_big,
            ImageTransparentColor = Color.Magenta,
            Margin = new Padding(4),
            Name = "_ZoomButton",
            Size = new Size(36, 36),
            ToolTipText = "Zoom to Target"
          };
          _ZoomButton.Click += delegate
          {
            try
            {
              _Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
            }
            catch (Exception ex)
            {
              CommonUtils.DisplayException(ex);
            }
          };
        }
        return _ZoomButton;
      }
    }

    private ToolStripButton ZoomExButton
    {
      get
      {
        if (_ZoomExButton == null)
        {
          _ZoomExButton = new ToolStripButton
          {
            Image = Resources.zoom_in_big,
            ImageTransparentColor = Color.Magenta,
            Margin = new Padding(4),
            Name = "_ZoomExButton",
            Size = new Size(36, 36),
            ToolTipText = "Zoom In"
          };
          _ZoomExButton.Click += delegate
          {
            try
            {
              _Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
            }
            catch (Exception ex)
            {
              CommonUtils.DisplayException(ex);
            }
          };
        }
        return _ZoomExButton;
      }
    }

    private ToolStripButton ZoomFullExtentButton
    {
      get
      {
        if (_ZoomFullExtentButton == null)
        {
          _ZoomFullExtentButton = new ToolStripButton
          {
            DisplayStyle = ToolStripItemDisplayStyle.Image,
            Image = Resources.Zoom_to_Full_Extent_Big,
            ImageTransparentColor = Color.Magenta,
            Margin = new Padding(4),
            Name = "_ZoomToFullExtentButton",
            Size = new Size(36, 36),
            ToolTipText = "Zoom to Full Extent"
          };
          _ZoomFullExtentButton.Click += delegate
          {
            try
            {
              ZoomtoFullExtent();
            }
            catch (Exception ex)
            {
              CommonUtils.DisplayException(ex);
            }
          };
        }
        return _ZoomFullExtentButton;
      }
    }

    private ToolStripButton ZoomOutButton
    {
      get
      {
        if (_ZoomOutButton == null)
        {
          _ZoomOutButton = new ToolStripButton
          {
            DisplayStyle = ToolStripItemDisplayStyle.Image,
            Image = Resources.zoom_out_big,
            ImageTransparentColor = Color.Magenta,
            Margin = new Padding(4),
            Name = "_ZoomOutButton",
            Size = new Size(36, 36),
            ToolTipText = "Zoom Out"
          };
          _ZoomOutButton.Click += delegate
          {
            try
            {
              ZoomOut();
            }
            catch (Exception ex)
            {
              CommonUtils.DisplayException(ex);
            }
          };
        }
        return _ZoomOutButton;
      }
    }

    #endregion
  }
}
