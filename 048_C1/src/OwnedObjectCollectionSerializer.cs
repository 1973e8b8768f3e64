/// <summary>
/// Owned-collection serializer whose items are written without element type and read one at a time
/// through the collection's h method.
/// </summary>
internal class OwnedObjectCollectionSerializer : OwnedCollectionSerializer {
    protected override bool WritesElementType => false;

    protected override bool ItemsInline => false;

    public static readonly OwnedObjectCollectionSerializer Instance = new OwnedObjectCollectionSerializer();

    public OwnedObjectCollectionSerializer() {
    }
    
}
