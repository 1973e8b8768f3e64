using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Plain name and value strings; either one may be null.
  /// </summary>
  internal struct NameValuePair
  {
    public string Name;
    public string Value;
  } // end of class NameValuePair
} // end of namespace Internal
