#pragma warning disable 1591
namespace Internal
{
  /// <summary>
  ///   JP2K CDef box.
  /// </summary>
  internal struct Jp2CdefBox
  {
    /// <summary>
    ///   Start of CDef box.
    /// </summary>
    internal int BoxStart;
    /// <summary>
    ///   LBox from box header of CDef box.
    /// </summary>
    internal int LBox;
    /// <summary>
    ///   TBox from box header of CDef box.
    /// </summary>
    internal int TBox;

    /// <summary>
    ///   Length of CDef box payload.
    /// </summary>
    internal int PayloadLength;
    /// <summary>
    ///   Start of CDef box contents.
    /// </summary>
    internal int ContentsStart;

    /// <summary>
    ///   Start of number of channel definitions field.
    /// </summary>
    internal int CountStart;
    /// <summary>
    ///   Length of number of channel definitions field.
    /// </summary>
    internal int CountLength;
    /// <summary>
    /// Each JPEG 2000 channel definition entry is 6 bytes, so EntriesLength is 6 * ChannelCount;
    /// for example, 3 channels give 18 bytes.
    /// </summary>
    internal int ChannelCount;

    /// <summary>
    ///   Start of channel definition entries field.
    /// </summary>
    internal int EntriesStart;
    /// <summary>
    ///   Length of channel definition entries field.
    /// </summary>
    internal int EntriesLength;

    /// <summary>
    ///   End of CDef box.
    /// </summary>
    internal int BoxEnd;
  }
}
