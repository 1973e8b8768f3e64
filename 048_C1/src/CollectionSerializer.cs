/// <summary>
/// Writes an IList as a writer.cb header, its count and each item, and reads the items back into
/// the list that bx.e supplies. When ItemsInline is set, items go through writer.cy, and on reading
/// the list itself goes to reader.bw once per item. Otherwise each item goes through writer.cx with
/// WritesElementType and WritesNullItems, and is read with reader.bv and then list.Add. Read clears
/// the list and calls bx.t before it reads any item. When bx.e leaves the list unresolved, bx.q and
/// bx.r bracket the read.
/// </summary>
internal class CollectionSerializer : ObjectSerializer {
    protected virtual bool WritesElementType => true;

    protected virtual bool ItemsInline => false;

    protected virtual bool WritesNullItems => true;

    public override void Write(ISerializationWriter writer, object value, bool flag) {
        System.Collections.IList list = (System.Collections.IList)value;
        writer.cb(value, flag);
        writer.cc(list.Count);
        if (ItemsInline) {
            for (int index = 0; index < list.Count; index++) {
                writer.cy(list[index]);
            }

            return;
        }

        for (int i = 0; i < list.Count; i++) {
            writer.cx(list[i], this.WritesElementType, this.WritesNullItems);
        }
    }

    public override void Read(ISerializationReader reader, System.Type type, int id, ref object result) {
        reader.v(out string typeName, out int typeIndex);
        ((ReaderAdapter) reader).bx.e(typeName, typeIndex, type, ref result, out bool resolved);
        if (!resolved) {
            ((ReaderAdapter)reader).bx.q(result);
        }

        System.Collections.IList list = (System.Collections.IList)result;
        list.Clear();
        ((ReaderAdapter)reader).bx.t(id, result);
        int count = reader.bc();
        if (this.ItemsInline) {
            for (int i = 0; i < count; i++) {
                reader.bw(list);
            }
        } else {
            for (int i = 0; i < count; i++) {
                list.Add(reader.bv(null, null, null));
            }
        }

        if (!resolved) {
            ((ReaderAdapter)reader).bx.r();
        }
    }

    public static readonly CollectionSerializer Instance = new CollectionSerializer();

    public CollectionSerializer() {
    }
    
}
