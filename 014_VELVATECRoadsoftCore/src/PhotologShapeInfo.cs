/*
 * Describes a photolog shape by UID, shape id, image path and reference point, with value equality
 * that rests on Uid alone.
 */
using System;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
  public class PhotologShapeInfo
  {
    public int Uid { get; set; }
    public int ShapeID { get; set; }
    public string ImagePath { get; set; }

    public ReferencedPoint RefPoint { get; set; }

    public override bool Equals(object obj)
    {
      return Equals(obj as PhotologShapeInfo);
    }

    /// <summary>
    /// ShapeID, ImagePath and RefPoint are ignored: two instances with Uid 5 but different images
    /// compare equal.
    /// </summary>
    public bool Equals(PhotologShapeInfo other)
    {
      return other is not null && Uid == other.Uid;
    }

    public static bool operator ==(PhotologShapeInfo lhs, PhotologShapeInfo rhs)
    {
      // A null left side equals only a null right side; otherwise Equals returns false for a null
      // right side.
      if (lhs is null)
        return rhs is null;

      return lhs.Equals(rhs);
    }

    public static bool operator !=(PhotologShapeInfo lhs, PhotologShapeInfo rhs)
    {
      return !(lhs == rhs);
    }

    /// <summary>
    /// Returns a hash derived from Uid, so equal instances hash the same in dictionaries
    /// and sets.
    /// </summary>
    public override int GetHashCode()
    {
      return Uid.GetHashCode();
    }

    public override string ToString()
    {
      return string.Format("UID: {0} ShapeID: {1} Image: {2} RefPoint: {3}", Uid, ShapeID, ImagePath, RefPoint);
    }
  }
}
