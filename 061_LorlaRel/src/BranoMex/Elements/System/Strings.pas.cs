/*
 * Models positions counted from the start or the end of a sequence, printed as "3" or "^3", and
 * ranges of two such positions that Range turns into concrete offsets for a given length through
 * Index.GetOffset.
 */
using System;

#pragma warning disable 219, 1591

namespace Branomex.Elements.System
{
  [global::System.Reflection.DefaultMember("Chars")]
  public class String_RangeExtensions
  {
  }
  
  public struct Index : IEquatable<Index>
  {
    /// <summary>
    /// Holds the position itself when counted from the start and its bitwise complement when
    /// counted from the end, so ^0 is stored as -1 and ^3 as -4.
    /// </summary>
    private int fValue;

    public static Index Start
    {
      get => new();
    }

    public static Index End
    {
      // Stores -1 raw through the private constructor, which decodes as ^0.
      get => new(-1);
    }

    public int Value
    {
      get
      {
        if (fValue < 0)
          return ~fValue;
        return fValue;
      }
    }

    public bool IsFromEnd
    {
      get => fValue < 0;
    }

    public Index(int aValue, bool aFromEnd = false)
    {
      if (aValue < 0)
        throw new ArgumentException("Index needs a non-negative number.");

      if (aFromEnd)
        fValue = ~aValue;
      else
        fValue = aValue;
    }

    private Index(int aValue)
    {
        fValue = aValue;
    }

    public static Index FromStart(int value)
    {
      if (value < 0)
        throw new ArgumentException("Index needs a non-negative number.");

      // With one int argument this binds to the private constructor, not the public one with an
      // optional flag, so the checked value is stored as-is.
      return new Index(value);
    }

    public static Index FromEnd(int value)
    {
      if (value < 0)
        throw new ArgumentException("Index needs a non-negative number.");
      return new Index(~value);
    }

    /// <summary>
    /// From the end, the stored -(v+1) plus length+1 gives length - v: ^2 on length 10 yields -3 +
    /// 11 = 8. Neither case checks the result against length.
    /// </summary>
    public int GetOffset(int length)
    {
      var offset = fValue;

      if (this.IsFromEnd)
        offset = offset + length + 1;

      return offset;
    }

    public bool Equals(Index aValue)
    {
      // Compares only the stored int, so 3 and ^3 are unequal.
      return (object)aValue is Index && this.fValue == aValue.fValue;
    }
    
    public static implicit operator Index(int value)
    {
      return Index.FromStart(value);
    }

    override public string ToString()
    {
      if (IsFromEnd)
        return ToStringFromEnd();
      return ((uint)Value).ToString();
    }
    
    string ToStringFromEnd()
    {
      return '^' + Value.ToString();
    }
  }

  public struct Range : IEquatable<Range>
  {
    internal Index fStart;
    internal Index fEnd;

    public Range(Index aStart, Index aEnd)
    {
      fStart = aStart;
      fEnd = aEnd;
    }

    public static Range StartAt(Index aStart)
    {
      var result = new Range(aStart, new Index(0, true));
      return result;
    }

    public static Range EndAt(Index aEnd)
    {
      var result = new Range(new Index(0, false), aEnd);
      return result;
    }

    public static Range All
    {
      get => new (new Index(0, false), new Index(0, true));
    }

    public Index Start
    {
      get => this.fStart;
    }

    public Index End
    {
      get => this.fEnd;
    }

    /// <summary>
    /// Returns the start and end offsets, not a start and a length: 2..^1 on length 10 gives (2,
    /// 9).
    /// </summary>
    public global::System.Tuple<int,int> GetOffsets(int aLength)
    {
      var result = new global::System.Tuple<int, int>(fStart.GetOffset(aLength), fEnd.GetOffset(aLength)) ??
                                  throw new NullReferenceException("new tuple of (System.Int32, System.Int32)(fStart.GetOffset(aLength), fEnd.GetOffset(aLength))");
      return result;
    }

    public bool Equals(Range aValue)
    {
      return (object)aValue is Range && this.fStart.Equals(aValue.fStart) && this.fEnd.Equals(aValue.fEnd);
    }

    override public string ToString()
    {
      var result = fStart.ToString() + ".." + fEnd.ToString();
      return result;
    }
  }
}
