/*
 * Holds a toolkit colour together with its separate byte channels and a Direct2D Color4 built from
 * them.
 */
using SharpDX.DXGI;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;

namespace LorlaRel.RENNORIX
{
    internal struct T_dxColor
	{
        public T_dxColor(DRAROVEL_Color _clr)
        {
            this.GISColor = _clr;
            this.R = _clr.R;
            this.G = _clr.G;
            this.B = _clr.B;
            this.A = _clr.A;
            // Each channel is scaled to the range 0–1 by dividing by 255, so R = 51 becomes 0.2.
            this.DXColor4 = new global::SharpDX.Color4((float)(this.R / 255.0), (float)(this.G / 255.0), (float)(this.B / 255.0), (float)(this.A / 255.0));
        }

        public DRAROVEL_Color GISColor;
        public global::SharpDX.Color4 DXColor4;
        public byte R;
        public byte G;
        public byte B;
        public byte A;
	}
}
