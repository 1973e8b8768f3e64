/*
 * Value type that gathers a label's centroid, Z and B values, sizes, position and its Direct3D9
 * texture.
 */
using System.Drawing;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    public struct T_labelInfo
    {
        public DRAROVEL_Point Centroid      ;
        public double LabelZ            ;
        public double LabelB            ;
        public Point  LabelSize         ;
        public DRAROVEL_LabelPosition LabelPos;
        public Point BitmapSize         ;
        /// <summary>
        /// Texture is a reference type, so each copy of this struct refers to the same texture
        /// object.
        /// </summary>
        public global::SharpDX.Direct3D9.Texture LabelTextureDX;
    }
}
