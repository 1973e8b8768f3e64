/// <summary>
/// Collection serializer that writes items without their element type, one at a time rather than
/// inline.
/// </summary>
internal class ObjectCollectionSerializer : CollectionSerializer {
    protected override bool WritesElementType => false;

    protected override bool ItemsInline => false;

    public static readonly ObjectCollectionSerializer Instance = new ObjectCollectionSerializer();

    public ObjectCollectionSerializer() {
    }
    
}
