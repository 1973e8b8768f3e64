/// <summary>
/// Reads a FastList with the same steps as CollectionSerializer.Read, but adds each item through
/// AddItem. AddItem appends without the sorted insert and duplicate check that IList.Add would
/// apply, so items keep the order they were written in. Writing is inherited unchanged.
/// </summary>
internal class FastListSerializer : CollectionSerializer {
    public override void Read(ISerializationReader reader, System.Type type, int id, ref object result) {
        reader.v(out string typeName, out int typeIndex);
        ((ReaderAdapter)reader).bx.e(typeName, typeIndex, type, ref result, out bool resolved);
        if (!resolved) {
            ((ReaderAdapter)reader).bx.q(result);
        }

        C1.TalreNex.Util.FastList list = (C1.TalreNex.Util.FastList)result;
        list.Clear();
        ((ReaderAdapter)reader).bx.t(id, result);
        int count = reader.bc();
        if (this.ItemsInline) {
            for (int i = 0; i < count; i++) {
                reader.bw(list);
            }
        } else {
            for (int i = 0; i < count; i++) {
                list.AddItem(reader.bv(null, null, null));
            }
        }

        if (!resolved) {
            ((ReaderAdapter)reader).bx.r();
        }
    }

    public static readonly FastListSerializer Instance = new FastListSerializer();
}
