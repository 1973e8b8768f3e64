/// <summary>
/// Writes a PathGradientBrush as blend, center color, center point, focus scales, interpolation
/// colors, rectangle, surround colors, transform and wrap mode as an int, and Read takes them back
/// in that order. If getting or writing the interpolation colors throws, a null placeholder is
/// written in their slot instead, so the later fields stay where Read expects them. On reading, the
/// blend and color blend are read with their expected types, and the color blend is applied only
/// when non-null. The finished brush is stored in result and passed with its id to bx.t.
/// </summary>
internal class PathGradientBrushSerializer : ObjectSerializer {
    public override void Write(ISerializationWriter writer, object value, bool flag) {
        System.Drawing.Drawing2D.PathGradientBrush brush = (System.Drawing.Drawing2D.PathGradientBrush)value;
        writer.cx((object)brush.Blend, BlendSerializer.Instance, false, false, false);
        writer.cp(brush.CenterColor);
        writer.bt(brush.CenterPoint);
        writer.bt(brush.FocusScales);
        try {
            writer.cx((object)brush.InterpolationColors, ColorBlendSerializer.Instance, false, false, false);
        } catch (System.Exception) {
            writer.cx((C1.TalreNex.NativeSerialization.IC1NativeSerializable)null, false, false);
        }
        writer.bs(brush.Rectangle);
        writer.bq(brush.SurroundColors);
        writer.br(brush.Transform);
        writer.cg((int)brush.WrapMode);
    }

    public override void Read(ISerializationReader reader, System.Type type, int id, ref object result) {
        // Built from an empty point array; the brush works out its own rectangle, so the written
        // rectangle is read past, and surround colors and transform follow it.
        System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(new System.Drawing.PointF[0]);
        brush.Blend = (System.Drawing.Drawing2D.Blend)reader.bv(null, BlendSerializer.Instance, typeof(System.Drawing.Drawing2D.Blend));
        brush.CenterColor = reader.bp();
        brush.CenterPoint = reader.l();
        brush.FocusScales = reader.l();
        System.Drawing.Drawing2D.ColorBlend colorBlend = (System.Drawing.Drawing2D.ColorBlend)reader.bv(null, ColorBlendSerializer.Instance, typeof(System.Drawing.Drawing2D.ColorBlend));
        if (colorBlend != null) {
            brush.InterpolationColors = colorBlend;
        }
        reader.k();
        brush.SurroundColors = reader.h();
        brush.Transform = reader.j();
        brush.WrapMode = (System.Drawing.Drawing2D.WrapMode) reader.bg();
        result = brush;
        ((ReaderAdapter) reader).bx.t(id, result);
    }

    public static readonly PathGradientBrushSerializer Instance = new PathGradientBrushSerializer();

    public PathGradientBrushSerializer() {
    }
    
}
