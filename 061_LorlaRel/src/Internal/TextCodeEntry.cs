namespace Internal
{
  /// <summary>
  /// One entry of __Global.textCodes: a code name as it is written to a text file and the number
  /// it stands for (ReadCodeFromFile/WriteCodeToFile).
  /// </summary>
  internal struct TextCodeEntry
  {
    /// <summary>Code name.</summary>
    public string aV2n;
    /// <summary>Code number.</summary>
    public int WV24;
  }
} // end of namespace Internal
