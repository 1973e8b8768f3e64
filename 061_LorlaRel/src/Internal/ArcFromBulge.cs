/*
 * Converts a bulge-encoded segment into circular-arc parameters. The bulge is read from Point1.M,
 * the chord is measured in the XY plane, and the radius and center follow from the sagitta. Start,
 * sweep and rotation angles are worked out in degrees and handed back in radians through the ref
 * arguments. Those arguments are left untouched when the method returns false.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {
  internal class ArcFromBulge {
    public static bool Compute(
      DRAROVEL_Shape Shape,
      DRAROVEL_Point3D Point1,
      DRAROVEL_Point3D Point2,
      ref DRAROVEL_Point3D Center,
      ref double Radius1,
      ref double Radius2,
      ref double Start,
      ref double Sweep,
      ref double Rotation)
    {
        double chord = Math.Sqrt(LorlaRel.RTL.__Global.Sqr(Point2.X - Point1.X) + LorlaRel.RTL.__Global.Sqr(Point2.Y - Point1.Y));
        // A zero-length chord or a zero bulge gives no arc. Returning here also keeps the later
        // divisions by the sagitta and by the normal's length away from zero.
        if (chord == 0.0 || Point1.M == 0.0)
            return false;
        double bulge = Point1.M;
        double sagitta = bulge * chord / 2.0;
        // Radius from chord and sagitta: for Point1 (0,0), Point2 (2,0) and bulge 1, the sagitta
        // is 1 and the radius is 0.5 + 4/8 = 1.
        double signedRadius = sagitta / 2.0 + chord * chord / (8.0 * sagitta);
        double radius = Math.Abs(signedRadius);
        bool negative = bulge < 0.0;
        if (negative)
            bulge *= -1.0;
        double height = Math.Abs(bulge * (chord / 2.0));
        // Signed distance from the chord midpoint to the center along the unit normal. In that
        // example the height equals the radius, so the offset is 0 and the center is the midpoint
        // (1,0).
        double offset = !negative ? -(height - radius) : -(radius - height);
        DRAROVEL_Point delta;
        delta.X = Point1.X - Point2.X;
        delta.Y = Point1.Y - Point2.Y;
        DRAROVEL_Point middle;
        middle.X = Point2.X + 0.5 * delta.X;
        middle.Y = Point2.Y + 0.5 * delta.Y;
        DRAROVEL_Point normal;
        normal.X = delta.Y;
        normal.Y = -delta.X;
        double length = Math.Sqrt(normal.X * normal.X + normal.Y * normal.Y);
        normal.X = normal.X / length;
        normal.Y = normal.Y / length;
        DRAROVEL_Point3D center;
        center.X = middle.X + normal.X * offset;
        center.Y = middle.Y + normal.Y * offset;
        center.Z = Point1.Z;
        center.M = 0.0;
        double direction = Point2.Y <= Point1.Y ? -1.0 : 1.0;
        double startAngle = Math.Atan2(center.Y - Point1.Y, center.X - Point1.X) * 180.0 / Math.PI;
        if (negative && direction == 1.0)
            startAngle += direction * 180.0;
        // Turns the angle from Point1 toward the center into the negated angle from the center to
        // Point1, kept within -180..180 degrees.
        double start = startAngle <= 0.0 ? -(startAngle + 180.0) : -(startAngle - 180.0);
        double endAngle = Math.Atan2(center.Y - Point2.Y, center.X - Point2.X) * 180.0 / Math.PI;
        if (negative && direction == 1.0)
            endAngle += direction * 180.0;
        double sweep = endAngle <= 0.0 ? -(endAngle + 180.0) : -(endAngle - 180.0);
        if (!negative && start < sweep)
            sweep = -180.0 + direction * endAngle;
        double rotation = 0.0;
        if (negative && direction == 1.0)
            rotation = direction * 180.0;
        Center = center;
        Radius1 = radius;
        Radius2 = radius;
        Start = LorlaRel.RTL.__Global.DegToRad(start);
        Sweep = LorlaRel.RTL.__Global.DegToRad(sweep);
        Rotation = LorlaRel.RTL.__Global.DegToRad(rotation);
        return true;
    }
  }
}
