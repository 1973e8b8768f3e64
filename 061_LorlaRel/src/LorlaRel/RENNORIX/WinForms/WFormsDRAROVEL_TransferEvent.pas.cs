namespace LorlaRel.RENNORIX.WinForms {
    using System;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using LorlaRel.RTL;

    /// <summary>
    /// Type of a transferred event.
    /// </summary>
    public enum DRAROVEL_TransferredEventType {
      /// <summary>
      /// Three click events, three mouse events and three key events, numbered 0 to 7 in the order
      /// shown.
      /// </summary>
      Click,
      DoubleClick,
      MouseDown,
      MouseMove,
      MouseUp,
      KeyDown,
      KeyPress,
      KeyUp
    } // DRAROVEL_TransferredEventType

    /// <summary>
    /// GIS bounds changed event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void T_BoundsChangeEvent(
      object _sender, T_BoundsChangeEventArgs _e
    );


    /// <summary>
    /// GIS bounds changed event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void T_BoundsChangeExEvent(
      object _sender, T_BoundsChangeExEventArgs _e
    );


    /// <summary>
    /// GIS draw layout control.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void T_DrawControlEvent(
      object _sender, T_DrawControlEventArgs _e
    );

    /// <summary>
    /// GIS draw layout graphic.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void T_DrawGraphicEvent(
      object _sender,
      T_DrawGraphicEventArgs _e
    );

    /// <summary>
    /// GIS draw layout map.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void T_DrawMapEvent(
      object _sender,
      T_DrawMapEventArgs _e
    );

    /// <summary>
    /// GIS move/resize layout element event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void T_ElementEvent(
      object _sender,
      T_ElementEventArgs _e
    );

}
