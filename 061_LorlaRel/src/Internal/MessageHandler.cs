using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Text message callback from a sender.
  /// </summary>
  internal delegate void MessageHandler(object _sender, string _string);
} // end of namespace Internal
