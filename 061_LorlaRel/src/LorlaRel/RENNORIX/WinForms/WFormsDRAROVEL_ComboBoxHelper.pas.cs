namespace LorlaRel.RENNORIX.WinForms{
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Called where a user wants the text item.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate string DRAROVEL_ComboBoxHelperValueEvent(
      object _sender, DRAROVEL_ComboBoxHelperValueEventArgs _e
    );

    /// <summary>
    /// Called where a user wants the text item.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate string DRAROVEL_ComboBoxHelperCustomEvent(
      object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e
    );

    /// <summary>
    /// Called where a user wants the bitmap item.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate DRAROVEL_Bitmap DRAROVEL_ComboBoxHelperGetBitmapEvent(
      object _sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs _e
    );

    /// <summary>
    /// Called where a user wants the bitmap item.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void DRAROVEL_ComboBoxHelperRenderEvent(
      object _sender, DRAROVEL_ComboBoxHelperRenderEventArgs _e
    );
}
