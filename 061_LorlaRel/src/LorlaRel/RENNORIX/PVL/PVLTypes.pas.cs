namespace LorlaRel.RENNORIX.PVL{
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Generic event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    public delegate void DRAROVEL_PvlEvent(
      object _sender
    );

    /// <summary>
    /// Key event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_key">Key code.</param>
    public delegate void DRAROVEL_PvlKeyEvent(
      object _sender, ref ushort _key
    );

    /// <summary>
    /// Key press event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_char">Pressed character.</param>
    public delegate void DRAROVEL_PvlKeyPressEvent(
      object _sender, ref char _char
    );

    /// <summary>
    /// Mouse button event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_button">Mouse button.</param>
    /// <param name="_shift">Shift state.</param>
    /// <param name="_x">X coordinate.</param>
    /// <param name="_y">Y coordinate.</param>
    public delegate void DRAROVEL_PvlMouseEvent(
      object _sender, DRAROVEL_PvlMouseButton _button, int _shift, float _x, float _y
    );

    /// <summary>
    /// Mouse move event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_shift">Shift state.</param>
    /// <param name="_x">X coordinate.</param>
    /// <param name="_y">Y coordinate.</param>
    public delegate void DRAROVEL_PvlMouseMoveEvent(
      object _sender, int _shift, float _x, float _y
    );

    /// <summary>
    /// Mouse wheel event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_shift">Shift state.</param>
    /// <param name="_delta">Wheel delta.</param>
    /// <param name="_handled">If event was handled.</param>
    public delegate void DRAROVEL_PvlMouseWheelEvent(
      object _sender, int _shift, int _delta, ref bool _handled
    );

    /// <summary>
    /// Renderer event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_renderer">Renderer.</param>
    /// <param name="_mode">Draw mode.</param>
    public delegate void DRAROVEL_PvlRendererEvent(
      object _sender, DRAROVEL_RendererAbstract _renderer, DRAROVEL_DrawMode _mode
    );

    /// <summary>
    /// Combobox helper bitmap event.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate DRAROVEL_Bitmap DRAROVEL_PvlComboBoxHelperGetBitmapEvent(
      object _sender, DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs _e
    );

    /// <summary>
    /// Validation method.
    /// </summary>
    /// <param name="_arg">Value to be validated.</param>
    /// <returns>True if value is valid.</returns>
    public delegate bool DRAROVEL_ValidationMethod<T>(
      T _arg
    );

    /// <summary>
    /// RGB value.
    /// </summary>
    public struct DRAROVEL_PvlRGBVal {
#pragma warning disable 1591
      /// <summary>
      /// Three bytes per channel, each in the range 0 to 255, with no alpha component.
      /// </summary>
      public byte R;
      public byte G;
      public byte B;
#pragma warning restore 1591
    } // DRAROVEL_PvlRGBVal

} // namespace LorlaRel.RENNORIX.PVL
