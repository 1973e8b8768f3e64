namespace LorlaRel.RENNORIX.WinForms
{

#region T_BoundsChangeEventArgs

    /// <summary>
    /// Structure storing information about changed of visible area of the map.
    /// </summary>
    public class T_BoundsChangeEventArgs : global::System.EventArgs
    {
        #region constructor

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="_left">
        /// true if the left border changed
        /// </param>
        /// <param name="_top">
        /// true if the top border changed
        /// </param>
        /// <param name="_right">
        /// true if the right border changed
        /// </param>
        /// <param name="_bottom">
        /// true if the bottom border changed
        /// </param>
        public T_BoundsChangeEventArgs( bool _left,
                                        bool _top,
                                        bool _right,
                                        bool _bottom
                                       )
        {
          // Each flag is independent: any mix may be true, and all four false is accepted, so
          // handlers must not assume at least one edge changed. The values cannot change after
          // construction.
          Left = _left;
          Top = _top;
          Right = _right;
          Bottom = _bottom;
        }

        #endregion constuctor

        #region properties

        /// <summary>
        /// Gets true if the left border changed.
        /// </summary>
        public bool Left { get; private set; }

        /// <summary>
        /// Gets true if the top border changed.
        /// </summary>
        public bool Top { get; private set; }

        /// <summary>
        /// Gets true if the right border changed.
        /// </summary>
        public bool Right { get; private set; }

        /// <summary>
        /// Gets true if the bottom border changed.
        /// </summary>
        public bool Bottom { get; private set; }

        #endregion properties
    }
#endregion T_BoundsChangeEventArgs

#region T_BoundsChangeExEventArgs

    /// <summary>
    /// Structure storing information about changed of visible area of the map.
    /// </summary>
    public class T_BoundsChangeExEventArgs : global::System.EventArgs
    {
        #region constructor

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="_left">
        /// left border
        /// </param>
        /// <param name="_top">
        /// top border
        /// </param>
        /// <param name="_right">
        /// right border
        /// </param>
        /// <param name="_bottom">
        /// bottom border
        /// </param>
        public T_BoundsChangeExEventArgs( double _left,
                                          double _top,
                                          double _right,
                                          double _bottom
                                         )
        {
          // The four extents are stored exactly as passed, with no ordering check, so Left may
          // exceed Right or Top may be below Bottom if the caller passes them so; handlers should
          // not assume a normalized box.
          Left = _left;
          Top = _top;
          Right = _right;
          Bottom = _bottom;
        }

        #endregion constuctor

        #region properties

        /// <summary>
        /// Gets left border.
        /// </summary>
        public double Left { get; private set; }

        /// <summary>
        /// Gets top border.
        /// </summary>
        public double Top { get; private set; }

        /// <summary>
        /// Gets right border.
        /// </summary>
        public double Right { get; private set; }

        /// <summary>
        /// Gets bottom border.
        /// </summary>
        public double Bottom { get; private set; }

        #endregion properties
    }
#endregion T_BoundsChangeExEventArgs

#region T_DrawMapEventArgs

  /// <summary>
  /// Structure storing information about drawing a binary content of a map handled event.
  /// </summary>
  public class T_DrawMapEventArgs : global::System.EventArgs
  {
    #region constructor

      /// <summary>
      /// Create an instance.
      /// </summary>
      /// <param name="_element">
      /// Print element being draw
      /// </param>
      /// <param name="_width">
      /// map width in pixels
      /// </param>
      /// <param name="_height">
      /// map height in pixels
      /// </param>
      public T_DrawMapEventArgs( DRAROVEL_PrintLayoutElement _element,
                                 int _width,
                                 int _height
                                )
      {
        // Element, Width and Height are fixed at construction with private setters, so handlers
        // see the size but cannot change it; no range check is made, so zero or negative sizes
        // pass through unchanged.
        Element = _element;
        Width = _width;
        Height = _height;
        // Bitmap starts as null, so a handler that assigns nothing leaves it null; code reading
        // Bitmap after the event must treat null as "no bitmap supplied".
        Bitmap = null ;
      }

    #endregion constuctor

    #region properties

      /// <summary>
      /// Gets print element being draw
      /// </summary>
      public DRAROVEL_PrintLayoutElement Element {get; private set;}

      /// <summary>
      /// Gets or sets output bitmap.
      /// </summary>
      public global::System.Drawing.Bitmap Bitmap { get; set; }

      /// <summary>
      /// Gets map width.
      /// </summary>
      public int Width {get; private set;}

      /// <summary>
      /// Gets map height.
      /// </summary>
      public int Height {get; private set;}

    #endregion properties
  }

#endregion T_DrawMapEventArgs

#region T_DrawControlEventArgs

  /// <summary>
  /// Structure storing information about drawing a composite control handled event.
  /// </summary>
  public class T_DrawControlEventArgs : global::System.EventArgs
  {
    #region constructor

      /// <summary>
      /// Create an instance.
      /// </summary>
      /// <param name="_element">
      /// Print element being draw
      /// </param>
       /// <param name="_bitmap">
      /// task bitmap
      /// </param>
      public T_DrawControlEventArgs( DRAROVEL_PrintLayoutElement _element,
                                     DRAROVEL_Bitmap             _bitmap
                                   )
      {
        Element = _element;
        // Unlike the other draw event data, the bitmap comes from the caller and may already hold
        // content; a handler may draw into it or replace it through the public setter, and the
        // caller should read Bitmap back after the event.
        Bitmap = _bitmap;
      }

    #endregion constuctor

    #region properties

      /// <summary>
      /// Gets print element being draw
      /// </summary>
      public DRAROVEL_PrintLayoutElement Element {get; private set;}

      /// <summary>
      /// Gets or sets output bitmap.
      /// </summary>
      public DRAROVEL_Bitmap Bitmap { get; set; }

    #endregion properties
  }

#endregion T_DrawControlEventArgs

#region T_DrawGraphicEventArgs

  /// <summary>
  /// Structure storing information about drawing a vector content of a map handled event.
  /// </summary>
  public class T_DrawGraphicEventArgs : global::System.EventArgs
  {
    #region constructor

      /// <summary>
      /// Create an instance.
      /// </summary>
      /// <param name="_element">
      /// Print element being draw
      /// </param>
      /// <param name="_canvas">
      /// graphic context
      /// </param>
      /// <param name="_rect">
      /// area of drawing
      /// </param>
      public T_DrawGraphicEventArgs( DRAROVEL_PrintLayoutElement _element,
                                     global::System.Drawing.Graphics _canvas,
                                     global::System.Drawing.Rectangle _rect
                                   )
      {
        Element = _element;
        // The Graphics passed in is stored as given, not copied, so a handler draws straight onto
        // the caller's context; this object does not dispose it, and Canvas is not checked for
        // null.
        Canvas = _canvas;
        // Rectangle is a value type, so the stored area is a copy; changing it here cannot alter
        // the caller's rectangle, and it has no setter for handlers.
        Rectangle = _rect;
        // Drawn starts false on every instance, so it becomes true only when a handler sets it;
        // code raising the event can read it afterwards to tell whether a handler drew the
        // element.
        Drawn = false ;
      }

    #endregion constuctor

    #region properties

      /// <summary>
      /// Gets print element being draw
      /// </summary>
      public DRAROVEL_PrintLayoutElement Element {get; private set;}

      /// <summary>
      /// Gets graphic context.
      /// </summary>
      public global::System.Drawing.Graphics Canvas { get; private set; }

      /// <summary>
      /// Gets area of drawing.
      /// </summary>
      public global::System.Drawing.Rectangle Rectangle { get; private set; }

      /// <summary>
      /// Gets or sets value of variable for the event handler.
      /// </summary>
      public bool Drawn { get; set; }

    #endregion properties
  }

#endregion T_DrawGraphicEventArgs

}
