/// <summary>
/// Reads into an OwnedCollectionBase with the same steps as CollectionSerializer.Read, plus two
/// changes. Before clearing, it sets the collection's f_ from bx.ao_, so that value is in place
/// before any item arrives. Each item read one at a time is added through the collection's h method
/// instead of IList.Add. Writing is inherited.
/// </summary>
internal class OwnedCollectionSerializer : CollectionSerializer {
    public override void Read(ISerializationReader reader, System.Type type, int id, ref object result) {
        reader.v(out string typeName, out int typeIndex);
        ((ReaderAdapter)reader).bx.e(typeName, typeIndex, type, ref result, out bool resolved);
        if (!resolved) {
            ((ReaderAdapter)reader).bx.q(result);
        }

        C1.TalreNex.OwnedCollectionBase collection = (C1.TalreNex.OwnedCollectionBase)result;
        collection.f_ = ((ReaderAdapter)reader).bx.ao_;
        collection.Clear();
        ((ReaderAdapter)reader).bx.t(id, result);
        int count = reader.bc();
        if (this.ItemsInline) {
            for (int i = 0; i < count; i++) {
                reader.bw(collection);
            }
        } else {
            for (int i = 0; i < count; i++) {
                collection.h(reader.bv(null, null, null));
            }
        }

        if (!resolved) {
            ((ReaderAdapter)reader).bx.r();
        }
    }

    public static readonly OwnedCollectionSerializer Instance = new OwnedCollectionSerializer();

    public OwnedCollectionSerializer() {
    }
    
}
