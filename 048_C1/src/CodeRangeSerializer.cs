/// <summary>
/// Writes a CodeRange as its First and Last values, each cast to ushort. Reads it back by passing
/// two reader.bl results, in that order, to the CodeRange constructor.
/// </summary>
internal class CodeRangeSerializer : ObjectSerializer {
    public override void Write(ISerializationWriter writer, object value, bool flag) {
        C1.Win.Util.CodeRange range = (C1.Win.Util.CodeRange)value;
        writer.cl((ushort)range.First);
        writer.cl((ushort)range.Last);
    }

    public override void Read(ISerializationReader reader, System.Type type, int id, ref object result) {
        result = new C1.Win.Util.CodeRange(reader.bl(), reader.bl());
    }

    public static readonly CodeRangeSerializer Instance = new CodeRangeSerializer();

    public CodeRangeSerializer() {
    }
    
}
