/// <summary>
/// Writes a LinearGradientBrush as transform, linear colors, rectangle, blend, gamma correction,
/// interpolation colors and wrap mode as an int, and Read takes them back in that order.
/// Interpolation colors are written only when q.c(brush) is true and they are non-null; otherwise a
/// null placeholder fills their slot so the read order still lines up. Read rebuilds the brush from
/// the rectangle, the first two colors and an angle: the q.a result from matrix elements 1 to 5 is
/// turned from radians to degrees by multiplying by 180 and dividing by pi. The blend and color
/// blend are applied only when non-null.
/// </summary>
internal class LinearGradientBrushSerializer : ObjectSerializer {
    public override void Write(ISerializationWriter writer, object value, bool flag) {
        System.Drawing.Drawing2D.LinearGradientBrush brush = (System.Drawing.Drawing2D.LinearGradientBrush)value;
        writer.br(brush.Transform);
        writer.bq(brush.LinearColors);
        writer.bs(brush.Rectangle);
        writer.cx((object)brush.Blend, BlendSerializer.Instance, false, false, false);
        writer.cf(brush.GammaCorrection);
        if (q.c(brush) && brush.InterpolationColors != null) {
            writer.cx((object)brush.InterpolationColors, ColorBlendSerializer.Instance, false, false, false);
        } else {
            writer.cx((C1.TalreNex.NativeSerialization.IC1NativeSerializable)null, false, false);
        }
        writer.cg((int)brush.WrapMode);
    }

    public override void Read(ISerializationReader reader, System.Type type, int id, ref object result) {
        float[] matrixElements = reader.i();
        double angle = q.a(matrixElements[1], matrixElements[2], matrixElements[3], matrixElements[4], matrixElements[5]) * 180 / 3.141592653589793;
        System.Drawing.Color[] colors = reader.h();
        System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(reader.k(), colors[0], colors[1], (float)angle, false);
        System.Drawing.Drawing2D.Blend blend = (System.Drawing.Drawing2D.Blend)reader.bv(null, BlendSerializer.Instance, null);
        if (blend != null) {
            brush.Blend = blend;
        }
        brush.GammaCorrection = reader.bf();
        System.Drawing.Drawing2D.ColorBlend colorBlend = (System.Drawing.Drawing2D.ColorBlend)reader.bv(null, ColorBlendSerializer.Instance, null);
        if (colorBlend != null) {
            brush.InterpolationColors = colorBlend;
        }
        brush.WrapMode = (System.Drawing.Drawing2D.WrapMode) reader.bg();
        result = brush;
        ((ReaderAdapter) reader).bx.t(id, result);
    }

    public static readonly LinearGradientBrushSerializer Instance = new LinearGradientBrushSerializer();

    public LinearGradientBrushSerializer() {
    }
    
}
