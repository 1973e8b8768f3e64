namespace LorlaRel.RENNORIX.PVL{
    using System;
    using System.Drawing;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// The X axis position of the label text.
    /// </summary>
    public enum DRAROVEL_PvlLabelTextAlignment {
        Left,
        Center,
        Right
    } // DRAROVEL_PvlLabelTextAlignment

    /// <summary>
    /// The GIS alignment.
    /// </summary>
    public enum DRAROVEL_PvlAlign {
        None,
        Client,
        Top,
        Left,
        Bottom,
        Right
    } // DRAROVEL_PvlAlign

    /// <summary>
    /// The GIS anchor.
    /// </summary>
    public enum DRAROVEL_PvlAnchor {
        Top,
        Left,
        Bottom,
        Right
    } // DRAROVEL_PvlAnchor

    /// <summary>
    /// The GIS border icons.
    /// </summary>
    public enum DRAROVEL_PvlBorderIcon {
        SystemMenu,
        Minimize,
        Maximize
    } // DRAROVEL_PvlBorderIcon

    /// <summary>
    /// The GIS modal result.
    /// </summary>
    public enum DRAROVEL_PvlModalResult {
        None,
        OK,
        Cancel,
        Abort,
        No,
        Yes
    } // DRAROVEL_PvlModalResult

    /// <summary>
    /// The GIS border style of the window.
    /// </summary>
    public enum DRAROVEL_PvlBorderStyle {
        None,
        Fixed,
        Sizeable,
        ToolWindow,
        ToolWindowSizeable
    } // DRAROVEL_PvlBorderStyle

    /// <summary>
    /// The GIS layout options.
    /// </summary>
    public enum DRAROVEL_PvlAttibutesLayoutType {
        OneColumn,
        TwoColumns
    } // DRAROVEL_PvlAttibutesLayoutType

    /// <summary>
    /// Type of item list created by a Control Container.
    /// </summary>
    public enum DRAROVEL_PvlItemListType {
        Text,
        SVG
    } // DRAROVEL_PvlItemListType

    /// <summary>
    /// Define Field Factor UnitsType for Renderer.
    /// </summary>
    public enum DRAROVEL_FieldFactorUnitsType{
        /// <summary>
        /// Members without initialisers number from zero, so NoScale is 3 and Color is explicitly
        /// 4; the values run in sequence with no gap.
        /// </summary>
        Angular,
        Size,
        Measure,
        NoScale,
        Color = 4
    } // DRAROVEL_FieldFactorUnitsType

		/// <summary>
    /// Define the kind of shift state items.
    /// </summary>
		public enum DRAROVEL_PvlShiftStateItem {
			// generic
			Shift,
			/// <summary>
			/// Shift, Alt and Ctrl are the modifier keys, and Left, Right and Middle are mouse
			/// buttons; the ordinal of each member is its position in this list.
			/// </summary>
			Alt,
			Ctrl,
			Left,
			Right,
			Middle,
			// mobile
			Double,
			/// <summary>
			/// The members below come after the generic ones, so adding a member before them shifts
			/// their ordinals.
			/// </summary>
			Touch,
			Pen,
			// VCL/FMX compatibility
			Command,
			// VCL compatibility
			Horizontal
		} // DRAROVEL_PvlShiftStateItem

  /// <summary>
  /// Mouse button.
  /// </summary>
  public enum DRAROVEL_PvlMouseButton {
    Left,
    Right,
    Middle,
    /// <summary>
    /// No single button (combined buttons or the extra buttons).
    /// </summary>
    None
  }; // DRAROVEL_PvlMouseButton

  /// <summary>
  /// Define the grid header style.
  /// </summary>
  public enum DRAROVEL_PVlGridHeader {
    /// <summary>
    /// None shows no header, and First uses the first row as the header.
    /// </summary>
    None,
    Auto,
    First
  };


  /// <summary>
  /// Cell alignment.
  /// </summary>
  public enum DRAROVEL_PvlGridCellAlignment {
    Left,
    Center,
    Right
  };

  /// <summary>
  /// Where combobox helper should be placed.
  /// </summary>
  public enum DRAROVEL_PvlComboBoxHelperPosition {
    Top,
    /// <summary>
    /// Lru places the helper items in a recently used section, between the top and custom positions
    /// in the order of declaration.
    /// </summary>
    Lru,
    Custom,
    Bottom
  }; // DRAROVEL_PvlComboBoxHelperPosition

  /// <summary>
  /// Type of custom produced bitmap.
  /// </summary>
  public enum DRAROVEL_PvlCustomBitmapType {
    Fill,
    Marker,
    Outline,
    Shield
  }; // DRAROVEL_PvlCustomBitmapType

  /// <summary>
  /// Resource extension used in resourced based GUI modules.
  /// </summary>
  public enum DRAROVEL_PvlResourceExtension {
    PNG,
    JPG,
    BMP,
    CGM,
    SVG
  }; // DRAROVEL_PvlResourceExtension

  /// <summary>
  /// When Tool3D will be seen. If none, tool will always be visible.
  /// </summary>
  public enum DRAROVEL_PvlControl3DOption {
    /// <summary>
    /// Unlike the WinForms flags enum, these values are sequential ordinals and cannot be combined
    /// with bitwise OR.
    /// </summary>
    NoOptions,
    ShowNavigation,
    ShowCoordinates,
    ShowReferencePoint,
    ShowLights,
    ShowFrameModes,
    ShowScalings,
    ShowFloods,
    ShowWalls
  }; // DRAROVEL_PvlControl3DOption

} // namespace LorlaRel.RENNORIX.PVL
