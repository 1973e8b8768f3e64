#pragma warning disable 1591
using System;

namespace Internal
{
  /// <summary>
  ///   Event listener to be used for registering events with
  /// the Map.
  /// </summary>
  internal delegate void MapEventListener(
    Object     _sender,
    EventArgs  _args
    );
}
