using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared paint handler slot; null means no handler is set.
  /// </summary>
  internal static class PaintEventHandlerHolder
  {
    public static System.Windows.Forms.PaintEventHandler Value;
  } // end of class PaintEventHandlerHolder
} // end of namespace Internal
