using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.FlexViewer.Localization;

#nullable disable
namespace C1.Win.FlexViewer
{
  /// <summary>Provides access to the FlexViewer custom mouse cursors.</summary>
  [TypeConverter(typeof (UnsortedExpandableConverter))]
  public class CustomCursors
  {
    /// <summary>
    /// The shared default cursors are loaded once from embedded resources. ShouldSerialize compares
    /// the current cursors to these by reference.
    /// </summary>
    private static readonly System.Windows.Forms.Cursor defaultHandHover;
    private static readonly System.Windows.Forms.Cursor defaultHandGrab;
    /// <summary>
    /// The array is sized from the enum's name count. This assumes the FlexViewerCursor values run
    /// from 0 to count-1 without gaps.
    /// </summary>
    private static readonly int cursorCount;
    private Cursor[] cursors;

    static CustomCursors()
    {
      CustomCursors.defaultHandHover = new System.Windows.Forms.Cursor(EmbeddedResources.OpenResource("Cursors.hand-hover.cur"));
      CustomCursors.defaultHandGrab = new System.Windows.Forms.Cursor(EmbeddedResources.OpenResource("Cursors.hand-grab.cur"));
      CustomCursors.cursorCount = Enum.GetNames(typeof (FlexViewerCursor)).Length;
    }

    /// <summary>
    /// Each instance gets its own array, filled with defaults for every cursor kind.
    /// </summary>
    internal CustomCursors()
    {
      this.cursors = new Cursor[CustomCursors.cursorCount];
      this[FlexViewerCursor.Default] = Cursors.Default;
      this[FlexViewerCursor.Hand] = Cursors.Hand;
      this[FlexViewerCursor.HandHover] = CustomCursors.defaultHandHover;
      this[FlexViewerCursor.HandGrab] = CustomCursors.defaultHandGrab;
      this[FlexViewerCursor.IBeam] = Cursors.IBeam;
      // HSplit uses the north-south sizing cursor and VSplit the east-west one.
      this[FlexViewerCursor.HSplit] = Cursors.SizeNS;
      this[FlexViewerCursor.VSplit] = Cursors.SizeWE;
    }

    [System.Runtime.CompilerServices.IndexerName("e")]
    internal Cursor this[FlexViewerCursor kind]
    {
      // There is no range check here. A value outside the array throws IndexOutOfRangeException.
      get => this.cursors[(int) kind];
      set => this.cursors[(int) kind] = value;
    }

    /// <summary>Gets or sets the hand hovering cursor.</summary>
    [C1Description("CustomCursors.HandHover", "Gets or sets the hand hovering cursor.")]
    public System.Windows.Forms.Cursor HandHover
    {
      get => this[FlexViewerCursor.HandHover];
      set => this[FlexViewerCursor.HandHover] = value;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.CustomCursors.HandHover" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected bool ShouldSerializeHandHover() => (object) this.HandHover != (object) CustomCursors.defaultHandHover;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.CustomCursors.HandHover" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    public void ResetHandHover() => this.HandHover = CustomCursors.defaultHandHover;

    /// <summary>Gets or sets the hand grabbing cursor.</summary>
    [C1Description("CustomCursors.HandGrab", "Gets or sets the hand grabbing cursor.")]
    public System.Windows.Forms.Cursor HandGrab
    {
      get => this[FlexViewerCursor.HandGrab];
      set => this[FlexViewerCursor.HandGrab] = value;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.CustomCursors.HandGrab" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected bool ShouldSerializeHandGrab() => (object) this.HandGrab != (object) CustomCursors.defaultHandGrab;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.CustomCursors.HandGrab" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    public void ResetHandGrab() => this.HandGrab = CustomCursors.defaultHandGrab;
  }
}
