/// <summary>
/// Owned-collection serializer that writes items inline without element type and reads each one by
/// passing the collection to reader.bw.
/// </summary>
internal class OwnedUniformCollectionSerializer : OwnedCollectionSerializer {
    protected override bool WritesElementType => false;

    protected override bool ItemsInline => true;

    public static readonly OwnedUniformCollectionSerializer Instance = new OwnedUniformCollectionSerializer();

    public OwnedUniformCollectionSerializer() {
    }
    
}
