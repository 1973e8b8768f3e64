namespace LorlaRel.RENNORIX.WinForms {
    using System;
    using System.IO;
    using System.Drawing;
    using System.Drawing.Imaging;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Type of current element being created.
    /// </summary>
    public struct T_NewElement {
      /// <summary>
      /// Created records whether the element of type EType has been made yet.
      /// </summary>
      public DRAROVEL_PrintLayoutElementType EType;
      public Boolean Created;
    } // T_NewElement

    /// <summary>
    /// Legend default properties.
    /// </summary>
    public struct T_DefaultLegend {
      public Boolean CompactView;
      public DRAROVEL_LegendIconStyle DrawIconStyle;
      public Boolean ReverseOrder;
      public String Font;
      public int FontSize;
      public DRAROVEL_Color FontColor;
    } // T_DefaultLegend

    /// <summary>
    /// NorthArrow default properties.
    /// </summary>
    public struct T_DefaultNorthArrow {
        /// <summary>
        /// NorthArrow style.
        /// </summary>
        public DRAROVEL_ControlNorthArrowStyle Style;
        /// <summary>
        /// Two colors, so the arrow can be drawn in two tones.
        /// </summary>
        public DRAROVEL_Color Color1;
        public DRAROVEL_Color Color2;
        /// <summary>
        /// NorthArrow local path.
    /// </summary>
        public String Path;
    } // T_DefaultNorthArrow

    /// <summary>
    /// Scale default properties.
    /// </summary>
    public struct T_DefaultScale {
      /// <summary>
      /// The number of scale bar segments; the two divider colors are presumably alternated between
      /// them.
      /// </summary>
      public int Dividers;
      public DRAROVEL_Color DividerColor1;
      public DRAROVEL_Color DividerColor2;
      public String Font;
      public int FontSize;
      public DRAROVEL_Color FontColor;
    } // T_DefaultScale

    /// <summary>
    /// Resize type of the control.
    /// </summary>
    public enum T_ResizeType {
      /// <summary>
      /// The nine handles form a 3 by 3 grid in row order, so rtCenter is 4 and the handle index
      /// equals row times 3 plus column.
      /// </summary>
      rtTopLeft,
      rtTopMiddle,
      rtTopRight,
      rtMiddleLeft,
      rtCenter,
      rtMiddleRight,
      rtBottomLeft,
      rtBottomMiddle,
      rtBottomRight
    } // T_ResizeType

    /// <summary>
    /// Information about current printer
    /// </summary>
    public struct T_CurrentPrinter {
      public String Name;
      /// <summary>
      /// PPI relates PageSize and PrintArea to physical size; for example, 600 pixels at a PPI of
      /// 300 is 2 inches.
      /// </summary>
      public Point PageSize;
      public Rectangle PrintArea;
      public int PPI;
    } // T_CurrentPrinter

} // namespace LorlaRel.RENNORIX.WinForms
