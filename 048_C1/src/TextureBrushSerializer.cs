/// <summary>
/// Stores a TextureBrush as its image, transform and wrap mode as an int. Read builds the brush
/// from the image, then applies the transform and the wrap mode in that same order, and passes the
/// result with its id to bx.t.
/// </summary>
internal class TextureBrushSerializer : ObjectSerializer {
    public override void Write(ISerializationWriter writer, object value, bool flag) {
        System.Drawing.TextureBrush brush = (System.Drawing.TextureBrush)value;
        writer.cz(brush.Image);
        writer.br(brush.Transform);
        writer.cg((int)brush.WrapMode);
    }

    public override void Read(ISerializationReader reader, System.Type type, int id, ref object result) {
        System.Drawing.TextureBrush brush = new System.Drawing.TextureBrush(reader.by());
        brush.Transform = reader.j();
        brush.WrapMode = (System.Drawing.Drawing2D.WrapMode)reader.bg();
        result = brush;
        ((ReaderAdapter) reader).bx.t(id, result);
    }

    public static readonly TextureBrushSerializer Instance = new TextureBrushSerializer();

    public TextureBrushSerializer() {
    }
    
}
