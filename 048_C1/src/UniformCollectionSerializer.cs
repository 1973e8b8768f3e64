/// <summary>
/// Collection serializer that writes items inline without element type and reads each one by
/// passing the list to reader.bw.
/// </summary>
internal class UniformCollectionSerializer : CollectionSerializer {
    protected override bool WritesElementType => false;

    protected override bool ItemsInline => true;

    public static readonly UniformCollectionSerializer Instance = new UniformCollectionSerializer();

    public UniformCollectionSerializer() {
    }
    
}
