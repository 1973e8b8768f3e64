/*
 * Holds a SharpDX Direct3D9 texture together with its int width and height.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct Direct3DTextureEntry
    {

        internal int Width;

        internal int Height;

        internal SharpDX.Direct3D9.Texture Texture;
    }

}
