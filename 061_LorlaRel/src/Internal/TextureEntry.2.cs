/*
 * Two integers paired with a SharpDX Direct3D9 texture reference.
 */
namespace Internal {
    internal struct TextureEntry {
        public int Value1 ;
        public int Value2 ;
        public SharpDX.Direct3D9.Texture Texture ;
    }
} // namespace
