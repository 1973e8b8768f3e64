using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Callback that receives a raw data pointer.
  /// </summary>
  internal unsafe delegate void DataCallback(void* _data);
} // end of namespace Internal
